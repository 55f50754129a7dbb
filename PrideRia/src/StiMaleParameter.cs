/*
 * Sets up a speech transmission index parameter using male weighting, redundancy factors and
 * spectrum, with auditory masking and hearing threshold on, and clears its results when a relevant
 * setting changes.
 */
using PrideRia.Domain.Parameters;
using System;

internal sealed class StiMaleParameter : SpeechTransmissionIndexParameter
{
    public StiMaleParameter(IxvoRix.AudioFile audioFile) : base(audioFile)
    {
        base.Type = PrideRia.Domain.Parameters.ParamType.PAR_STIMALE;
        base.ShortName = ResourceStrings.GetString(-782288798);
        base.LongName = ResourceStrings.GetString(-782288781);
        this.weightingFactors = SpeechWeighting.WeightingFactors(SpeechWeighting.WeightingType.Male);
        this.redundancyFactors = SpeechWeighting.RedundancyFactors(SpeechWeighting.WeightingType.Male);
        base.auditoryMasking = true;
        base.hearingThreshold = true;
        this.spectrumType = SpeechSpectrum.SpeechType.Male2020;
    }

    internal override void NotifyBaseSettingChanged(string settingName)
    {
        // A setting that the audio file's cache marks as relevant clears this parameter, and the
        // base handler is then skipped.
        if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(settingName))
        {
            base.Clear();
            return;
        }
        base.OnBaseSettingChanged(settingName);
    }
}
