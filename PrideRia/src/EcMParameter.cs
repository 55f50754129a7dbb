using IxvoRix;
using PrideRia.Domain.Parameters;
using System;




    /// <summary>
    /// This class contains the settings of the EC parameter
    /// </summary>
    sealed class EcMParameter : EnergyCurveParameter
    {
        #region Constructors
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="af">Audio file</param>
        public EcMParameter( AudioFile af )
            : base( af )
        {
            // Fixed defaults for the EC curve: exponent 1 and a time constant of 0.014.
            Exponent = 1.0f;
            Tau = 0.014f;
            Type = ParamType.PAR_EC_M;
            ShortName = "EC";
            LongName = "EC";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raise setting change event
        /// </summary>
        /// <param name="settingName">Setting's name</param>
        internal void NotifySettingChanged(string settingName)
        {
            // Lets outside code raise the base setting change event for this parameter.
            OnBaseSettingChanged( settingName );
        }
        #endregion

    }// end class
