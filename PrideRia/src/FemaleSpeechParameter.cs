/*
 * Sets up the speech transmission index calculation for the female speech spectrum, using female
 * weighting and redundancy factors with auditory masking and the hearing threshold turned on.
 */
using System;
using IxvoRix;
using PrideRia.Domain.Parameters;
using static PrideRia.Domain.Parameters.SpeechWeighting;

internal sealed class FemaleSpeechParameter : SpeechTransmissionIndexParameter
{
    public FemaleSpeechParameter(AudioFile currentAF)
      : base(currentAF)
    {
        Type = ParamType.PAR_STIFEMALE;
        ShortName = "STIF";
        LongName = "Modulated Transfer";

        weightingFactors = SpeechWeighting.WeightingFactors(WeightingType.Female);
        redundancyFactors = SpeechWeighting.RedundancyFactors(WeightingType.Female);

        auditoryMasking = true;

        hearingThreshold = true;

        spectrumType = PrideRia.Domain.Parameters.SpeechSpectrum.SpeechType.Female;
    }

    internal override void NotifyBaseSettingChanged(string name)
    {
        // A setting that the speech index cache reports as relevant drops this parameter's results
        // through Clear. Any other setting goes to the base handler instead.
        if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(name))
        {
            Clear();
        }
        else
        {
            OnBaseSettingChanged(name);
        }
    }
}
