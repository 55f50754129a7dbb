/*
 * Builds parameter objects by reflection from a ParamType, using one table for types constructed
 * from a project group and another for types constructed from an audio file. Group parameters are
 * made new on every call. File parameters are cached in a list per audio file, so asking again for
 * the same file and type returns the same object, and the file's list is dropped when the file
 * raises Exit. When the single shared instance is first created, it builds a type-to-class table
 * by making a throwaway object of each mapped type. It then subscribes to settings changes so that
 * cached file parameters are told when a parameter setting changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoRix;
using PrideRia.App.Project;
using PrideRia.Domain.Parameters;
using PrideRia.App.Settings;
using PrideRia.Services;

namespace PrideRia.Domain.Parameters
{
    public class ParameterFactory
    {
        #region Members
        /// <summary>
        /// Filled once by InitParamClassMap with the Class reported by a dummy object of each
        /// ParamType found in either constructor table; a type in neither table gets no entry.
        /// </summary>
        private Dictionary<ParamType, ParamClass> mParamClassMap;

        /// <summary>
        /// Cache of per-file parameters; every read or write from Create, the Exit handler and
        /// OnChange happens under measmutex.
        /// </summary>
        private Dictionary<AudioFile, List<Parameter>> mParameterAfMap = new Dictionary<AudioFile, List<Parameter>>();

        /// <summary>
        /// Types here are constructed with the clsGroup given to Create(ParamType, clsGroup), so
        /// each needs a constructor taking that one argument, or Activator throws and the handled
        /// exception leaves the result null.
        /// </summary>
        private Dictionary<ParamType, Type> mGroupParamMap = new Dictionary<ParamType, Type>()
        {
            { ParamType.PAR_RC, typeof(SpeechGroupParameter) }
            ,{ ParamType.PAR_RD, typeof(GroupRegressionParameter) }
            ,{ ParamType.PAR_RP, typeof(GroupParameter) }
            ,{ ParamType.PAR_D2S, typeof(DistanceSlopeParameter) }
            ,{ ParamType.PAR_LPAS4, typeof(LpasGroupParameter) }            
        };

        /// <summary>
        /// Types here are constructed with the AudioFile given to Create(ParamType, AudioFile). The
        /// private Create checks the group table first, so a type listed in both tables would be
        /// built from the group entry.
        /// </summary>
        private Dictionary<ParamType, Type> mInstantaneousParamMap = new Dictionary<ParamType, Type>()
        {
            { ParamType.PAR_EDT, typeof(EarlyDecayTimeParameter) },
            { ParamType.PAR_T10, typeof(ReverbParameter2) },
            { ParamType.PAR_T20, typeof(ReverbTimeT20Parameter) },
            { ParamType.PAR_T30, typeof(ReverbT30Parameter) },
            { ParamType.PAR_TX, typeof(ReverbTxParameter) },
            { ParamType.PAR_TXY, typeof(DecayRangeParameter) },
            { ParamType.PAR_RT, typeof(ReverberationTimeParameter) },
            { ParamType.PAR_EDT_CC, typeof(EdtCrossChannelParameter) },
            { ParamType.PAR_T10_CC, typeof(ReverbT10Parameter) },
            { ParamType.PAR_T20_CC, typeof(T20CrossChannelParameter) },
            { ParamType.PAR_T30_CC, typeof(T30CcParameter) },
            { ParamType.PAR_TX_CC, typeof(TxCrossCorrelationParameter) },
            { ParamType.PAR_TXY_CC, typeof(ReverbTxyParameter) },
            { ParamType.PAR_RT_CC, typeof(ReverbTimeBestFitParameter) },
            { ParamType.PAR_C, typeof(ReverbParameter) },
            { ParamType.PAR_BR_RT, typeof(BassRatioParameter) },
            { ParamType.PAR_TR_RT, typeof(ReverbTimeParameter) },
            { ParamType.PAR_INR, typeof(ImpulseToNoiseParameter) },
            { ParamType.PAR_INRA, typeof(ThirdOctaveLevelParameter) },
            { ParamType.PAR_PNR, typeof(PnrParameter) },
            { ParamType.PAR_SNR, typeof(SignalToNoiseParameter) },
            { ParamType.PAR_SNRIR, typeof(SnrIrParameter) },
            { ParamType.PAR_SSNR, typeof(SsnrParameter) },
            { ParamType.PAR_G, typeof(StrengthGParameter) },
            { ParamType.PAR_GXY, typeof(GxyLevelParameter) },
            { ParamType.PAR_GXYREL, typeof(GxyRelativeParameter) },
            { ParamType.PAR_G80, typeof(CalibratedGainLevel) },
            { ParamType.PAR_GL, typeof(GainLossParameter) },
            { ParamType.PAR_GREL, typeof(RelativeLevelParameter) },
           
            { ParamType.PAR_SPECTRUM, typeof(SpectrumParameter) },
            { ParamType.PAR_PINK_SP, typeof(PinkSpectrumParameter) },
            { ParamType.PAR_MAGNITUDE, typeof(LevelParameter2) },
            { ParamType.PAR_LEQ, typeof(LevelParameter) },
            { ParamType.PAR_LAEQ, typeof(AWeightedLevelParameter) },
            { ParamType.PAR_LCEQ, typeof(LceqParameter) },
            { ParamType.PAR_BR_L, typeof(LevelBalanceParameter) },
            { ParamType.PAR_TR_L, typeof(TrLevelParameter) },
            { ParamType.PAR_I, typeof(IntensityLevelParameter) },

            { ParamType.PAR_LD, typeof(LdParameter) },
            { ParamType.PAR_TS, typeof(CenterTimeParameter) },
            { ParamType.PAR_C30, typeof(C30Parameter) },
            { ParamType.PAR_C50, typeof(C50Parameter) },
            { ParamType.PAR_C80, typeof(C80Parameter) },
            { ParamType.PAR_CX, typeof(CxParameter) },
            { ParamType.PAR_D50, typeof(D50Parameter) },
            { ParamType.PAR_DX, typeof(DxParameter) },
            { ParamType.PAR_ER, typeof(EarlyReflectionParameter) },
            { ParamType.PAR_H, typeof(ClarityRatioParameter) },
            { ParamType.PAR_EC_M, typeof(EcMParameter) },
            { ParamType.PAR_EC_S, typeof(ClarityParameter) },
            { ParamType.PAR_EC_U, typeof(EnergyCurveParameter) },
            { ParamType.PAR_MTI, typeof(SpeechMtiParameter) },
                        
            { ParamType.PAR_STIUSER, typeof(SpeechTransmissionIndexParameter) },            
            { ParamType.PAR_STIMALE, typeof(StiMaleParameter) },            
            { ParamType.PAR_STIMALE_ALC, typeof(StimulusAlcParameter) },            
            { ParamType.PAR_STIFEMALE, typeof(FemaleSpeechParameter) },            
            { ParamType.PAR_STIFEMALE_ALC, typeof(StiFemaleAlcParameter) },            
            { ParamType.PAR_STIPA, typeof(SpeechTransmissionIndexParameter2) },
            { ParamType.PAR_STIPA_ALC, typeof(StiPaAlcParameter) },
            { ParamType.PAR_STIPA_MN, typeof(StiPaParameter) },
            { ParamType.PAR_STIPA_MN_ALC, typeof(StipaAlcParameter) },
            { ParamType.PAR_STITEL, typeof(SpeechIntelligibilityParameter2) },
            { ParamType.PAR_STITEL_ALC, typeof(StiTelAlcParameter) },
            { ParamType.PAR_RASTI, typeof(RastiParameter) }, 
            { ParamType.PAR_RASTI_ALC, typeof(RastiAlcParameter) }, 
            { ParamType.PAR_SII, typeof(SpeechIntelligibilityParameter) }, 
            { ParamType.PAR_ESII, typeof(SpeechEsiiParameter) }, 

            { ParamType.PAR_STEARLY, typeof(StearlyParameter) }, 
            { ParamType.PAR_STLATE, typeof(LateStiParameter) }, 
            { ParamType.PAR_STTOTAL, typeof(StTotalParameter) }, 
            { ParamType.PAR_STUSER, typeof(StageSupportParameter) }, 

            { ParamType.PAR_LF, typeof(LateralFractionParameter) },
            { ParamType.PAR_LFC, typeof(LateralFractionParameter2) },
            { ParamType.PAR_IACC1, typeof(InterauralCoherenceParameter) }, 
            { ParamType.PAR_IACC2, typeof(InterauralCorrelationParameter) }, 
            { ParamType.PAR_IACC3, typeof(Iacc3Parameter) }, 
            { ParamType.PAR_IACCE, typeof(IaccIntervalParameter) }, 
            { ParamType.PAR_IACCL, typeof(IaccParameter) }, 
            { ParamType.PAR_GEL, typeof(GelParameter) }, 
            { ParamType.PAR_LG, typeof(LateralEnergyParameter) }, 

            { ParamType.PAR_RI, typeof(RiParameter) },
            { ParamType.PAR_SI, typeof(SpeechIntelligibilityParameter3) },

            { ParamType.PAR_QW, typeof(QwParameter) },
            { ParamType.PAR_RSUB, typeof(RsubParameter) },

            { ParamType.PAR_CGAIN, typeof(CgainParameter) },
            { ParamType.PAR_THD, typeof(TotalHarmonicDistortionParameter) },
            { ParamType.PAR_THDN, typeof(ThdnParameter) },
            { ParamType.PAR_SFDR, typeof(SfdrParameter) },
            { ParamType.PAR_ENOB, typeof(EffectiveBitsParameter) },
            { ParamType.PAR_IMD, typeof(ImdParameter) },
            { ParamType.PAR_CF, typeof(CrestFactorParameter) },
            
            { ParamType.PAR_LPS, typeof(SpeechLevelParameter2) },
            { ParamType.PAR_LPAS, typeof(SpeechLevelParameter) },
            { ParamType.PAR_LPAB, typeof(LpabParameter) },
            { ParamType.PAR_LMIN, typeof(MinimumLevelParameter) },
            { ParamType.PAR_LMAX, typeof(LmaxParameter) },
            { ParamType.PAR_LPEAK, typeof(LevelPeakParameter) },
            { ParamType.PAR_LNX, typeof(WeightedLevelParameter) },


            { ParamType.PAR_IRSTART, typeof(ImpulseResponseStartParameter) },
            { ParamType.PAR_SRDIST, typeof(SourceDistanceParameter) },
            { ParamType.PAR_IRLENGTH, typeof(ImpulseResponseLengthParameter) },
            { ParamType.PAR_IRNTAIL, typeof(IrTailParameter) },

            { ParamType.PAR_NOISE, typeof(SpeechNoiseParameter) },
            { ParamType.PAR_SPEECH, typeof(SpeechParameter) },

            { ParamType.PAR_SPL, typeof(SoundPressureLevelParameter) }
        };

        #endregion
        #region Construction
        /// <summary>
        /// Runs at most once, inside the lock in Instance(). Building the class table here
        /// constructs one dummy of every mapped type, so the first Instance() call pays that whole
        /// cost.
        /// </summary>
        private ParameterFactory()
        {
            InitParamClassMap();

            // Routes later changes in the SET_PARAMETER group to every parameter cached in
            // mParameterAfMap.
            Settings.Instance().SettingChanged += new EventHandler<Settings.SettingChangedEventArgs>(OnChange);
        }
        #endregion
        #region Singleton
        private static ParameterFactory uniqueInstance = null;
        /// <summary>
        /// Guards only the creation of uniqueInstance.
        /// </summary>
        private static object deadlock = new object();
        /// <summary>
        /// Guards mParameterAfMap and the lists stored in it, and is shared by Create, the Exit
        /// handler and OnChange.
        /// </summary>
        private static object measmutex = new object();
        /// <summary>
        /// Provide the uniqueInstance of the factory
        /// </summary>
        /// <returns>ParameterFactory</returns>
        public static ParameterFactory Instance()
        {
            // The lock is taken on every call and not only the first, so no caller can read a
            // partly built instance. If the constructor throws, uniqueInstance stays null and the
            // next call tries again.
            lock (deadlock)
            {
                if (uniqueInstance == null)
                {
                    uniqueInstance = new ParameterFactory();
                }
            }

            return uniqueInstance;
        }
        #endregion
        #region Create
        /// <summary>
        /// Create a new parameter for the specificied Project group
        /// </summary>
        /// <param name="param">Parameter type to create</param>
        /// <param name="group">Project group</param>
        /// <returns>The Requested parameter</returns>
        public Parameter Create(ParamType param, clsGroup group)
        {
            // Group parameters are not cached, so each call returns a new object. An unmapped type
            // or a failed construction gives null. If only InitializeParameter fails, the object
            // already built is still returned, and in every case the exception goes to
            // ExceptionHandler.
            Parameter para = null;

            try
            {
                Type type;
                if (mGroupParamMap.TryGetValue(param, out type))
                {
                    // A null group is still passed as one null argument, because its static type
                    // is clsGroup and not object[], so Activator still looks for the one-argument
                    // constructor.
                    para = (Parameter)Activator.CreateInstance(type, group);
                    para.InitializeParameter();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }

            return para;
        }
        /// <summary>
        /// Create a new parameter for the specificied audio file
        /// </summary>
        /// <param name="ptype">Parameter type to create</param>
        /// <param name="af">Audio file</param>
        /// <returns>The Requested parameter</returns>
        public Parameter Create(ParamType ptype, AudioFile af)
        {
            Parameter par = null;

            try
            {
                // The whole look-up-or-create step runs under measmutex, so two threads asking for
                // the same file and type share one object instead of adding two list entries.
                lock (measmutex)
                {
                    // For a null file this is a new list that is not stored, so the parameter made
                    // below is not cached, OnChange never reaches it, and every such call builds a
                    // fresh one.
                    List<Parameter> paramList = GetParameterList(af);

                    // Reuses a parameter of this type that the file already holds.
                    par = GetParameter(ptype, paramList);

                    if (par == null)
                    {
                        Type type;
                        // An unmapped type returns null from inside the lock and leaves the list
                        // untouched. The list only grows after construction and
                        // InitializeParameter both succeed.
                        if (mInstantaneousParamMap.TryGetValue(ptype, out type))
                        {
                            par = (Parameter)Activator.CreateInstance(type, af);
                            par.InitializeParameter();
                        }
                        else return null;
                        paramList.Add(par);
                    }
                }

                return par;
            }
            catch (Exception ex)
            {
                // Unlike the group overload, any exception here gives null. The lock block has
                // already been left when the catch runs, so the lock is released.
                ExceptionHandler.HandleException(ex);
                return null;
            }
        }
        #endregion
        #region Get

        /// <summary>
        /// Get the parameter class given to a parameter type.
        /// </summary>
        /// <param name="t">parameter type</param>
        /// <returns>parameter class</returns>
        internal ParamClass GetParamClass(ParamType t)
        {
            // Throws KeyNotFoundException for a type in neither constructor table, because
            // InitParamClassMap adds no entry for such a type.
            return mParamClassMap[t];
        }
        /// <summary>
        /// Get a list of parameter type from a parameter class.
        /// </summary>
        /// <param name="p">Parameter class</param>
        /// <returns>List of parameters</returns>
        internal IEnumerable<ParamType> GetParamTypes(ParamClass p)
        {
            var pClass = p;

            // The query is lazy. It scans the whole map again each time the result is enumerated
            // and yields types in the dictionary's own order. A class that no mapped type reports
            // gives an empty sequence.
            return mParamClassMap.Where(e => e.Value == pClass).Select(e => e.Key);
        }
        /// <summary>
        /// Create a dummy parameter
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private Parameter Create(ParamType t)
        {
            // Builds a throwaway object with neither group nor file, used only so
            // InitParamClassMap can read its Class. Every mapped constructor must therefore accept
            // null. A dummy whose InitializeParameter threw is still returned non-null.
            Parameter para = null;

            try
            {
                Type type;
                if (mGroupParamMap.TryGetValue(t, out type))
                {
                    // The explicit one-element array holding null makes Activator look for a
                    // one-argument constructor. A bare null would bind to the params array itself
                    // and ask for a parameterless constructor.
                    para = (Parameter)Activator.CreateInstance(type, new object[] { null });
                    para.InitializeParameter();
                }
                else if (mInstantaneousParamMap.TryGetValue(t, out type))
                {
                    para = (Parameter)Activator.CreateInstance(type, new object[] { null });
                    para.InitializeParameter();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }

            return para;
        }
        /// <summary>
        /// Get a valid and initialized parameter from a param type and a parameter list
        /// </summary>
        /// <param name="paramType">Type of the parameter</param>
        /// <param name="paramList">List of potential parameters</param>
        /// <returns>the valid parameter</returns>
        /// <returns>null if no valid param found</returns>
        private Parameter GetParameter(ParamType paramType, List<Parameter> paramList)
        {
            Parameter retVal = null;

            if (paramList != null)
            {
                foreach (Parameter p in paramList)
                {
                    // Scans the whole list and keeps the last match, so if one type appeared twice
                    // the later entry would win. Null entries are skipped, and a null list gives
                    // null.
                    if ((p != null) && (p.Type == paramType))
                    {
                        retVal = p;
                    }
                }
            }

            return retVal;
        }
        /// <summary>
        /// Get the parameter list of the audio file.
        /// </summary>
        /// <param name="af">the audio file</param>
        /// <returns>Parameter list</returns>
        public List<Parameter> GetParameterList(AudioFile af)
        {
            List<Parameter> paramList = null;

            try
            {
                // A null file skips the map entirely and falls through to the unstored empty list
                // below.
                if (af != null)
                {
                    // The first request for a file creates its list and registers one Exit handler
                    // for it. After Exit removes the entry, a later request creates a new list and
                    // registers another handler.
                    if (!mParameterAfMap.TryGetValue(af, out paramList))
                    {
                        paramList = new List<Parameter>();
                        mParameterAfMap.Add(af, paramList);

                        //Clear the parameter list when the audio file exits
                        af.Exit += delegate(object audFile, EventArgs e)
                        {
                            // Takes measmutex itself because it runs outside Create, whenever the
                            // file raises Exit.
                            lock (measmutex)
                            {
                                // The entry is found through the sender, not the captured af. The
                                // cast throws if the sender is not an AudioFile.
                                AudioFile tmp = (AudioFile)audFile;
                                List<Parameter> pl;

                                if (mParameterAfMap.TryGetValue(tmp, out pl))
                                {
                                    // The list is cleared before it is removed, so any code still
                                    // holding this list reference sees it empty.
                                    pl.Clear();
                                    mParameterAfMap.Remove(tmp);
                                }
                            }
                        };
                    }
                }

                // Gives a null file an empty list that is not stored.
                if (paramList == null)
                {
                    paramList = new List<Parameter>();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            return paramList;
        }

        #endregion
        #region Init methods
        private void InitParamClassMap()
        {
            mParamClassMap = new Dictionary<ParamType, ParamClass>();
           
            // Enum.GetValues lists each named constant, so two names sharing a value would appear
            // twice. The ContainsKey check stops Add from throwing on such a repeat.
            foreach (ParamType t in Enum.GetValues(typeof(ParamType)))
            {
                if (!mParamClassMap.ContainsKey(t))
                {
                    // Types in neither constructor table come back null and are left out of the
                    // map.
                    Parameter dummy = Create(t);
                    if (dummy != null)
                    {
                        mParamClassMap.Add(t, dummy.Class);
                    }
                }
            }
        }
        #endregion
        #region Event handlers
        private void OnChange(object sender, Settings.SettingChangedEventArgs e)
        {
            // Changes in any other setting group are ignored.
            if (e.SettingGroup == Settings.SettingGroupType.SET_PARAMETER)
            {
                // The parameters are copied under measmutex and notified outside it, so a Create
                // or file Exit on another thread cannot modify the collections being enumerated.
                List<Parameter> paramList;
                // Only the snapshot is taken under the lock. Parameters built through the group
                // overload or for a null file are not in the map and get no notification.
                lock (measmutex)
                {
                    paramList = mParameterAfMap.Values.SelectMany(l => l).ToList();
                }

                foreach (Parameter param in paramList)
                {
                    param.NotifyBaseSettingChanged(e.Key);
                }
            }
        }
        #endregion
    }
}
