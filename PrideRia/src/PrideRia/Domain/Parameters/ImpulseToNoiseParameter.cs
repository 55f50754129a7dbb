/*
 * Stores the cached impulse-to-noise ratio for each channel and band, replacing values outside the
 * open range -1000 to 1000 with NaN. Cancellation is checked and progress reported once per value.
 */
using System;
using PrideRia.App.Settings;
using PrideRia.Domain.Parameters;
using IxvoRix;
using System.Collections.Generic;
using System.Threading;

namespace PrideRia.Domain.Parameters
{
    class ImpulseToNoiseParameter : Parameter
	{
		public ImpulseToNoiseParameter( AudioFile af )
			: base( af )
		{
			Type = ParamType.PAR_INR;
			Class = ParamClass.PC_LEVEL;
			ShortName = "INR";
			LongName = "Impulse to Noise Ratio";
			Unit = "dB";
			IsFrequencyIndependent = false;
            IsDistanceIndependent = false;
            IsDualChannel = false;
			IsGroup = false;
            IsOctaveOnly = false;
			RequiresExpAvg = false;
			Decimals = 0;
		}

		protected override void DoCalculate(List<FilterId> lst, CancellationToken token, IProgress<int> progress)
		{
            ReverbTimeCache data = ReverbTimeCache.GetForFile( _af );
            var progressCounter = new ProgressReporter( progress, _channels * lst.Count );
            for(short ch = 0; ch < _channels; ch++)
            {
                foreach(FilterId filter in lst)
                {
                    token.ThrowIfCancellationRequested();
                    // The signed value is kept;
                    // values of -1000 or less, or 1000 or more, become NaN.
                    float val = data.GetInr( ch, filter );
                    val = (val > -1000) && (val < 1000) ? val : Single.NaN;
                    // Because NaN and both infinities fail the range test, the stored flag is
                    // false exactly when a value was replaced: 1200 gives NaN and false, while
                    // -35.2 is kept with true.
                    SetValue( ch, filter, val, !Single.IsNaN( val ) && !Single.IsInfinity( val ) );
                    progressCounter.ReportStep();
                }
            }
		}
    }
}
