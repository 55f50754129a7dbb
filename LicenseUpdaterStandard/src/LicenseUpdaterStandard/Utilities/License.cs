namespace LicenseUpdaterStandard.Utilities
{
    using System;

    class License
    {
        /// <summary>
        /// Returns an array of all the non-whitespaced-separated concenstituents of the license.
        /// </summary>
        public static string[] SplitLicense(string license)
        {
            // A backslash also separates tokens, so line-continuation backslashes in license files
            // never end up inside a token.
            string[] separators = { " ", "\n", "\t", "\\" };
            string[] licenseSplit = license.Split(separators, StringSplitOptions.RemoveEmptyEntries);

            return licenseSplit;
        }
    }
}
