/*
 * Defines two broadband measurement parameters and an abstract FLAC encoding selector. The first
 * computes a per-channel speech index by combining seven octave bands, and the second reports one
 * distortion-plus-noise value per channel from CrestFactorMeter. Both store a single EN_BROADBAND
 * value per channel through SetValue and mark it invalid when it is NaN or infinite.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRix;
using PrideRia.Domain.Parameters;
using FilterSupport = PrideRia.Domain.Filter.FilterSupport;
using FlacBox;

sealed class StiPaParameter : Parameter
{
    /// <summary>
    /// Both arrays are indexed by the filter id, and ids 3 to 9 are the bands used. Band weights
    /// for ids 3 to 9 sum to 1.381 and redundancy weights for ids 3 to 8 sum to 0.381, so weightSum
    /// in DoCalculate always ends at 1.0.
    /// </summary>
    private readonly float[] bandWeights = new float[] { 0, 0, 0, 0.085f, .127f, .23f, .233f, .309f, .224f, 0.173f }, redundancyWeights = new float[] { 0, 0, 0, 0.085f, .078f, .065f, 0.011f, .047f, 0.095f };
    /// <summary>
    /// Row (filter - 3) holds the two modulation frequencies passed to MnSti for that band.
    /// </summary>
    private readonly float[,] modulationFrequencies = new float[,] { { 1.6f, 8 }, { 1.0f, 5.0f }, { .63f, 3.15f }, { 2.0f, 10 }, { 1.25f, 6.25f }, { 0.8f, 4 }, { 2.5f, 12.5f } };
    public StiPaParameter(AudioFile afi) : base(afi) { Type = ParamType.PAR_STIPA_MN; Class = ParamClass.PC_SPEECH; ShortName = ResourceStrings.GetString(-782289075); LongName = ResourceStrings.GetString(-782289060); Unit = ResourceStrings.GetString(-782293498); IsFrequencyIndependent = true; IsDistanceIndependent = false; IsDualChannel = false; IsIrNoise = true; IsGroup = false; IsOctaveOnly = true; RequiresExpAvg = false; Decimals = 2; }
    /// <summary>
    /// The band loop runs from OCT_8KHZ down to id 3, so previousIndex holds the next higher band
    /// when a redundancy term is subtracted. The sample-rate test does not depend on k, so a band
    /// gets either both values or neither. With an 8 kHz centre, a 48 kHz rate gives 0.167 and
    /// passes, but a 16 kHz rate gives 0.5 and fails. A failing band uses 0.5 and marks the channel
    /// invalid. A mean of -15 maps to 0 and a mean of 15 maps to 1.
    /// </summary>
    protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress) { ParameterFactory.Instance().Create(ParamType.PAR_INR, _af); FilterId filter; float sti, index; short ch; float count, weightSum; short k; float[] modFreqs, mtf; float previousIndex; SpeechIndexCache speechIndex = SpeechIndexCache.GetInstance(_af); MnSti mnSti = new MnSti(_af); modFreqs = new float[2]; mtf = new float[2]; ProgressReporter reporter = new ProgressReporter(progress, _channels * 7); bool applyMasking = true, applyThreshold = true, extraCorrection = false; for (ch = 0; ch < _channels; ch++) { sti = 0; weightSum = 0; previousIndex = 0; _valid[ch, 0] = true; for (filter = FilterId.OCT_8KHZ; (int)filter >= 3; filter--) { token.ThrowIfCancellationRequested(); modFreqs[0] = modulationFrequencies[(int)filter - 3, 0]; modFreqs[1] = modulationFrequencies[(int)filter - 3, 1]; mnSti.Calculate(ch, filter, modFreqs, mtf); index = 0; count = 0; for (k = 0; k <= 1; k++) if (FilterSupport.Fc(filter) / _af.SampleRate <= 0.35) { float m = mtf[k], ti = speechIndex.ComputeFilterIndex(m, ch, filter, SpeechSpectrum.SpeechType.Male2020, applyMasking, applyThreshold, extraCorrection); index += ti; count++; } if (count > 0) index = (index / count + 15) / 30; else { index = 0.5f; _valid[ch, 0] = false; } sti += bandWeights[(int)filter] * index; weightSum += bandWeights[(int)filter]; if (filter != FilterId.OCT_8KHZ) { sti = (float)(sti - redundancyWeights[(int)filter] * Math.Sqrt(index * previousIndex)); weightSum -= redundancyWeights[(int)filter]; } previousIndex = index; reporter.ReportStep(); } if (weightSum > 0) sti /= weightSum; else sti = float.NaN; SetValue(ch, FilterId.EN_BROADBAND, sti, !float.IsNaN(sti) && !float.IsInfinity(sti)); } }
}
sealed class ThdnParameter : Parameter
{
    public ThdnParameter(AudioFile afi) : base(afi) { Type = ParamType.PAR_THDN; Class = ParamClass.PC_ELA; ShortName = ResourceStrings.GetString(-782289818); LongName = ResourceStrings.GetString(-782289814); Unit = ResourceStrings.GetString(-782293304); IsFrequencyIndependent = true; IsDistanceIndependent = false; IsDualChannel = false; IsGroup = false; IsOctaveOnly = false; RequiresExpAvg = false; Decimals = 1; }
    /// <summary>
    /// Readings at or below -1000 are stored as NaN and flagged invalid.
    /// </summary>
    protected override void DoCalculate(List<FilterId> filters, CancellationToken token, IProgress<int> progress) { ProgressReporter reporter = new ProgressReporter(progress, _channels); short ch; double thdn; for (ch = 0; ch < _channels; ch++) { token.ThrowIfCancellationRequested(); thdn = CrestFactorMeter.THDN(_af, ch); thdn = thdn > -1000 ? thdn : double.NaN; SetValue(ch, FilterId.EN_BROADBAND, thdn, !double.IsNaN(thdn) && !double.IsInfinity(thdn)); reporter.ReportStep(); } }
}
/// <summary>
/// Declares how FLAC methods are chosen for a sample block, for per-channel method/data pairs, and
/// for a stereo channel assignment.
/// </summary>
abstract class FlacMethodSelector
{
    internal abstract FlacMethod ChooseMethod(int[] samples, int stereoMethod);
    internal abstract FlacMethodAndDataPair[] GetMethodPairs(int[][] data, int stereoMethod);
    /// <summary>
    /// The chosen assignment is returned, and its subframes are passed back through bestSubFrames.
    /// </summary>
    internal abstract SoundChannelAssignmentType AssignChannels(int[] leftChannel, int[] rightChannel, int bestOrder, out FlacMethodAndDataPair[] bestSubFrames);
}
