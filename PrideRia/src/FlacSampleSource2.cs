using System.Collections.Generic;
using FlacBox;
using System.Collections;
using System.Linq.Expressions;
using System.Timers;
using IxvoRix;

/// <summary>
/// Abstract class controlling access to FLAC file streaming.
/// </summary>
internal abstract class FlacSampleSource2
{
    /// <summary>
    /// Yields the samples of one FLAC frame.
    /// </summary>
    internal abstract IEnumerable<int> ReadSamples(FlacBox.FlacReader flacReader);
}
