/*
 * Finds, per channel, the sample at which the impulse starts and stores it once, without a band.
 * For impulse-type files it is the travel time over the XYZ distance at the speed of sound for the
 * file's temperature. For other files each channel is computed by the ISO routine, with
 * cancellation checked and progress reported per channel.
 */
using System;
using System.Collections.Generic;
using PrideRia.Domain.Parameters;
using IxvoRix;
using System.Threading;

namespace PrideRia.Domain.Parameters
{
	class ImpulseResponseStartParameter : Parameter
	{
		public ImpulseResponseStartParameter( AudioFile af )
			: base( af )
		{
			Type = ParamType.PAR_IRSTART;
			Class = ParamClass.PC_INTERNAL;
			ShortName = "IRStart";
			LongName = "Impulse start";
			Unit = "samples";
			IsFrequencyIndependent = true;
            IsDistanceIndependent = false;
			IsGroup = false;
			IsDualChannel = false;
			IsOctaveOnly = false;
			RequiresExpAvg = false;
			Decimals = 0;
		}

        internal override void NotifyBaseSettingChanged(string name)
        {
            // Either background-correction setting clears the stored values and, when a file is
            // attached, sets its entries 0 and 1 to -1.
            if (name == PrideRia.App.Settings.Settings.BACKGROUND_CORRECTION_I || name == PrideRia.App.Settings.Settings.BACKGROUND_CORRECTION_INPUT)
            {
                Clear();
                if (_af != null) _af[0] = -1;
                if (_af != null) _af[1] = -1;
            }
            else
                OnBaseSettingChanged(name);
        }

        protected override void DoCalculate( List<FilterId> lst, CancellationToken token, IProgress<int> progress)
		{
            var progressCounter = new ProgressReporter( progress, _channels );
            if(_af.MeasType == AudioFile.MeasurementType.MT_IMPULSE)
            {			
                double d = Math.Sqrt( _af.XYZ.Item1 * _af.XYZ.Item1 + _af.XYZ.Item2 * _af.XYZ.Item2 + _af.XYZ.Item3 * _af.XYZ.Item3);
                double c = 20.1 * Math.Sqrt( 273 + _af.Temperature );	// m/s
                // For an XYZ distance of 10 and a temperature of 20, c is 20.1 * sqrt(293), about
                // 344, so at 48000 Hz t is about 1395 samples, kept fractional.
                double t = ((double)_af.SampleRate) * d / c;	// samples
                for(short ch = 0; ch < _channels; ch++)
                    SetValue( ch, FilterId.NO_FILTER, t, true );		// no filter - should be inherited by other filter.
                // This branch returns before the loop, so it checks no cancellation and reports no
                // progress.
                return;
            }


            for(short ch = 0; ch < _channels; ch++)
            {
                token.ThrowIfCancellationRequested();
                SetValue( ch, FilterId.NO_FILTER, Iso3382.CalcIRStartISO( ch, _af), true);	// no filter - should be inherited by other filters.
                progressCounter.ReportStep();
            }
		}
	}
}
