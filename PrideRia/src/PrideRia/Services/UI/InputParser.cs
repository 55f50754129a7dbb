using System;
using System.Linq;
using System.Globalization;

namespace PrideRia.Services.UI
{
	/// <summary>
	/// Provides static methods to parse input string
	/// </summary>
	public static class InputParser
	{
		/// <summary>
		/// Gets a float value from a String, whether using comma or period as decimal separator
		/// </summary>
		/// <param name="stringValue">String representation (e.g. "12.03" or "12,03")</param>
		/// <param name="defaultValue">Value to return when parsing failed</param>
		/// <returns>Float value (dot separator) or defaultValue when parsing fails</returns>
		public static float UIParseFloat(string stringValue, float defaultValue)
		{
			if (stringValue == null)
				return defaultValue;
			float result;
			// A null provider means the current culture is tried first, so a string valid in both
			// cultures is read the local way. NumberStyles.Float does not accept thousands
			// separators.
			if (float.TryParse(stringValue, NumberStyles.Float, null, out result))
				return result;
			// Fallback for period-decimal input when the current culture uses another separator.
			if (float.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
				return result;
			return defaultValue;
		}

		/// <summary>
		/// Gets an int value from a String or returns the default value if parsing fails
		/// </summary>
		/// <param name="stringValue">String representation</param>
		/// <param name="defaultValue">Value to return when parsing failed</param>
		/// <returns>Integer value or defaultValue when parsing fails</returns>
		public static int UIParseInt(string stringValue, int defaultValue)
		{
			if (stringValue == null)
				return defaultValue;
			try
			{
				// The default also goes through float, and Math.Round rounds halves to even, so
				// "2.5" gives 2 and "3.5" gives 4.
				float val = UIParseFloat(stringValue, defaultValue);
				int result = (int)Math.Round(val);
				return result;
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Gets a short value from a String or returns the default value if parsing fails
		/// </summary>
		/// <param name="stringValue">String representation</param>
		/// <param name="defaultValue">Value to return when parsing failed</param>
		/// <returns>Short value or defaultValue when parsing fails</returns>
		public static short UIParseShort(string stringValue, short defaultValue)
		{
			if (stringValue == null)
				return defaultValue;
			try
			{
				// Same float path and half-to-even rounding as UIParseInt.
				float val = UIParseFloat(stringValue, defaultValue);
				short result = checked((short)Math.Round(val));
				return result;
			}
			catch
			{
				return defaultValue;
			}
		}
	}
}
