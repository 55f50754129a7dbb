using System;
using System.Collections.Generic;
using PrideRia.Services;

namespace PrideRia.App.SFD
{
    public class Shape
    {
        private List<(string Freq, string Magnitude)> values;
        private string name;
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="Shape"/> Klasse.
        /// </summary>
        /// <param name="name">The name.</param>
        public Shape(string name = "noname")
        {
            Clear();
            Name = name;
        }

        /// <summary>
        /// Ruft den Namen der Kurvenform ab oder legt diesen fest
        /// </summary>
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// Die Anzahl der Listenelemente
        /// </summary>
        public int Count { get => values.Count; }

        /// <summary>
        /// Gibt die Frequenz am Index zurück.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public float Freq(int index)
        {
            // Values are stored as strings and parsed with the current culture, the same one Add
            // uses to validate and format them.
            return float.Parse(values[index].Freq);
        }

        /// <summary>
        /// Gibt den Wert der Frequenz am Index zurück
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public float Magnitude(int index)
        {
            return float.Parse(values[index].Magnitude);
        }

        /// <summary>
        /// Fügt einen Wert an die Liste an.
        /// </summary>
        /// <param name="strFreq">The string frequency.</param>
        /// <param name="strValue">The string value.</param>
        /// <returns></returns>
        public bool Add(string strFreq, string strValue)
        {
            float freq;
            float magnitude;
            // A pair is stored only if both parts parse. A bad pair is rejected and nothing is
            // added.
            if (float.TryParse(strFreq, out freq) && float.TryParse(strValue, out magnitude))
            {
                this.values.Add((strFreq, strValue));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fügt einen Wert an die Liste an.
        /// </summary>
        /// <param name="freq">The freq.</param>
        /// <param name="value">The value.</param>
        public void Add(float freq, float value)
        {
            this.values.Add((freq.ToString(), value.ToString()));
        }

        /// <summary>
        /// Kodiert die Summe aller Werte in einen String.
        /// </summary>
        /// <returns></returns>
        public string Encode()
        {
            string shape = null;

            for (int i = 0; i < values.Count; i++)
            {
                shape += values[i].Freq + "|";
                shape += values[i].Magnitude + "|";
            }

            return shape;
        }

        /// <summary>
        /// Setzt die Summe der Werte aus dem CSV-String
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns></returns>
        public bool Decode(string shape)
        {
            if (string.IsNullOrEmpty(shape))
            {
                return true; // no shape defined
            }
            string[] shapes = shape.Split(new char[] { '|' });

            int count = shapes.GetLength(0) / 2;
            for (int i = 0; i < count; i++)
            {
                // Decoding stops at the first pair that fails to parse. Pairs added before it stay
                // in the list. A trailing odd element is ignored.
                if (!Add(shapes[2 * i], shapes[2 * i + 1]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Löscht den gesamten Datensatz
        /// </summary>
        public void Clear()
        {
            this.values = new List<(string Freq, string Magnitude)>();
        }

        /// <summary>
        /// Gibt den Namen als String zurück.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        #region IntepolationAndResampling
        /// <summary>
        /// Gibt eine logarithmisch interpolierte Spektrumsgröße zurück.
        /// </summary>
        /// <param name="n">The n.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <returns></returns>
        public float[] Spectrum(int n, int sampleRate)
        {
            Type t = typeof(LogInterpolator);
            return Spectrum(n, sampleRate, t);
        }

        /// <summary>
        /// Gibt einen interpolierten Vektor zum Anwenden der Formkurve auf
        /// das Frequenzspektrum des verarbeiteten Audiosignals zurück.
        /// </summary>
        /// <param name="n">The n.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <param name="interpType">Type of the interp.</param>
        /// <returns></returns>
        public float[] Spectrum(int n, int sampleRate, Type interpType)
        {
            int i;
            int j;
            // With no points, every bin gets a gain of 1, so the shape leaves the spectrum
            // unchanged.
            float[] floats = new float[n];
            for (j = 0; j < n; j++)
            {
                floats[j] = 1;
            }

            if (Count > 0)
            {

                // sort obscure data
                var points = new (double Freq, double Magnitude)[Count];
                for (i = 0; i < Count; i++)
                {
                    points[i] = ((double)this.Freq(i), (double)this.Magnitude(i));
                }
                this.Sort(ref points, sampleRate);

                // create Interpolator
                Interpolator interpolator = (Interpolator)Activator.CreateInstance(
                    interpType,
                    new object[] { points }
                    );

                // Werte interpolieren
                for (j = 0; j < n; j++)
                {
                    // Bin j sits at sampleRate*j/(2n) Hz, so n bins cover 0 Hz up to just below
                    // Nyquist.
                    double dFreq = (double)sampleRate * j / (2 * n);
                    // Curve magnitudes are in dB and are converted to linear gain. For example, 6
                    // dB gives about 2.0 and -20 dB gives 0.1.
                    floats[j] = (float)Math.Pow(10.0, interpolator.Interpolate(dFreq) / 20.0);
                }
            }
            return floats;
        }

        /// <summary>
        /// Sortiert die durcheinander liegenden Daten, bereinigt Frequenzlücken und
        /// setzt den Anfang und das Ende der Kurve auf 0.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="sampleRate">The sample rate.</param>
        private void Sort(ref  (double Freq, double Magnitude)[] points, int sampleRate)
        { // content size
            int count = points.Length;
            // Tuples nach Frequenz sortieren
            Array.Sort(points, CompareFrequencies);
            // resize content size by 2
            Array.Resize(ref points, count + 2);
            // Curve Shaping ending points
            points[count] = (0.0, points[0].Magnitude);
            points[count + 1] = (sampleRate / 2.0, points[count - 1].Magnitude);
            // sort array again.
            Array.Sort(points, CompareFrequencies);

            // Nun bereinigen wir die Frequenzlücken
            double lastFreq = points[0].Freq;
            // Points with a frequency equal to the previous one are dropped, so the interpolator
            // sees strictly rising frequencies. The last point is never removed by this loop.
            for (int i = 1; i < points.Length - 1;)
            {
                if (points[i].Freq == lastFreq)
                {
                    for (int j = i; j < points.Length - 1; j++)
                    {
                        points[j] = points[j + 1];
                    }
                    Array.Resize(ref points, points.Length - 1);
                }
                else
                {
                    lastFreq = points[i].Freq;
                    i++;
                }
            }

        }
        private int CompareFrequencies((double Freq, double Magnitude) x, (double Freq, double Magnitude) y)
        {
            return x.Freq.CompareTo(y.Freq);
        }
        #endregion
    }
}
