/*
 * Copies length elements from start into a new array; zero length returns an empty array, negative
 * length returns null.
 */
using System;

internal static class ArrayHelpers
{
    internal static T[] Slice<T>(T[] src, int start, int length)
    {
        if (length > 0)
        {
            T[] dest = new T[length];
            Array.Copy(src, start, dest, 0, length);
            return dest;
        }
        else if (length == 0)
        {
            return new T[0];
        }
        else
        {
            return null;
        }
    } 
}
