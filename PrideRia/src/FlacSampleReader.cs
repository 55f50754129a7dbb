/*
 * Decodes one FLAC frame by collecting the decoded values of each consecutive subframe record, one
 * array per channel, and then yielding the samples interleaved by channel.
 */
using System.Collections.Generic;
using FlacBox;
using System.Collections;

internal sealed class FlacSampleReader : FlacSampleSource2
{
    internal override IEnumerable<int> ReadSamples(FlacBox.FlacReader flacReader)
    {

        int blockSize = flacReader.BlockSize;
        int channelsCount = flacReader.Streaminfo.ChannelsCount;
        List<int[]> subframeValues = new List<int[]>(channelsCount);
        while (flacReader.Read() && (flacReader.RecordType == FlacRecordType.Subframe))
        {
            int[] values = flacReader.ReadSubframeValues();
            subframeValues.Add(values);
        }
        // Channel-interleaved order: with two channels the output is L0, R0, L1, R1, and so on for
        // blockSize samples.
        for (int sample = 0; sample < blockSize; sample++)
        {
            for (int channel = 0; channel < channelsCount; channel++)
            {
                yield return subframeValues[channel][sample];
            }
        }
    }
}
