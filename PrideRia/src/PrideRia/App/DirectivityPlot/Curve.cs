/*
 * Holds one directivity trace: a level per angle point for a given filter and channel, plus
 * display state (colour, enabled flag, label, colour swatch) and progress and busy flags that the
 * background computation sets. ComputeStatistics derives the mean, minimum and maximum (with its
 * index) from the finite levels once they are filled.
 */
using IxvoRix;
using PrideRia.Services;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using PrideRia.Domain.Filter;

namespace PrideRia.App.DirectivityPlot
{
    public class Curve
    {
        #region Constructor
        /// <summary>
        /// Levels start at zero until computed. Red differs from the default empty colour, so
        /// SetColor always builds a thumbnail here.
        /// </summary>
        internal Curve(int pointCount, FilterId filter, short channel)
        {
            count = pointCount;
            filterId = filter;
            this.channel = channel;

            SetEnabled(true);
            SetColor(Color.Red);

            levels = new float[GetPointCount()];

            SetLabel(string.Format("{0} Directivity", FilterSupport.GetFilterText(GetFilter())));
        }
        #endregion Constructor

        #region Fields
        private float[] levels;
        private Color color;
        private readonly int count;
        private readonly FilterId filterId;
        private readonly short channel;
        private float mean;
        private float maxLevel;
        private Int32 maxIndex;
        private float minLevel;
        private bool enabled;
        private String label;
        private int progress;
        private bool busy;
        private Image thumbnail;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Index must lie in 0..count-1; values are in dB or NaN where power was too small.
        /// </summary>
        internal float this[int index]
        {
            get
            {
                return levels[index];
            }
            set
            {
                levels[index] = value;
            }
        }

        internal int GetPointCount()
        {
            return count;
        }

        internal FilterId GetFilter()
        {
            return filterId;
        }

        internal short GetChannel()
        {
            return channel;
        }

        internal float GetMean()
        {
            return mean;
        }

        internal void SetMean(float value)
        {
            mean = value;
        }

        internal float GetMaxLevel()
        {
            return maxLevel;
        }

        private void SetMaxLevel(float value)
        {
            maxLevel = value;
        }

        internal int GetMaxIndex()
        {
            return maxIndex;
        }

        private void SetMaxIndex(int value)
        {
            maxIndex = value;
        }

        internal float GetMinLevel()
        {
            return minLevel;
        }

        private void SetMinLevel(float value)
        {
            minLevel = value;
        }

        internal bool IsEnabled()
        {
            return enabled;
        }

        internal void SetEnabled(bool value)
        {
            enabled = value;
        }

        internal string GetLabel()
        {
            return label;
        }

        internal void SetLabel(string value)
        {
            label = value;
        }

        internal int GetProgress()
        {
            return progress;
        }

        internal void SetProgress(int value)
        {
            progress = value;
        }

        internal bool IsBusy()
        {
            return busy;
        }

        internal void SetBusy(bool value)
        {
            busy = value;
        }

        internal Image GetThumbnail()
        {
            return thumbnail;
        }

        private void SetThumbnail(Image value)
        {
            thumbnail = value;
        }

        internal Color GetColor()
        {
            return color;
        }

        internal void SetColor(Color value)
        {
            // The swatch is rebuilt only when the colour actually changes.
            if (color.Equals(value) == false)
            {
                color = value;
                SetThumbnail(CreateThumbnail(color));
            }
        }

        /// <summary>
        /// Infinite and NaN points are skipped, and the max index is the first point holding the
        /// maximum. Logarithmic mode averages power: levels 0 and 10 dB give (1 + 10) / 2 = 5.5,
        /// i.e. about 7.4 dB, not 5. With no finite points n is 0, the mean is NaN and min and max
        /// stay at +/- infinity.
        /// </summary>
        internal void ComputeStatistics(bool logarithmic)
        {
            SetMinLevel(float.PositiveInfinity);
            SetMaxLevel(float.NegativeInfinity);

            double l = 0.0;
            int n = 0;

            for (int i = 0; i < GetPointCount(); ++i)
            {
                if (float.IsInfinity(levels[i]) == false && float.IsNaN(levels[i]) == false)
                {
                    l += logarithmic ? (float)Math.Pow(10, (levels[i] / 10.0)) : levels[i];

                    n++;
                    SetMinLevel(Math.Min(GetMinLevel(), levels[i]));

                    if (levels[i] > GetMaxLevel())
                    {
                        SetMaxLevel(levels[i]);
                        SetMaxIndex(i);
                    }
                }
            }

            SetMean((float)(logarithmic ? 10 * Math.Log10(l / n) : l / n));
        }

        /// <summary>
        /// Draws a 16x16 swatch: a filled rectangle from (2,2) with a gray outline one pixel
        /// higher. Drawing errors are reported, and the bitmap is still returned.
        /// </summary>
        private Image CreateThumbnail(Color fill)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            try
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    using (SolidBrush sb = new SolidBrush(fill))
                    {
                        RectangleF rect = new RectangleF(2, 2, bitmap.Width - 2, bitmap.Height - 4);
                        graphics.FillRectangle(sb, rect);
                    }
                    graphics.DrawRectangle(Pens.Gray, new Rectangle(2, 1, bitmap.Width - 3, bitmap.Height - 4));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            return bitmap;
        }
        #endregion Properties

        public override String ToString()
        {
            return GetLabel();
        }
    }
}
