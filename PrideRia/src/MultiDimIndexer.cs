/*
 * Walks every index tuple of an array of any rank, with the first dimension changing fastest.
 * Indices starts at all zeros.
 */
using System;

// ReSharper disable CommentTypo MemberCanBePrivate.Global InconsistentlySynchronizedField UnusedMember.Local ConvertClosureToMethodGroup

internal sealed class MultiDimIndexer
{
    public int[] Indices;
    private int[] upperBounds;

    public MultiDimIndexer(Array a)
    {
        upperBounds = new int[a.Rank];
        for (int i = 0; i < a.Rank; i++)
        {
            upperBounds[i] = a.GetLength(i) - 1;
        }

        Indices = new int[a.Rank];
    }

    /// <summary>
    /// Bumps the lowest dimension still below its bound and zeroes those beneath it, so in a 2×3
    /// array (1,0) becomes (0,1). Returns false after the last tuple.
    /// </summary>
    public bool Advance()
    {
        for (int j = 0; j < Indices.Length; j++)
        {
            if (Indices[j] < upperBounds[j])
            {
                Indices[j]++;
                for (int k = 0; k < j; k++)
                {
                    Indices[k] = 0;
                }

                return true;
            }
        }

        return false;
    }
}
