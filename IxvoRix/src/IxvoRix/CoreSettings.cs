namespace IxvoRix
{
    /// <summary>
    /// The program settings handed to the library: numbers by index (0..30), the product name and
    /// the data, install and user-stimulus paths. Module1.GetSetting, GetInstallDir and
    /// GetUserStimulus read them.
    /// </summary>
    public static class CoreSettings
    {
        internal static readonly float[] Values = new float[31];
        internal static string ProductName = string.Empty;
        internal static string DataDir = string.Empty;
        internal static string InstallDir = string.Empty;
        internal static string UserStimulus = string.Empty;

        public static void Set(short index, float value)
        {
            Values[index] = value;
        }

        public static void SetProductName(string name)
        {
            ProductName = name;
        }

        public static void SetDataDir(string dir)
        {
            DataDir = dir;
        }

        public static void SetInstallDir(string dir)
        {
            InstallDir = dir;
        }

        public static void SetUserStimulus(string path)
        {
            UserStimulus = path;
        }
    }
}
