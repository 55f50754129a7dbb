using IxvoRix;
using PrideRia.Domain.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;


    /// <summary>
    /// This class contains the settings of the RASTI Speech-Alc parameter
    /// </summary>
   sealed class RastiAlcParameter : Parameter
   {
      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="af">Audio file</param>
      public RastiAlcParameter( AudioFile af )
         : base( af )
      {
         Type = ParamType.PAR_RASTI_ALC;
         Class = ParamClass.PC_SPEECH;
         ShortName = "RASTI-Speech-Alc";
         LongName = "RASTI-Speech-Alc";
         Unit = "dBA";

         IsFrequencyIndependent = true;


         IsDistanceIndependent = false;
         IsDualChannel = false;
         IsIrNoise = true;
         IsGroup = false;
         IsOctaveOnly = true;
         RequiresExpAvg = false;
         Decimals = 0;
      }

      #endregion


        #region Methods

        /// <summary>
        /// Refresh the Parameter if there is a setting change
        /// </summary>
        /// <param name="settingName">name of the setting</param>
    internal override void NotifyBaseSettingChanged(string settingName)
        {
            // Clear the values for settings that are dependent on external values
            if (SpeechIndexCache.GetInstance(_af).IsSettingRelevant(settingName))
            {
                // Cached values depend on a speech index setting, so they are dropped and
                // recalculated later instead of raising the change event.
                Clear();
                return;
            }

            // Raise the setting change event
            OnBaseSettingChanged( settingName );
        }

      //====================================================================
      /// <summary>
      /// This method calculates the parameter for each channel
      /// from the RASTI value of the audio file.
      /// </summary>
      protected override void DoCalculate(List<FilterId> ft, System.Threading.CancellationToken ct, IProgress<int> progress)
      {
         // The value is derived from the RASTI parameter of the same audio file, converted per
         // channel into a level.
         Parameter par = ParameterFactory.Instance().Create(ParamType.PAR_RASTI, _af);                        

         SpeechIndexCache og = SpeechIndexCache.GetInstance( _af );
         ProgressReporter ph = new ProgressReporter(progress, _channels);

         for (short ic = 0; ic < _channels; ic++)
         {
            ct.ThrowIfCancellationRequested();
            // The RASTI value is read from the FID_A_HP filter but stored under the RASTI speech
            // filter id.
            double value = og.ComputeLevelFromIndex( par.GetValue(ic, FilterId.FID_A_HP) );

            // set the value
            SetValue(ic, FilterId.FID_LIN_BPF_RASTI_SPEECH_ALC, value, par.IsValueValid(ic, FilterId.FID_LIN_BPF_RASTI_SPEECH_ALC));
            // One progress step is reported per channel.
            ph.ReportStep();
         }


      }

        #endregion

   }// end class
