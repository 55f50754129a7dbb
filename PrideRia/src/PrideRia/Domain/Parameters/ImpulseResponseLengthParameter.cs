/*
 * Derives, per channel and band, the number of samples from the impulse start to the last sample
 * of the file. The start comes from a newly created start parameter, and when the T-measure
 * setting is on, each band's length is capped by the cached value for that channel and band.
 * Progress advances once per channel and band.
 */
using System;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using IxvoRix;
using System.Collections.Generic;
using System.Threading;

namespace PrideRia.Domain.Parameters
{
	class ImpulseResponseLengthParameter : Parameter
	{
		public ImpulseResponseLengthParameter( AudioFile af )
			: base( af )
		{
			Type = ParamType.PAR_IRLENGTH;
			Class = ParamClass.PC_INTERNAL;
			ShortName = "IRLength";
			LongName = "IR length";
			Unit = "samples";
			IsFrequencyIndependent = false;
            IsDistanceIndependent = false;
            IsDualChannel = false;
			IsGroup = false;
			IsOctaveOnly = false;
            RequiresExpAvg = false;
			Decimals = 0;
		}

		protected override void ReadProperties()
		{
			base.ReadProperties();
            // True is passed as the fallback, matching the field's initial value.
            _TMeasure = Settings.Instance().ReadSetting( Settings.OUTPUT_USE_T_MEASURE, true );
		}

        internal override void NotifyBaseSettingChanged(string name)
        {
            // Only this setting clears the stored values; others go to the base handler.
            if(name == Settings.BACKGROUND_CORRECTION_I)
                Clear();
            else
                OnBaseSettingChanged( name );
        }

		protected override void DoCalculate( List<FilterId> lst, CancellationToken token, IProgress<int> progress)
		{
            Parameter irStart = ParameterFactory.Instance().Create( ParamType.PAR_IRSTART, _af );
            ReverbTimeCache data = ReverbTimeCache.GetForFile( _af );
            var progressCounter = new ProgressReporter( progress, _channels * lst.Count );

            for(short ch = 0; ch < _channels; ch++)
            {
                token.ThrowIfCancellationRequested();

                // The start is truncated to a whole sample; with 48000 samples and a start of
                // 200.7, val is 47799.
                int val = _af.SampleCount - 1 - (int)irStart.GetValue( ch, 0 );

                foreach(FilterId filter in lst)
                {
                    int bandVal = val;
                    if(_TMeasure)
                    {
                        int irLen = data.GetNinf( ch, filter );
                        // bandVal starts from val for each filter, so each band's limit applies
                        // only to that band.
                        bandVal = Math.Min( val, irLen );
                    }
                    SetValue( ch, filter, bandVal, true);
                    progressCounter.ReportStep();
                }
			}
			
		}

        bool _TMeasure = true;
	}
}
