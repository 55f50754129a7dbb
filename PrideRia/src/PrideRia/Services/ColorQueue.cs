/*
 * Hands out distinct colors one at a time and lets callers remap any color to a replacement
 * returned in its place. The constructor and Refill fill the queue through IterativeScrambling;
 * each builder replaces _queue with a new queue and passes every candidate through AddNewColor, so
 * only the first occurrence of a color is queued. Overrides live in a separate map that is read
 * only at dequeue time, so they also apply to colors already queued.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrideRia.Services
{
    public class ColorQueue
    {
        private Queue<Color> _queue;
        /// <summary>
        /// Keys are queued colors and values are the colors Dequeue returns instead; Refill does
        /// not clear this map.
        /// </summary>
        private Dictionary<Color, Color> _colorOverride;

        public ColorQueue()
        {
            IterativeScrambling();
            _colorOverride = new Dictionary<Color, Color>();
        }

        /// <summary>
        /// Queue&lt;Color&gt;.Dequeue throws InvalidOperationException when the queue is empty, so
        /// callers check Count or call Refill first.
        /// </summary>
        public Color Dequeue()
        {
            Color c = _queue.Dequeue();
            if (!_colorOverride.TryGetValue(c, out Color cNew))
            {
                cNew = c;
            }
            return cNew;
        }

        public int Count
        {
            get { return _queue.Count; }
        }

        public void Override(Color oldColor, Color newColor)
        {
            if (_colorOverride.ContainsKey(oldColor))
            {
                _colorOverride[oldColor] = newColor;
            }
            else
            {
                _colorOverride.Add(oldColor, newColor);
            }
        }

        /// <summary>
        /// Drops any colors not yet dequeued and restarts the sequence from its first color.
        /// </summary>
        public void Refill()
        {
            IterativeScrambling();
        }

        private void PrimaryCombinations()
        {
            short i, j, k, m, n, o;
            List<Color> lstColor = new List<Color>();
            _queue = new Queue<Color>();

            // Bit 4 selects red, bit 2 green and bit 1 blue, so this order yields red, blue,
            // green, cyan, magenta and yellow.
            short[] primaries = { 0x4, 0x1, 0x2, 0x3, 0x5, 0x6 };
            foreach (short p in primaries)
            {
                int r = (p & 0x4) == 0 ? 0x0 : 0xff;
                int g = (p & 0x2) == 0 ? 0x0 : 0xff;
                int b = (p & 0x1) == 0 ? 0x0 : 0xff;
                AddNewColor(lstColor, Color.FromArgb(r, g, b));
            }

            for (i = 0x1; i < 8; i++)
            {
                int r = (i & 0x4) == 0 ? 0x0 : 127;
                int g = (i & 0x2) == 0 ? 0x0 : 127;
                int b = (i & 0x1) == 0 ? 0x0 : 127;
                AddNewColor(lstColor, Color.FromArgb(r, g, b));
            }

            for (j = 0x1; j < 7; j++)
            {
                for (k = 0x1; k < 8; k++)
                {
                    // OR with 127 cannot change a 0xff channel, so j=4, k=2 gives (255,127,0),
                    // while j=4, k=4 repeats pure red and is dropped as a duplicate.
                    int r = ((j & 0x4) == 0 ? 0x0 : 0xff) | ((k & 0x4) == 0 ? 0x0 : 127);
                    int g = ((j & 0x2) == 0 ? 0x0 : 0xff) | ((k & 0x2) == 0 ? 0x0 : 127);
                    int b = ((j & 0x1) == 0 ? 0x0 : 0xff) | ((k & 0x1) == 0 ? 0x0 : 127);
                    AddNewColor(lstColor, Color.FromArgb(r, g, b));
                }
            }

            for (m = 0x1; m < 7; m++)
            {
                for (n = 0x1; n < 8; n++)
                {
                    int r = ((m & 0x4) == 0 ? 0x0 : 0xff) | ((n & 0x4) == 0 ? 0x0 : 63);
                    int g = ((m & 0x2) == 0 ? 0x0 : 0xff) | ((n & 0x2) == 0 ? 0x0 : 63);
                    int b = ((m & 0x1) == 0 ? 0x0 : 0xff) | ((n & 0x1) == 0 ? 0x0 : 63);
                    AddNewColor(lstColor, Color.FromArgb(r, g, b));
                }
            }

            for (o = 0x1; o < 7; o++)
            {
                for (short p = 0x1; p < 8; p++)
                {
                    // 127 | 63 stays 127, so a channel lit in both o and p remains 127.
                    int r = ((o & 0x4) == 0 ? 0x0 : 127) | ((p & 0x4) == 0 ? 0x0 : 63);
                    int g = ((o & 0x2) == 0 ? 0x0 : 127) | ((p & 0x2) == 0 ? 0x0 : 63);
                    int b = ((o & 0x1) == 0 ? 0x0 : 127) | ((p & 0x1) == 0 ? 0x0 : 63);
                    AddNewColor(lstColor, Color.FromArgb(r, g, b));
                }
            }

        }

        private void IterativeScrambling()
        {
            HslColor hsl;
            const double luminance = 0.50;
            List<Color> lstColor = new List<Color>(); //Helper list to check for uniqueness
            _queue = new Queue<Color>();

            hsl = new HslColor(0.0, 1.0, luminance);
            AddNewColor(lstColor, (Color)hsl);

            // Saturations are visited in the order 1.0, 0.5, 0.75, 0.25; the first hue at 1.0
            // equals the seed color and is skipped as a duplicate.
            List<double> saturations = new List<double>(new[] { 1.0, 0.5, 0.75, 0.25 });
            foreach (double s in saturations)
            {
                for (double h = 0.0; h < 1.0; h += 0.05)
                {
                    // The same HslColor instance is changed and converted at each step.
                    hsl.SetHue(h);
                    hsl.SetSaturation(s);
                    AddNewColor(lstColor, (Color)hsl);
                }
            }
        }

        private void AdvancedScrambling()
        {
            int j;
            double i;
            const double luminance = 0.50;
            List<Color> lstColor = new List<Color>(); //Helper list to check for uniqueness
            _queue = new Queue<Color>();
            HslColor hsl;
            hsl = new HslColor(0.0, 1.0, luminance);
            AddNewColor(lstColor, (Color)hsl);

            for (int k = 1; k < 3; k++)
            {
                hsl.SetSaturation(1.0 / k);
                for (j = 1; j < 32; j *= 2)
                {
                    double stepSize = 0.5 / j;
                    for (i = 0; i < j; i++)
                    {
                        // The hue is (2i+1)/(2j): j=1 gives 0.5, j=2 adds 0.25 and 0.75, and j=4
                        // adds the next midpoints, so each pass halves the gaps left around the
                        // hue circle.
                        hsl.SetHue(stepSize + i * stepSize * 2);
                        AddNewColor(lstColor, (Color)hsl);
                    }
                }
            }
        }

        /// <summary>
        /// The linear search keeps only the first occurrence of a color and preserves insertion
        /// order in both the list and the queue.
        /// </summary>
        private void AddNewColor(List<Color> colors, Color color)
        {
            Color c = color;
            if (colors.FindIndex(x => x.Equals(c)) == -1)
            {
                colors.Add(c);
                _queue.Enqueue(c);
            }
        }
    }
}
