/*
 * Holds shared static instances: a ProtectionGuard and the invariant and current cultures,
 * captured once when the class initializes.
 */
using IxvoRix;
using System.Resources;
using System.Globalization;

internal static class Cultures
{
    internal static ProtectionGuard FilterSet = new ProtectionGuard();
    internal static readonly CultureInfo InvariantCulture = CultureInfo.InvariantCulture;
    internal static readonly CultureInfo CurrentCulture = CultureInfo.CurrentCulture;
}
