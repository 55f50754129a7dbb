/*
 * Stores the cached T20 value for each channel and band, with no range limit. The flag passed with
 * each value is false only when the value is NaN or infinite, and cancellation is checked and
 * progress reported once per value.
 */
using System;
using PrideRia.Domain.Parameters;
using IxvoRix;
using System.Collections.Generic;
using System.Threading;

namespace PrideRia.Domain.Parameters
{
	class ReverbTimeT20Parameter : Parameter
    {
		public ReverbTimeT20Parameter( AudioFile af )
			: base( af )
		{
			Type = ParamType.PAR_T20;
			Class = ParamClass.PC_REVERB;
			ShortName = "T20";
			LongName = "Reverb time";
			Unit = "s";
			IsFrequencyIndependent = false;
            IsDistanceIndependent = false;
            IsDualChannel = false;
			IsGroup = false;
			IsOctaveOnly = false;
			RequiresExpAvg = false;
			Decimals = 3;
		}

		protected override void DoCalculate( List<FilterId> lst, CancellationToken token, IProgress<int> progress)
		{
            ReverbTimeCache data = ReverbTimeCache.GetForFile( _af );
            var progressCounter = new ProgressReporter( progress, _channels * lst.Count );
            for(short ch = 0; ch < _channels; ch++)
                foreach(var filter in lst)
                {
                    token.ThrowIfCancellationRequested();
                    // Values are stored as the cache returns them; a NaN is kept and only flagged.
                    float val = data.Get20( ch, filter );
                    SetValue( ch, filter, val, !Single.IsNaN( val ) && !Single.IsInfinity( val ) );
                    progressCounter.ReportStep();
                }
		}
	}
}
