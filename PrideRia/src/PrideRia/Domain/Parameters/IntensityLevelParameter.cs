/*
 * Computes one value per band from the whole two-channel file and copies it to every channel. It
 * is valid only for two-channel files with omni calibration and a figure-of-8 receiver.
 */
using System;
using System.Collections.Generic;
using IxvoRix;
using System.Threading;

namespace PrideRia.Domain.Parameters
{
	class IntensityLevelParameter : Parameter
	{
		/// <summary>
		/// creates a new instance
		/// </summary>
		public IntensityLevelParameter( AudioFile af )
			: base( af )
		{
			Type = ParamType.PAR_I;
			Class = ParamClass.PC_LEVEL;
			ShortName = "LF";
			LongName = "Lateral Fraction";
			Unit = "dB";
			IsFrequencyIndependent = false;
            IsDistanceIndependent = false;
			IsDualChannel = true;
			IsGroup = false;
			IsOctaveOnly = false;
			RequiresExpAvg = true;
			Decimals = 1;
		}

		public override bool IsParamValid
		{
			get { return _af.Channels == 2 && _af.CalType == AudioFile.CalibrationType.CT_OMNI && _af.Receiver == AudioFile.ReceiverType.RT_FIGURE_OF_8; }
		}

		protected override void DoCalculate(List<FilterId> lst, CancellationToken token, IProgress<int> progress)
		{
            // Progress counts bands only, since each band is computed once for all channels.
            var progressCounter = new ProgressReporter( progress, lst.Count );
            foreach(var filter in lst)
            {
                token.ThrowIfCancellationRequested();
                float val = Iso3382.CalcIntensity( _af, filter );
                // Only the lower bound is checked; positive infinity passes here but is still
                // stored with a false flag.
                val = (val > -1000f) ? val : Single.NaN;
                for(short ch = 0; ch < _channels; ch++)
                    SetValue( ch, filter, val, !Single.IsNaN( val ) && !Single.IsInfinity( val ) );
                progressCounter.ReportStep();
            }
		}
	}
}
