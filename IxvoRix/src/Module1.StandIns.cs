/*
 * Gives Module1 static access to values held in CoreSettings: GetSetting indexes its Values by
 * key, and GetInstallDir and GetUserStimulus return its install directory and user stimulus. The
 * getters cache nothing, so each call reads CoreSettings as it stands at that moment. SaveWaveAs,
 * for example, calls GetSetting(3) and dithers integer output whenever that value is non-zero.
 */
using System;
using System.Xml;
using IxvoRix;

/// <summary>
/// Module1 functions that the other pieces call and that the taken-over code did not hold.
/// </summary>
internal unsafe partial class Module1
{
    // Core Audio objects.
    internal static void ceq(CoreVolume* a) { throw new NotImplementedException(); }

    // Settings and paths.
    internal static float GetSetting(int key) => CoreSettings.Values[key];
    /// <summary>
    /// ToCharArray builds a new array on every call, so a caller may write into the result without
    /// changing CoreSettings.InstallDir.
    /// </summary>
    internal static char[] GetInstallDir() => CoreSettings.InstallDir.ToCharArray();
    /// <summary>
    /// Returns the stored string as it is, with no conversion to a character array as GetInstallDir
    /// does.
    /// </summary>
    internal static string GetUserStimulus() => CoreSettings.UserStimulus;
    internal static sbyte* FindSubstring(sbyte* s, sbyte* sub) { throw new NotImplementedException(); }

    // Licence and COM support pieces (no key, no passing answer).
    internal static int bey;
    internal static bool bez;
    internal static int azz;
    internal static int cby() { throw new NotImplementedException(); }
    internal static void brh(int hr) { throw new NotImplementedException(); }
    internal static void btt() { throw new NotImplementedException(); }
    internal static int _atexit_m(delegate*<void> func) { throw new NotImplementedException(); }
    internal static void buh(_bstr_t.Data_t* data) { throw new NotImplementedException(); }
    internal static void bxk(Bignum* number, Bignum* exponent, Bignum* modulus) { throw new NotImplementedException(); }
    internal static uint byo(BKLicense* license, uint id, bool flag) { throw new NotImplementedException(); }
    internal static int cos(_RTL_CRITICAL_SECTION* section, uint spinCount, uint flags) { throw new NotImplementedException(); }
    internal static char* coy(sbyte* s) { throw new NotImplementedException(); }
    internal static void h_mod(int words, ushort* number, ushort* v) { throw new NotImplementedException(); }
    internal static char* A2WBSTR(sbyte* s, int length) { throw new NotImplementedException(); }
}
