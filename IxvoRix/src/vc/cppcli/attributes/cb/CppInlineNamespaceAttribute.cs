/*
 * Declares an assembly attribute that may repeat and whose constructor takes one string.
 */
using System;

namespace vc.cppcli.attributes.cb
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : System.Attribute
    {
        public CppInlineNamespaceAttribute(string A_0)
        {
        }
    }
}
