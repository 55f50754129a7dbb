/*
 * Declares an internal class that has no members.
 */
using Microsoft.Win32;

namespace BELROFEN.Insight.Core.Services
{
    internal class IRegistryService
    {
    }
}
