/*
 * Declares an empty static constructor for UnmanagedTransformer.
 */
namespace IxvoRix
{
    public partial class UnmanagedTransformer
    {
        #region helper methods
        static UnmanagedTransformer()
        {
        }
        #endregion
    }
}
