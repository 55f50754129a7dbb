/*
 * Runs an in-place Walsh–Hadamard butterfly over a double buffer and builds index permutations
 * from a shift register given by a tap list. Permutation2 and Permutation2R walk the same register
 * and move values between two buffers in opposite directions, using scratch arrays from
 * Module1.newArray that they free before returning. TestHadamard passes 31 rotations of a 31-frame
 * sequence through MLS_Correlation.
 */
namespace IxvoRix
{
    public unsafe partial class Hadamard
    {
        /// <summary>
        /// Each pass doubles the span h, and every pair (i, i+h) inside a block of 2h becomes (a+b,
        /// a−b), with no scaling. For SampleCount 4 the passes pair (0,1), (2,3), then (0,2),
        /// (1,3), so [1,0,0,0] becomes [1,1,1,1]. Indexes reach h+i, so SampleCount is expected to
        /// be a power of two.
        /// </summary>
        private static void HadamardCore(uint SampleCount, double* Data)
        {
            uint i, h, k, phase;
            double temp;

            phase = 1;
            while (phase < SampleCount)
            {
                h = phase;
                phase <<= 1;

                for (k = 0; k < h; k++)
                {
                    for (i = k; i < SampleCount; i += phase)
                    {
                        temp = Data[h + i];
                        Data[h + i] = Data[i] - temp;
                        Data[i] += temp;
                    }
                }
            }
        }

        /// <summary>
        /// Taps[0] gives the register length n and also serves as the first one-based tap. Each of
        /// the 2^n−1 steps XORs the register words at the taps, stores the result at the first tap,
        /// rotates every tap down by one (0 wraps to n−1) and sets Permed[i−1] = UnPermed[word].
        /// With Taps {2,1} the words are 3, 1, 2 for i = 3, 2, 1, so Permed becomes {UnPermed[2],
        /// UnPermed[1], UnPermed[3]}.
        /// </summary>
        private static void Permutation2(uint TapCount,
                                            uint* Taps,
                                            double* UnPermed,
                                            double* Permed)
        {
            uint i, j, n, m = 4, k;
            uint i_new;
            uint len, Bitmask;
            uint* W_Arr, X_Arr;
            uint temp;

            n = unchecked((uint)Taps[0]);
            Bitmask = (1U << unchecked((int)n)) - 1;

            j = n;
            // The count is n words of four bytes. Counts above 1073741823 would overflow the
            // product, so it saturates at uint.MaxValue.
            m = ((j <= 1073741823U) ? (unchecked(j * m)) : uint.MaxValue);

            X_Arr = (uint*)Module1.newArray(m);

            for (i = 0; i < (int)Taps[0]; i++)
            {
                X_Arr[(int)Taps[0] - (int)i - 1] = (1U << (int)i);
            }

            j = TapCount;
            m = ((j <= 1073741823U) ? (unchecked(j * 4U)) : uint.MaxValue);

            W_Arr = (uint*)Module1.newArray(m);

            for (i = 0; i < TapCount; i++)
            {
                W_Arr[i] = Taps[i] - 1;
            }

            if (Bitmask > 0)
            {
                for (i = Bitmask; i > 0; i--)
                {
                    i_new = 0;

                    for (k = 0; k < TapCount; k++)
                    {
                        i_new ^= X_Arr[W_Arr[k]];
                    }

                    X_Arr[W_Arr[0]] = i_new;

                    for (k = 0; k < TapCount; k++)
                    {
                        temp = W_Arr[k];

                        if (temp > 0)
                        {
                            len = temp - 1;
                        }
                        else
                        {
                            len = (uint)Taps[0] - 1;
                        }

                        W_Arr[k] = len;
                    }

                    Permed[i - 1] = UnPermed[i_new];
                }
            }

            Module1.deleteArray(X_Arr);
            Module1.deleteArray(W_Arr);
        }

        /// <summary>
        /// Same register walk as Permutation2, but UnPermed[i−1] goes to Permed[word], so Permed
        /// needs 2^n entries. With Taps {2,1}, Permed[3], Permed[1] and Permed[2] get UnPermed[2],
        /// UnPermed[1] and UnPermed[0].
        /// </summary>
        private static void Permutation2R(uint TapCount,
                                            uint* Taps,
                                            double* UnPermed,
                                            double* Permed)
        {
            uint i, j, n, m = 4, k;
            uint i_new;
            uint len, Bitmask;
            uint* W_Arr, X_Arr;
            uint temp;

            n = unchecked((uint)Taps[0]);
            Bitmask = (1U << unchecked((int)n)) - 1;

            j = n;
            m = ((j <= 1073741823U) ? (unchecked(j * m)) : uint.MaxValue);

            X_Arr = (uint*)Module1.newArray(m);

            for (i = 0; i < (int)Taps[0]; i++)
            {
                X_Arr[(int)Taps[0] - (int)i - 1] = (1U << (int)i);
            }

            j = TapCount;
            m = ((j <= 1073741823U) ? (unchecked(j * 4U)) : uint.MaxValue);

            W_Arr = (uint*)Module1.newArray(m);

            for (i = 0; i < TapCount; i++)
            {
                W_Arr[i] = Taps[i] - 1;
            }

            if (Bitmask > 0)
            {
                for (i = Bitmask; i > 0; i--)
                {
                    i_new = 0;

                    for (k = 0; k < TapCount; k++)
                    {
                        i_new ^= X_Arr[W_Arr[k]];
                    }

                    X_Arr[W_Arr[0]] = i_new;

                    for (k = 0; k < TapCount; k++)
                    {
                        temp = W_Arr[k];

                        if (temp > 0)
                        {
                            len = temp - 1;
                        }
                        else
                        {
                            len = (uint)Taps[0] - 1;
                        }

                        W_Arr[k] = len;
                    }

                    Permed[i_new] = UnPermed[i - 1];
                }
            }

            // Index 0 is zeroed after the loop, whatever the loop stored there.
            Permed[0] = 0.0;

            Module1.deleteArray(X_Arr);
            Module1.deleteArray(W_Arr);
        }

        /// <summary>
        /// The 248-byte buffer holds 31 doubles. For each shift m the sequence is regenerated and
        /// copied rotated by m, reading sample (m + i) mod 31 of sData as 16-bit integers, before
        /// the call with 5 and 32767.0.
        /// </summary>
        private static void TestHadamard()
        {
            uint i, j, m;
            Sequence mls = new Sequence(FormatType.FORMAT_X16, 1, 31);

            double* buffer = (double*)Module1.newArray(248);

            for (m = 0; m < 31; m++)
            {
                Mls.GenerateMLS(mls);

                for (i = 0; i < 31; i++)
                {
                    j = (m + i) % 31;

                    buffer[i] = ((short*)mls.sData)[j];
                }

                MLS_Correlation(5, buffer, 32767.0);
            }

            Module1.deleteArray(buffer);
            mls?.Dispose();
        }
    }
}
