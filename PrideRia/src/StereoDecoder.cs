/*
 * Yields left and right samples in turn from the two subframes; each right sample is left minus
 * side, so left 100 and side 30 give right 70.
 */
using System.Collections.Generic;
using FlacBox;

/// <summary>
/// Decodes a left/side stereo frame into interleaved left and right samples.
/// </summary>
internal sealed class StereoDecoder: FlacSampleSource2
{
	internal override IEnumerable<int> ReadSamples(FlacReader reader)
	{
		if (!reader.Read() || reader.RecordType != FlacRecordType.Subframe)
		{
			throw new FlacException(ResourceStrings.GetString(-782241278));
		}
		int[] leftValues = reader.ReadSubframeValues();

		if (!reader.Read() || reader.RecordType != FlacRecordType.Subframe)
		{
			throw new FlacException(ResourceStrings.GetString(-782237962));
		}
		int[] sideValues = reader.ReadSubframeValues();

		for (int i = 0; i < leftValues.Length; i++)
		{
			yield return leftValues[i];
			yield return leftValues[i] - sideValues[i];
		}

		// As an iterator, this final read and those above run only while the caller enumerates.
		reader.Read();
	}
}
