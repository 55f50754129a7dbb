using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrideRia.Services
{
    /// <summary>
    /// Extension methods: number test of a text, clipping of a value to a range, and reverse lookup
    /// in a dictionary.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Whether the text is a number, read the local way or with a period, as
        /// InputParser.UIParseFloat reads it.
        /// </summary>
        public static bool IsNumeric(this string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, null, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>The value limited to the range from min to max.</summary>
        public static T Clip<T>(this T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                return min;
            if (value.CompareTo(max) > 0)
                return max;
            return value;
        }

        /// <summary>The first key whose value is the given one, else the default key.</summary>
        public static TKey GetKey<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TValue value, TKey defaultKey)
        {
            foreach (KeyValuePair<TKey, TValue> pair in dictionary)
            {
                if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
                    return pair.Key;
            }
            return defaultKey;
        }
    }
}
