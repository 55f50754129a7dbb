/*
 * Groups a string key with a two-argument and a one-argument string handler.
 */
using System;

internal struct CallbackSet
{
    internal string Key;
    internal Action<string, string> PairHandler;
    internal Action<string> SingleHandler;
    /// <summary>
    /// default(CallbackSet) leaves all three fields null.
    /// </summary>
    internal CallbackSet(string key, Action<string, string> pairHandler, Action<string> singleHandler) { Key = key; PairHandler = pairHandler; SingleHandler = singleHandler; }
}
