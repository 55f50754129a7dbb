using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>Marks the method the runtime calls when the test assembly loads (C# module initializer).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

/// <summary>
/// 004's tests begin where the program's start puts it: behind its licence check, which
/// AppLifecycle.StartApplication sets up by making the ProtectionGuard.
/// </summary>
internal static class ProgramStart
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void BehindTheLicenceCheck()
    {
        new ProtectionGuard();
    }
}
