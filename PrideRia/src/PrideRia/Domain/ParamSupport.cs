using System;
using System.Windows.Forms;
using PrideRia.App.Project;
using IxvoRix;
using PrideRia.Domain.Parameters;
using PrideRia.Services;
using System.Windows;
using PrideRia.App.Settings;
using System.Drawing;

namespace PrideRia.Domain
{
    /// <summary>
    /// Contains methods for accessing manipulating ParamType values and properties
    /// </summary>
    public static class ParamSupport
    {
        // Parameter property storage key
        public static string PSKey = "ParameterSupport";

        /// <summary>
        /// Return a string describing the specified ParamClass.
        /// </summary>
        public static string GetParamClassText(ParamClass paramClass)
        {
            // The names here are the fixed texts shown as first-level nodes in FillParamTree; any
            // value not listed shows "???".
            switch (paramClass)
            {
                case ParamClass.PC_REVERB:
                    return "Reverberation";
                case ParamClass.PC_LEVEL:
                    return "Sound pressure level";
                case ParamClass.PC_SPACE:
                    return "Lateral energy fraction";
                case ParamClass.PC_RATIO:
                    return "Early / late ratio";
                case ParamClass.PC_STAGE:
                    return "Support for low level sounds";
                case ParamClass.PC_SPEECH:
                    return "Speech intelligibility";
                case ParamClass.PC_ISO3382_3:
                    return "Open plan office";
                case ParamClass.PC_ABS:
                    return "Sound absorption";
                case ParamClass.PC_ELA:
                    return "Electroacoustics and Loudspeakers";
                case ParamClass.PC_PROPS:
                    return "Source/Receiver Properties";
                case ParamClass.PC_INTERNAL:
                    return "Internal data";
                default:
                    return "???";
            }
        }

        /// <summary>
        /// Return a parameter instance for the specified parameter type, created for a
        /// single file or, failing that, for a group
        /// </summary>
        private static Parameter TryToResolveParam (ParamType param)
        {
            Parameter p = ParameterFactory.Instance().Create(param, (AudioFile)null);
            if (p == null)
                p = ParameterFactory.Instance().Create(param, (clsGroup)null);
            return p;
        }

        /// <summary>
        /// Return a string with the parameter's short name
        /// </summary>
        public static string GetParamTextShort(ParamType param)
        {
            var p = TryToResolveParam(param);
            if (p != null)
                return p.ShortName;
            return "???";
        }

        /// <summary>
        /// Return a string containing the parameter's long name
        /// </summary>
        public static string GetParamTextLong(ParamType param)
        {
            var p = TryToResolveParam(param);
            if (p != null)
                return p.LongName;
            return "???";
        }

        /// <summary>
        /// Returns the units text associated with the specified parameter (ie dB, m/s/s)
        /// </summary>
        public static string GetParamUnits(ParamType param)
        {
            var p = TryToResolveParam(param);
            if (p != null)
                return p.Unit;
            return "--";
        }

        /// <summary>
        /// Return the number format string to apply to the specified parameter
        /// </summary>
        public static string GetParamFormat(ParamType param)
        {
            string strFormat;
            int nDecimals = GetParamDecimals(param);

            if (GetParamScientificNotation(param))
            {
                strFormat = "E" + nDecimals.ToString();
            }
            else if (nDecimals > 0)
            {
                strFormat = "F" + nDecimals.ToString();
            }
            else
            {
                strFormat = "0";
            }

            return strFormat;
        }

        /// <summary>
        /// Return the number of decimals that should be displayed with the specified
        /// parameter
        /// </summary>
        public static int GetParamDecimals(ParamType param)
        {
            var p = TryToResolveParam(param);
            if (p != null)
                return p.Decimals;

            // Two decimals is the fallback when no parameter instance can be created for the type.
            return 2;
        }

        /// <summary>
        /// Return a bool value indicating whether or not number formatting should
        /// use scientific notation
        /// </summary>
        public static bool GetParamScientificNotation(ParamType param)
        {
            var p = TryToResolveParam(param);
            // An unknown type never uses scientific notation.
            return p != null && p.ScientificNotation;
        }

        /// <summary>
        /// Apply the number format required for the specified parameter to the specified
        /// value, and return the result
        /// </summary>
        public static string ApplyParamFormat(double value, ParamType param)
        {
            // The format from GetParamFormat is only the starting point here; it is replaced below
            // for scientific parameters and for very small magnitudes.
            string strFormat = ParamSupport.GetParamFormat(param);
            int nDecimals = ParamSupport.GetParamDecimals(param);
            double aval = Math.Abs(value);
            if (GetParamScientificNotation(param))
            {
                strFormat = "E" + nDecimals.ToString();
            }
            else if (aval > float.Epsilon && nDecimals >= 10 && Math.Log10(aval) < -nDecimals)
            {
                strFormat = "0.##############e-00";
            }

            return value.ToString(strFormat);
        }

        /// <summary>
        /// Return a ParamClass value indicating the class into which the specified 
        /// parameter falls.
        /// </summary>
        public static ParamClass GetParamClass(ParamType param)
        {
            var p = TryToResolveParam(param);
            if (p != null)
                return p.Class;
            // An unknown type is filed under the internal class, so its settings keys are built
            // with that class code.
            return ParamClass.PC_INTERNAL;
        }

        /// <summary>
        /// Return a bool value indicating whether or not calculation of the specified
        /// parameter is frequency-independent
        /// </summary>
        public static bool IsFrequencyIndependent(ParamType param)
        {
            var p = TryToResolveParam(param);
            return p != null && p.IsFrequencyIndependent;
        }

        /// <summary>
        /// Return a bool value indicating whether or not calculation of the specified
        /// parameter is distance-independent
        /// </summary>
        public static bool IsDistanceIndependent(ParamType param)
        {
            var p = TryToResolveParam(param);
            return p != null && p.IsDistanceIndependent;
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter is
        /// a dual-channel one.
        /// </summary>
        public static bool IsDualChannelParameter(ParamType param)
        {
            var p = TryToResolveParam(param);
            return p != null && p.IsDualChannel;
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter is an 
        /// IR noise parameter
        /// </summary>
        public static bool IsIrNoiseParameter(ParamType param)
        {
            var p = TryToResolveParam(param);
            return p != null && p.IsIrNoise;
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter is a
        /// group parameter - that is it represents a value taken from a recording
        /// with several different sources or measured at various different locations.
        /// </summary>
        public static bool IsGroupParameter(ParamType param)
        {
            var p = TryToResolveParam(param);
            return p != null && p.IsGroup;
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter should
        /// be calculated for octave bands only
        /// </summary>
        public static bool IsOctaveOnly(ParamType param)
        {
            var p = TryToResolveParam(param);
            return p != null && p.IsOctaveOnly;
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter requires
        /// an exponential average filter before it may be calculated
        /// </summary>
        public static bool RequiresExpAvg(ParamType param)
        {
            var p = TryToResolveParam(param);
            return p != null && p.RequiresExpAvg;
        }

        /// <summary>
        /// Return a string representing the specified parameter's unique alphanumeric code
        /// </summary>
        public static string GetParamCode(ParamType param)
        {
            // The enum member name is the settings key segment, so renaming a member orphans its
            // stored settings. An undefined value gives null here.
            return Enum.GetName(typeof (ParamType),param);
        }

        /// <summary>
        /// Return a string representing the specified parameter class's unique alphanumeric code
        /// </summary>
        public static string GetClassCode(ParamClass paramClass)
        {
            return Enum.GetName(typeof (ParamClass), paramClass);
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter class may
        /// be calculated by the program.  If the user prefers, certain classes of parameter
        /// may be disabled entirely.
        /// </summary>
        private static bool IsEnabled(ParamClass paramClass)
        {
            // Classes are enabled unless a setting says otherwise. bool.Parse throws if the stored
            // text is not "True" or "False".
            return bool.Parse(ReadClassProperty(paramClass, "Enabled", "True"));
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter 
        /// may be calculated and displayed by the program. Without any user intervention,
        /// it is always possible to calculate and view each parameter.  However, the user
        /// may determine which parameters may be viewed from within the program's settings.
        /// </summary>
        internal static bool IsParamEnabledInSettings (ParamType param)
        {
            // Unlike classes, a parameter with no stored setting counts as disabled.
            return bool.Parse(ParamSupport.ReadParamProperty(param, "Enabled", "False"));
        }

        /// <summary>
        /// Return a bool value indicating whether or not the specified parameter 
        /// may be calculated and displayed by the program. Without any user intervention,
        /// it is always possible to calculate and view each parameter.  However, the user
        /// may determine which parameters may be viewed from within the program's settings.
        /// If no setting is stored, the specified default value is returned.
        /// </summary>
        internal static bool IsParamEnabledWithDefault (ParamType param, bool defaultValue)
        {
            // FillParamTree passes true for group-capable entries and false for the others, so the
            // latter stay hidden until the user enables them.
            return bool.Parse(ParamSupport.ReadParamProperty(param, "Enabled", defaultValue.ToString()));
        }

        /// <summary>
        /// Read the string value for the specified key of the given parameter class
        /// </summary>
        public static string ReadClassProperty(ParamClass paramClass, string key, string strDefault)
        {
                // Class keys look like "ParameterSupport" + class code + "/" + key, e.g.
                // "ParameterSupportPC_REVERB/Enabled".
                string strClassKey = PSKey + GetClassCode(paramClass);
                return PrideRia.App.Settings.Settings.Instance().ReadSetting(strClassKey + "/" + key, strDefault);
        }

        /// <summary>
        /// Read the string value for the specified key of the given parameter 
        /// </summary>
        public static string ReadParamProperty(ParamType param, string key, string strDefault)
        {                           
                // The class segment comes from the parameter's own class, giving e.g.
                // "ParameterSupportPC_REVERB/PAR_T30/Enabled". Changing a parameter's class moves
                // where its settings are stored.
                string strParamClassKey = PSKey + GetClassCode(GetParamClass(param));
                string strParamKey = strParamClassKey + "/" + GetParamCode(param);
                return PrideRia.App.Settings.Settings.Instance().ReadSetting(strParamKey + "/" + key, strDefault);
        }

        /// <summary>
        /// Read the string value for the specified key of the given parameter 
        /// </summary>
        public static string ReadParamProperty(ParamClass paramClass, ParamType param, string key, string strDefault)
        {
            // This overload takes the class from the caller, so it can address a parameter under a
            // class other than the one GetParamClass reports.
            string strParamClassKey = PSKey + GetClassCode(paramClass);
            string strParamKey = strParamClassKey + "/" + GetParamCode(param);
            return Settings.Instance().ReadSetting(strParamKey + "/" + key, strDefault);
        }

        public static void WriteClassProperty(ParamClass paramClass, string key, string strValue)
        {
                // Uses the same key layout as ReadClassProperty so written values are read back.
                string strClassKey = PSKey + GetClassCode(paramClass);
                PrideRia.App.Settings.Settings.Instance().WriteSetting(strClassKey + "/" + key, strValue);
        }

        public static void WriteParamProperty(ParamType param, string key, string strValue)
        {                  
                // Uses the same key layout as the single-class ReadParamProperty overload.
                string strParamClassKey = PSKey + GetClassCode(GetParamClass(param));
                string strParamKey = strParamClassKey + "/" + GetParamCode(param);
                PrideRia.App.Settings.Settings.Instance().WriteSetting(strParamKey + "/" + key, strValue);
        }

        /// <summary>
        /// Return a boolean value indicating whether or not the specified parameter is
        /// valid, according to the audioFile's SignalType and BalloonType properties.
        /// </summary>
        public static bool IsValid(AudioFile audioFile, ParamType param)
        {
            // Validity is judged against this specific file, unlike the name and format lookups
            // which use a null context.
            var p = ParameterFactory.Instance().Create(param, audioFile);
            if (p == null)
                return false;
            return p.IsParamValid;
        }

        /// <summary>
        /// Fill the treeview with parameters that are valid and enabled for file groups of various kinds
        /// </summary>
        public static void FillParamTree(TreeView tree, bool excludeCC, bool showAll, bool ShowGroupParams)
        {
            try
            {
                // These settings decide which optional classes and parameters are added below;
                // each flag gates both the class node and its parameter calls where both apply.
                bool showa = PrideRia.App.Settings.Settings.Instance().ReadSetting("ShowAdvancedParameterClasses", true);
                bool illcondparams = PrideRia.App.Settings.Settings.Instance().ReadSetting("ShowIllConditionedParameters", false);
                bool irNoiseparams = PrideRia.App.Settings.Settings.Instance().ReadSetting("ShowIrNoiseParameters", false);
                bool showCB = PrideRia.App.Settings.Settings.Instance().ReadSetting("ShowCBInAuraliStuff", false);
                bool showCParam = PrideRia.App.Settings.Settings.Instance().ReadSetting("ShowCurvatureParameter", false);
                bool showPercS = PrideRia.App.Settings.Settings.Instance().ReadSetting("AddPercussivenessToAuraliResults", false);
                ParamClass cc;
                TreeNode node;
                // BeginUpdate and Clear come before any node is added, so a refill never keeps old
                // nodes.
                tree.BeginUpdate();
                tree.Nodes.Clear();

                // A bold font is made from the tree's own font for the class nodes.
                Font boldf = new Font(tree.Font.FontFamily, tree.Font.Size, FontStyle.Bold);
                // All parameter classes - first level of tree
                for (cc = ParamClass.PC_REVERB; cc <= ParamClass.PC_INTERNAL; cc++)
                {
                    // showAll adds every class node regardless of the per-class Enabled setting.
                    if (showAll || IsEnabled(cc))
                    {
                        // Electroacoustics and internal data are left out when their display
                        // settings are off. Their parameter calls further down are gated by the
                        // same flags, so no parameter looks for a missing class node.
                        if ((!showa && cc == ParamClass.PC_ELA) || (!illcondparams && cc == ParamClass.PC_INTERNAL))
                        {
                            continue;
                        }
                        // The open plan office class is nested under the speech class node. This
                        // relies on PC_SPEECH coming before PC_ISO3382_3 in the enum, so the
                        // speech node already exists when it is searched for.
                        if (cc == ParamClass.PC_ISO3382_3)
                        {
                            var nodes = tree.Nodes.Find("pc" + (short)ParamClass.PC_SPEECH, true);
                            // If the speech class is not shown, no office class node is created at
                            // all.
                            if (nodes.Length > 0)
                            {
                                // Node keys are "pc" plus the numeric class value;
                                // AddParamToTreeNoGroup finds class nodes by this exact key.
                                node = nodes[0].Nodes.Add("pc" + (short)cc, GetParamClassText(cc));
                                node.NodeFont = boldf;
                            }
                        }
                        else
                        {
                            node = tree.Nodes.Add("pc" + (short)cc, GetParamClassText(cc));
                            node.NodeFont = boldf;
                        }
                    }
                }

                // Second level - add nodes to parameter classes for each parameter
                // First, Reverberation parameters
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_EDT);
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_T10);
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_T20);
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_T30);

                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_TX);
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_TXY);
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_RT);

                // Backwards integration correlations
                if (!excludeCC)
                {
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_EDT_CC);
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_T10_CC);
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_T20_CC);
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_T30_CC);
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_TX_CC);
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_TXY_CC);
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_RT_CC);
                }
                if (showCParam)
                {
                    AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_C);
                }

                // Bass Ratio
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_BR_RT);

                // Treble Ratio
                AddParamToTree(tree, showAll, ParamClass.PC_REVERB, ParamType.PAR_TR_RT);

                // Sound Pressure Level parameters
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_INR);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_PNR);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_SNR);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_G);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_GXY);

                if (irNoiseparams)
                {
                    AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_GXYREL);
                }
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_G80);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_GL);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_GREL);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_SPECTRUM);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_PINK_SP);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_MAGNITUDE);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LEQ);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LAEQ);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LCEQ);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LMIN);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LMAX);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LPEAK);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LNX);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_BR_L);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_TR_L);

                // Loudness
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_I);
                AddParamToTree(tree, showAll, ParamClass.PC_LEVEL, ParamType.PAR_LD);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_LF);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_LFC);

                // Lateral Energy Fraction
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_IACC1);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_IACC2);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_IACC3);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_IACCE);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_IACCL);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_GEL);
                AddParamToTree(tree, showAll, ParamClass.PC_SPACE, ParamType.PAR_LG);

                // Ratios
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_TS);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_C30);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_C50);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_C80);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_CX);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_D50);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_DX);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_ER);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_H);

                // Echo criterion
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_EC_M);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_EC_S);
                AddParamToTree(tree, showAll, ParamClass.PC_RATIO, ParamType.PAR_EC_U);

                // Stage parameters
                AddParamToTree(tree, showAll, ParamClass.PC_STAGE, ParamType.PAR_STEARLY);
                AddParamToTree(tree, showAll, ParamClass.PC_STAGE, ParamType.PAR_STLATE);
                AddParamToTree(tree, showAll, ParamClass.PC_STAGE, ParamType.PAR_STTOTAL);
                AddParamToTree(tree, showAll, ParamClass.PC_STAGE, ParamType.PAR_STUSER);

                // Speech intelligibility parameters
                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_MTI);

                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIUSER);
                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIMALE);
                // The NoGroup calls pass false, so these parameters default to hidden when no
                // setting is stored.
                AddParamToTreeNoGroup(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIFEMALE, false);

                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIPA);
                // These variants are only listed when the ShowCBInAuraliStuff setting is on.
                if (showCB)
                    AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIPA_MN);

                AddParamToTreeNoGroup(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STITEL, false);
                AddParamToTreeNoGroup(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_RASTI, false);

                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIMALE_ALC);
                AddParamToTreeNoGroup(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIFEMALE_ALC, false);

                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIPA_ALC);
                if (showCB)
                    AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STIPA_MN_ALC);

                AddParamToTreeNoGroup(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_STITEL_ALC, false);
                AddParamToTreeNoGroup(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_RASTI_ALC, false);

                // Open plan office parameters
                AddParamToTree(tree, showAll, ParamClass.PC_ISO3382_3, ParamType.PAR_LPAS);
                // The extra office parameters are listed only when the caller asks for group
                // parameters.
                if (ShowGroupParams)
                {
                    AddParamToTree(tree, showAll, ParamClass.PC_ISO3382_3, ParamType.PAR_LPAS4);
                    AddParamToTree(tree, showAll, ParamClass.PC_ISO3382_3, ParamType.PAR_D2S);
                    AddParamToTree(tree, showAll, ParamClass.PC_ISO3382_3, ParamType.PAR_RC);
                    AddParamToTree(tree, showAll, ParamClass.PC_ISO3382_3, ParamType.PAR_RD);
                    AddParamToTreeNoGroup(tree, showAll, ParamClass.PC_ISO3382_3, ParamType.PAR_RP, false);
                }
                AddParamToTree(tree, showAll, ParamClass.PC_ISO3382_3, ParamType.PAR_LPAB);

                // Speech and noise
                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_SPEECH);
                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_NOISE);
                AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_SSNR);

                // Speech Info
                if (showPercS)
                {
                    AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_SII);
                    AddParamToTree(tree, showAll, ParamClass.PC_SPEECH, ParamType.PAR_ESII);
                }

                // Abs parameters
                AddParamToTree(tree, showAll, ParamClass.PC_ABS, ParamType.PAR_RI);
                AddParamToTree(tree, showAll, ParamClass.PC_ABS, ParamType.PAR_SI);
                AddParamToTree(tree, showAll, ParamClass.PC_ABS, ParamType.PAR_QW);
                AddParamToTree(tree, showAll, ParamClass.PC_ABS, ParamType.PAR_RSUB);
                AddParamToTree(tree, showAll, ParamClass.PC_ABS, ParamType.PAR_CGAIN);

                // Electroacoustics parameters
                if (showa)
                {
                    AddParamToTree(tree, showAll, ParamClass.PC_ELA, ParamType.PAR_THD);
                    AddParamToTree(tree, showAll, ParamClass.PC_ELA, ParamType.PAR_THDN);
                    AddParamToTree(tree, showAll, ParamClass.PC_ELA, ParamType.PAR_SFDR);
                    AddParamToTree(tree, showAll, ParamClass.PC_ELA, ParamType.PAR_ENOB);
                    AddParamToTree(tree, showAll, ParamClass.PC_ELA, ParamType.PAR_IMD);
                    AddParamToTree(tree, showAll, ParamClass.PC_ELA, ParamType.PAR_CF);
                }

                // Source/Receiver Properties
                AddParamToTree(tree, showAll, ParamClass.PC_PROPS, ParamType.PAR_SRDIST);

                // Internal Data
                if (illcondparams)
                {
                    AddParamToTree(tree, showAll, ParamClass.PC_INTERNAL, ParamType.PAR_IRLENGTH);
                    AddParamToTree(tree, showAll, ParamClass.PC_INTERNAL, ParamType.PAR_IRSTART);
                    AddParamToTree(tree, showAll, ParamClass.PC_INTERNAL, ParamType.PAR_IRNTAIL);
                    AddParamToTree(tree, showAll, ParamClass.PC_INTERNAL, ParamType.PAR_SNRIR);

                    AddParamToTree(tree, showAll, ParamClass.PC_INTERNAL, ParamType.PAR_INRA);

                    AddParamToTree(tree, showAll, ParamClass.PC_INTERNAL, ParamType.PAR_SPL);
                    AddParamToTree(tree, showAll, ParamClass.PC_INTERNAL, ParamType.PAR_LPS);
                }

                tree.EndUpdate();
            }
            catch (Exception error)
            {
                // Errors from settings or node lookups are passed to the shared handler instead of
                // propagating to the form.
                ExceptionHandler.HandleException(error);
            }
        }

        private static void AddParamToTree(TreeView tree, bool showAll, ParamClass param_class, ParamType param)
        {
            // Group-capable parameters are enabled by default when no setting is stored.
            AddParamToTreeNoGroup(tree, showAll, param_class, param, true);
        }

        private static void AddParamToTreeNoGroup(TreeView tree, bool showAll, ParamClass param_class, ParamType param, bool isGroup)
        {
            try
            {
                // && binds tighter than ||, so showAll alone is enough. Otherwise both the class
                // and the parameter must be enabled.
                if (showAll || IsEnabled(param_class) && IsParamEnabledWithDefault(param, isGroup))
                {
                    // The class node is searched through the whole tree because the office node
                    // sits under the speech node. An empty result throws here and is handled
                    // below.
                    TreeNode class_node = tree.Nodes.Find("pc" + (short)param_class, true)[0];
                    // When the class node has children, the parent of its first child is the class
                    // node itself, so the new parameter lands in the class node in both branches.
                    // The speech node's first child may be the office node, whose parent is still
                    // the speech node.
                    if (class_node.GetNodeCount(false) > 0)
                    {
                        TreeNode grandpa = class_node.FirstNode;
                        TreeNode gpa = tree.Nodes.Find(grandpa.Name, true)[0];
                        // Parameter node keys are "param" plus the numeric type value, and the
                        // node text is the long name.
                        gpa.Parent.Nodes.Add("param" + (short)param, GetParamTextLong(param));
                    }
                    else
                    {
                        TreeNode gpa = tree.Nodes.Find(class_node.Name, true)[0];
                        gpa.Nodes.Add("param" + (short)param, GetParamTextLong(param));
                    }
                }
            }
            catch (Exception error)
            {
                ExceptionHandler.HandleException(error);
            }
        }
    }
}
