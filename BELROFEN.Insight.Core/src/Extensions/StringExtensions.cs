using System;
using System.Text;
using BELROFEN.Insight.Core.Services;

namespace BELROFEN.Insight.Core.Extensions
{
    public static class StringExtensions
    {
        private static ILogger _logger = new LoggerService();

        public static string ConvertToSHA256(this string value)
        {
            var sb = new StringBuilder();

            using (var hash = System.Security.Cryptography.SHA256.Create())
            {
                var encoding = Encoding.UTF8;
                var result = hash.ComputeHash(encoding.GetBytes(value));

                foreach (var item in result)
                {
                    sb.Append(item.ToString("x2"));
                }
            }

            return sb.ToString();
        }

        public static string FormatVersionTextContentHeader(this string stringFormatter, string applicationName,
            string productName, string installedProductVersion)
        {
            stringFormatter = applicationName + " - " + productName + " Version " + installedProductVersion;

            return stringFormatter;
        }

        public static bool IsInstalledVersionGreaterThan(this string current, string latest)
        {
            var version1 = new Version(current);
            var version2 = new Version(latest);

            _logger.Log($"Version number before parsing [{current}] - after parsing [{version1}]");
            _logger.Log($"Version number before parsing [{latest}] - after parsing [{version2}]");

            // determine weather one version preceeds, 
            // supersedes, or is equal to the other
            var result = version1.CompareTo(version2);

            if (result > 0)
            {
                _logger.Log("Current version newer than latest ...");
                return true;
            }

            if (result < 0)
            {
                _logger.Log("Latest version newer than current ...");
                return false;
            }

            _logger.Log("Current version is latest ...");
            return true;
        }

        /// <summary>
        /// Checks if the provided date value is within the startdate and enddate.
        ///  Note that the update source document must have this format: dd-mm-yyyy.
        /// </summary>
        /// <param name="currentDate"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static bool IsBetween(this DateTime currentDate, DateTime startDate, DateTime endDate)
        {
            var resultStart = currentDate.CompareTo(startDate);
            var resultEnd = currentDate.CompareTo(endDate);

            if (resultStart > 0 && resultEnd < 0)
            {
                // The current date is after the start date and before the end date.
                return true;
            }

            if (resultStart == 0 || resultEnd == 0)
            {
                // The current date is equal to the start or end date! 
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts a string array into a string.
        /// </summary>
        /// <param name="array">The string array to convert</param>
        /// <returns></returns>
        public static string ConvertStringArrayToString(this string[] array)
        {
            var builder = new StringBuilder();
            foreach (var value in array)
            {
                builder.Append(value);
                builder.Append(' ');
            }

            return builder.ToString();
        }
    }
}
