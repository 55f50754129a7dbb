namespace System.ArrayExtensions
{
    internal static class ArrayExtensions
    {
        /// <summary>
        /// A new array of the same element type with the given lengths per dimension; the elements
        /// whose indices fit in both arrays are copied over.
        /// </summary>
        internal static Array ResizeArray(this Array array, params int[] lengths)
        {
            Array result = Array.CreateInstance(array.GetType().GetElementType(), lengths);
            int rank = array.Rank;
            int[] common = new int[rank];
            int count = 1;
            for (int d = 0; d < rank; d++)
            {
                common[d] = Math.Min(array.GetLength(d), lengths[d]);
                count *= common[d];
            }
            int[] index = new int[rank];
            for (int i = 0; i < count; i++)
            {
                int rest = i;
                for (int d = rank - 1; d >= 0; d--)
                {
                    index[d] = rest % common[d];
                    rest /= common[d];
                }
                result.SetValue(array.GetValue(index), index);
            }
            return result;
        }
    }
}
