/*
 * Decodes a mid/side FLAC frame of two subframes into interleaved left and right samples.
 */
using System.Collections.Generic;
using FlacBox;

internal sealed class FlacSampleSource : FlacSampleSource2
{
    internal override IEnumerable<int> ReadSamples(FlacReader reader)
    {
        // Because this is an iterator, these checks and their exceptions run on first enumeration,
        // not when ReadSamples is called.
        if (!reader.Read() || reader.RecordType != FlacRecordType.Subframe)
        {
            throw new FlacException(ResourceStrings.GetString(-782237997));
        }
        int[] mid = reader.ReadSubframeValues();

        if (!reader.Read() || reader.RecordType != FlacRecordType.Subframe)
        {
            throw new FlacException(ResourceStrings.GetString(-782237962));
        }
        int[] side = reader.ReadSubframeValues();

        for (int i = 0; i < mid.Length; i++)
        {
            // Mid holds (left+right)>>1 and side holds left-right, so right = mid - (side>>1). For
            // example, mid 5 and side 3 give right 4 and left 7.
            int right = mid[i] - (side[i] >> 1);
            yield return right + side[i];
            yield return right;
        }

        // This runs only if the caller enumerates past the last sample.
        reader.Read();
    }
}
