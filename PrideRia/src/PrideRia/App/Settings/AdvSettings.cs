/*
 * Defines the advanced-settings catalogue. Each AdvSetting holds a display name, a key string, a
 * value type as a TypeCode, a float range and a default kept as text. The AdvSettings constructor
 * adds a fixed base list in order. It then appends a second block only when the ExperimentMode
 * setting reads true at that moment, so the base entries keep the same positions in either mode.
 * Some names, keys and defaults come from ResourceStrings lookups by integer id, and two defaults
 * are computed by FilterSupport frequency calls. The constructor does not check keys for
 * duplicates or defaults against their ranges; every value is stored as given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxvoRix;
using PrideRia.Domain.Filter;

namespace PrideRia.App.Settings {
    /// <summary>
    /// A single advanced setting
    /// </summary>
    public struct AdvSetting {
        /// <summary>
        /// Label text for the entry, e.g. "Output Bitrate"; for some entries it comes from a
        /// ResourceStrings lookup.
        /// </summary>
        public string Name;
        /// <summary>
        /// Identifier string for the entry, e.g. "OutFileBitRate"; for some entries it comes from a
        /// ResourceStrings lookup.
        /// </summary>
        public string Key;
        /// <summary>
        /// Only Boolean, Int32 and Single occur in this list; the default text is written to match
        /// this type.
        /// </summary>
        public TypeCode Type;
        /// <summary>
        /// Stored as float even for Int32 entries. Boolean entries pass 0 for both Minimum and
        /// Maximum.
        /// </summary>
        public float Minimum;
        public float Maximum;
        /// <summary>
        /// Kept as a string: Boolean defaults come from bool.ToString ("True"/"False"), and
        /// fractional defaults come from double.ToString, which follows the current culture (e.g.
        /// "1.5" or "1,5").
        /// </summary>
        public string Default;

        /// <summary>
        /// The parameters share the field names, so each assignment needs this. to reach the field;
        /// a struct constructor must also assign every field before it returns.
        /// </summary>
        public AdvSetting(string Name, string Key, TypeCode Type, float Minimum, float Maximum, string Default) {
            // Initialize the fields.
            this.Name = Name;
            this.Key = Key;
            this.Type = Type;
            this.Minimum = Minimum;
            this.Maximum = Maximum;
            this.Default = Default;
        }
    }

    /// <summary>
    /// Being a List, the catalogue can still be added to, removed from or reordered after
    /// construction; only the constructor decides the initial contents and order.
    /// </summary>
    public class AdvSettings : List<AdvSetting> {
        public AdvSettings() {
            // Boolean entries all use the 0,0 range; here the default becomes the text "True".
            Add(new AdvSetting("Global Delay", "GlobalDelay", TypeCode.Boolean, 0, 0, true.ToString()));
            Add(new AdvSetting("Global Sharpness", "GlobalSharpness", TypeCode.Boolean, 0, 0, true.ToString()));
            Add(new AdvSetting("Global Dither", "GlobalDither", TypeCode.Boolean, 0, 0, false.ToString()));
            Add(new AdvSetting("Last Filter Only", "GlobalLastFilterOnly", TypeCode.Boolean, 0, 0, false.ToString()));
            // File Out
            Add(new AdvSetting("Output Bitrate", "OutFileBitRate", TypeCode.Int32, 1, 50, "4"));
            // Speed, loudness and height targets all share the 1 to 72 range and the default "10".
            Add(new AdvSetting("Target Speed", "ExportTargetSpeed", TypeCode.Single, 1, 72, "10"));
            Add(new AdvSetting("Target Loudness", "ExportTargetLoudness", TypeCode.Single, 1, 72, "10"));
            Add(new AdvSetting("Target Height", "ExportTargetHeight", TypeCode.Single, 1, 72, "10"));
            // The upper bound 10 is passed as an int and widened to float; the default
            // (1.5).ToString() gives "1.5" under a culture that uses a dot as decimal separator.
            Add(new AdvSetting("Target Thd (%)", "ExportTargetDistortion", TypeCode.Single, 1, 10, (1.5).ToString()));
            Add(new AdvSetting("Hold Original Height", "ExportHoldOriginalHeight", TypeCode.Boolean, 0, 0, true.ToString()));
            Add(new AdvSetting("Limit Cut", "ExportCutLimit", TypeCode.Boolean, 0, 0, false.ToString()));
            // The default "5" equals the Maximum of this entry.
            Add(new AdvSetting("Cut Iterations", "ExportCutIter", TypeCode.Int32, 0, 5, "5"));
            // The maximum is written as 0.2f because the parameter is float; the default stays a
            // double converted to text.
            Add(new AdvSetting("Noise Amplitude (%)", "ExportNoiseAmp", TypeCode.Single, 0, 0.2f, (0.01).ToString()));
            // double.ToString renders 0.00001 in exponent form, so the stored default is "1E-05"
            // and not a plain decimal.
            Add(new AdvSetting("Noise Smooth", "ExportNoiseSmooth", TypeCode.Single, 0, 0.1f, (0.00001).ToString()));
            Add(new AdvSetting("Minimum Delay (ms)", "ExportMinDelayms", TypeCode.Single, 0, 120, "30"));
            Add(new AdvSetting("Max PC volume", "ExportMaxPcVolume", TypeCode.Single, 0, 1000, "630"));
            // The default is computed by a FilterSupport call on each construction and stored as
            // its ToString text; its value is not checked against the 0 to 100000 range.
            Add(new AdvSetting("Fft Bins", "ExportFftBins", TypeCode.Int32, 0, 100000, (FilterSupport.GetLowerFrequency(FilterId.EnergyDensityGating)).ToString()));
            Add(new AdvSetting("Fft Width", "ExportFftWidth", TypeCode.Int32, 1, 100000, FilterSupport.GetUpperFrequency(FilterId.LudovicTable).ToString()));
            Add(new AdvSetting("Max Speed Diff", "ExportMaxSpeedDiff", TypeCode.Single, 0, 1000, "30"));
            Add(new AdvSetting("Max Loudness Diff (dB)", "ExportMaxLoudnessDiff", TypeCode.Single, 0, 100, "5"));
            Add(new AdvSetting("ResidEq Window", "ExportResidEqWindow", TypeCode.Int32, 50, 100000, "400"));
            // A Minimum of -1 lets the range go below zero; the default text is "16000".
            Add(new AdvSetting("Max Res. Eq. Frequency (Hz)", "ExportMaxResEqFrequency", TypeCode.Int32, -1, 100000, "16000"));
            Add(new AdvSetting("Bank Radius", "ExportBankRadius", TypeCode.Single, 4, 72, "18"));
            Add(new AdvSetting("Bank Radius Off", "ExportBankOffRadius", TypeCode.Single, 4, 72, "24"));
            Add(new AdvSetting("Bank Frequency Limit", "ExportBankFrequencyLimit", TypeCode.Single, 4, 72, "20"));
            Add(new AdvSetting("Bank Timing Radius", "ExportBankTimingRadius", TypeCode.Single, 4, 72, "24"));
            Add(new AdvSetting("Bank Radius Iterations", "ExportBankRadiusIter", TypeCode.Int32, 0, 30, "18"));
            Add(new AdvSetting("Bank Timing Iterations", "ExportBankTimingIter", TypeCode.Int32, 0, 30, "0"));
            Add(new AdvSetting("Bank High Radius", "ExportBankHighRadius", TypeCode.Int32, 0, 30, "14"));
            Add(new AdvSetting("Bank Low Radius", "ExportBankLowRadius", TypeCode.Int32, 0, 30, "4"));
            // Name, key and default are read from ResourceStrings by integer id when the list is
            // built. This entry and the fourth in this group use the same default lookup id.
            Add(new AdvSetting(ResourceStrings.GetString(-782304271), ResourceStrings.GetString(-782354183), TypeCode.Int32, 0, 30, ResourceStrings.GetString(-782348194)));
            Add(new AdvSetting(ResourceStrings.GetString(-782304470), ResourceStrings.GetString(-782354407), TypeCode.Int32, 0, 30, ResourceStrings.GetString(-782348058)));
            Add(new AdvSetting(ResourceStrings.GetString(-782304430), ResourceStrings.GetString(-782354381), TypeCode.Int32, 0, 30, ResourceStrings.GetString(-782348130)));
            Add(new AdvSetting(ResourceStrings.GetString(-782304637), ResourceStrings.GetString(-782304605), TypeCode.Int32, 0, 10, ResourceStrings.GetString(-782348194)));
            // Default "30000" lies inside the 50 to 100000 range, as does the next entry's
            // "20000".
            Add(new AdvSetting("Bank High Threshold Frequency", "ExportBankHighThreshold", TypeCode.Int32, 50, 100000, "30000"));
            Add(new AdvSetting("Bank High Downsampling Threshold", "ExportBankHighDownThreshold", TypeCode.Int32, 50, 100000, "20000"));
            // The range is 4 to 72 and the default text is "56".
            Add(new AdvSetting("Bank Frequency Fudge (%)", "ExportBankFrequencyFudge", TypeCode.Single, 4, 72, "56"));
            Add(new AdvSetting("Minimum Silence (ms)", "ExportMinSilenceN", TypeCode.Int32, 50, 10000, "1000"));
            // Another lookup-based entry; like Max Res. Eq. Frequency, its Minimum is -1.
            Add(new AdvSetting(ResourceStrings.GetString(-782304815), ResourceStrings.GetString(-782305022), TypeCode.Int32, -1, 100000, ResourceStrings.GetString(-782303752)));
            Add(new AdvSetting(ResourceStrings.GetString(-782304990), ResourceStrings.GetString(-782345061), TypeCode.Single, 4, 72, ResourceStrings.GetString(-782348130)));
            Add(new AdvSetting(ResourceStrings.GetString(-782304942), ResourceStrings.GetString(-782304907), TypeCode.Int32, 0, 2, ResourceStrings.GetString(-782348218)));
            Add(new AdvSetting("Corr Frequency (%)", "ExportCorrFrequency", TypeCode.Single, 1, 20000, "500"));
            Add(new AdvSetting(ResourceStrings.GetString(-782305091), ResourceStrings.GetString(-782305060), TypeCode.Single, 0, 100, ResourceStrings.GetString(-782348034)));
            // A wholly negative range, -200 to 0, with default "-120".
            Add(new AdvSetting("Gauge Frequency", "ExportGaugeFrequency", TypeCode.Single, -200, 0, "-120"));
            Add(new AdvSetting("Gauge Cutoff Frequency", "ExportGaugeCutoffFrequency", TypeCode.Single, 0, 50, "30"));
            // Literal name and key, but the default text comes from a ResourceStrings lookup.
            Add(new AdvSetting("Diff Frequency Start (%)", "ExportDiffFrequencyStart", TypeCode.Int32, -1, 31, ResourceStrings.GetString(-782348194)));
            // The entries from here to the end of the base list use keys that start with "Script".
            Add(new AdvSetting("Don't Actually Run Script", "ScriptFakeRun", TypeCode.Boolean, 0, 0, false.ToString()));
            Add(new AdvSetting("Reference Section Size (samples)", "ScriptRefSectionSize", TypeCode.Int32, 0, 1000000, "512"));
            Add(new AdvSetting("Reference Section Fft Window (%)", "ScriptRefSectionResid", TypeCode.Int32, 0, 100, "80"));
            Add(new AdvSetting("Write Delay Only", "ScriptDelayOnly", TypeCode.Boolean, 0, 0, true.ToString()));
            Add(new AdvSetting("Only Ever Reduce Speed (Bad)", "ScriptOnlyDecSpeed", TypeCode.Boolean, 0, 0, false.ToString()));
            // The base list ends here; every entry added after this depends on the mode check
            // below.
            Add(new AdvSetting("Max Filter Delay (slow!)", "ScriptMaximumDelay", TypeCode.Int32, 0, 1000000, "30000"));

            // ReadSetting is called with false as its default, so these entries are added only
            // when ExperimentMode is stored as true. The setting is read once per construction, so
            // a change needs a new AdvSettings instance to show.
            if (true == Settings.Instance().ReadSetting("ExperimentMode", false))
            {
                Add(new AdvSetting(ResourceStrings.GetString(-782305573), ResourceStrings.GetString(-782305792), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782305766), ResourceStrings.GetString(-782314708), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782305740), ResourceStrings.GetString(-782305709), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782305683), ResourceStrings.GetString(-782305665), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782305910), ResourceStrings.GetString(-782305892), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782305877), ResourceStrings.GetString(-782305859), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782305848), ResourceStrings.GetString(-782305830), TypeCode.Boolean, 0, 0, true.ToString()));
                // (0.0).ToString() gives "0", not "0.0".
                Add(new AdvSetting(ResourceStrings.GetString(-782305815), ResourceStrings.GetString(-782306033), TypeCode.Single, 0, 1, (0.0).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306011), ResourceStrings.GetString(-782306000), TypeCode.Single, 0, 1, (0.1).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782305972), ResourceStrings.GetString(-782305952), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306169), ResourceStrings.GetString(-782306145), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306127), ResourceStrings.GetString(-782306104), TypeCode.Single, 0, 1, (0.2).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306071), ResourceStrings.GetString(-782306304), TypeCode.Single, 0, 1, (0.75).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306271), ResourceStrings.GetString(-782306247), TypeCode.Single, 0, 1, (0.75).ToString()));
                // A range of -120 to 0 with its default taken from a ResourceStrings lookup.
                Add(new AdvSetting(ResourceStrings.GetString(-782306201), ResourceStrings.GetString(-782306421), TypeCode.Single, -120, 0, ResourceStrings.GetString(-782306385)));
                Add(new AdvSetting(ResourceStrings.GetString(-782306379), ResourceStrings.GetString(-782306344), TypeCode.Single, 0, 1, (0.2).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306309), ResourceStrings.GetString(-782306525), TypeCode.Single, -120, 0, ResourceStrings.GetString(-782306493)));
                // One of the few entries whose range crosses zero, -120 to 120.
                Add(new AdvSetting(ResourceStrings.GetString(-782306487), ResourceStrings.GetString(-782306447), TypeCode.Single, -120, 120, ResourceStrings.GetString(-782349584)));
                Add(new AdvSetting(ResourceStrings.GetString(-782306671), ResourceStrings.GetString(-782306631), TypeCode.Single, 0, 1, (0.5).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306597), ResourceStrings.GetString(-782306813), TypeCode.Single, 0, 10, (0.4).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306781), ResourceStrings.GetString(-782306743), TypeCode.Single, 0, 1, (0.25).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306699), ResourceStrings.GetString(-782306920), TypeCode.Single, 0, 1, (0.5).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782306887), ResourceStrings.GetString(-782306838), TypeCode.Single, 0, 1, (0.1).ToString()));
                // Reuses the key and default lookup ids of an earlier entry in this block, with a
                // different name lookup.
                Add(new AdvSetting(ResourceStrings.GetString(-782307058), ResourceStrings.GetString(-782306421), TypeCode.Single, -120, 0, ResourceStrings.GetString(-782306385)));
                // The maximum 0.999f keeps the value below 1; the default (0.90).ToString() yields
                // "0.9".
                Add(new AdvSetting("Only least new are eligible", "ScriptLimitLeastNew", TypeCode.Single, 0, 0.999f, (0.90).ToString()));
                Add(new AdvSetting("Eligible Filter Window (ms)", "ScriptNewWindowMs", TypeCode.Single, 1, 250, "50"));
                Add(new AdvSetting("Filter Window Tail", "ScriptNewWindowTailMs", TypeCode.Single, 0, 200, "0"));
                // Same 0 to 0.999 bound; (0.50).ToString() yields "0.5".
                Add(new AdvSetting("New Filters Ratio (takes latest first by ratio)", "ScriptFavourNewRatio", TypeCode.Single, 0, 0.999f, (0.50).ToString()));
                Add(new AdvSetting("Max Walk Amount", "ScriptHillClimbMax", TypeCode.Single, 0, 200, "100"));
                // The default "-120" equals the Minimum of the -120 to 0 range.
                Add(new AdvSetting("Min Walk Amount (ms)", "ScriptHillClimbMin", TypeCode.Single, -120, 0, "-120"));
                Add(new AdvSetting("Feather Input", "ScriptFeatherInput", TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting("Feather Area (samples)", "ScriptFeatherMax", TypeCode.Int32, 1, 100000, "1000"));
                Add(new AdvSetting("Feather Fft Bins", "ScriptFeatherFft", TypeCode.Int32, 1, 10000, "512"));
                // An Int32 entry with range 1 to 1000 and its default from a lookup.
                Add(new AdvSetting(ResourceStrings.GetString(-782332138), ResourceStrings.GetString(-782332115), TypeCode.Int32, 1, 1000, ResourceStrings.GetString(-782347549)));
                Add(new AdvSetting(ResourceStrings.GetString(-782332096), ResourceStrings.GetString(-782345000), TypeCode.Single, 0, 1, (0.5).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332063), ResourceStrings.GetString(-782332283), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting("Feather Max Delay (slow!)", "ScriptFeatherDelayMax", TypeCode.Single, 1, 3600, "1000"));
                // The default comes from the same lookup id as the default of an earlier base-list
                // entry.
                Add(new AdvSetting("Feather Absolute Min Delay (ms)", "ScriptFeatherAbsMinDelay", TypeCode.Single, 1, 3600, ResourceStrings.GetString(-782348034)));
                Add(new AdvSetting("Feather Stop Limit", "ScriptFeatherStopLimit", TypeCode.Single, 1, 3600, "1000"));
                Add(new AdvSetting(ResourceStrings.GetString(-782332340), ResourceStrings.GetString(-782332320), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332294), ResourceStrings.GetString(-782332507), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332476), ResourceStrings.GetString(-782332436), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332660), ResourceStrings.GetString(-782332619), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332592), ResourceStrings.GetString(-782332559), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332770), ResourceStrings.GetString(-782332739), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332717), ResourceStrings.GetString(-782332688), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332898), ResourceStrings.GetString(-782357688), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332865), ResourceStrings.GetString(-782332846), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332813), ResourceStrings.GetString(-782333053), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782333017), ResourceStrings.GetString(-782339257), TypeCode.Boolean, 0, 0, false.ToString()));
                // A Single entry with range 0 to 24000 and default "0".
                Add(new AdvSetting(ResourceStrings.GetString(-782332995), ResourceStrings.GetString(-782332954), TypeCode.Single, 0, 24000, (0.0).ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782332943), ResourceStrings.GetString(-782333154), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782333139), ResourceStrings.GetString(-782333128), TypeCode.Boolean, 0, 0, false.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782333102), ResourceStrings.GetString(-782333068), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782333292), ResourceStrings.GetString(-782333264), TypeCode.Int32, 0, 1000, ResourceStrings.GetString(-782347549)));
                Add(new AdvSetting(ResourceStrings.GetString(-782333217), ResourceStrings.GetString(-782333188), TypeCode.Boolean, 0, 0, true.ToString()));
                Add(new AdvSetting(ResourceStrings.GetString(-782333427), ResourceStrings.GetString(-782333401), TypeCode.Int32, 1, 100000, ResourceStrings.GetString(-782307997)));
                Add(new AdvSetting(ResourceStrings.GetString(-782333384), ResourceStrings.GetString(-782333360), TypeCode.Single, 1, 72, ResourceStrings.GetString(-782348106)));
                // The Minimum here is 3, not 0 or 1 as in most Int32 entries.
                Add(new AdvSetting(ResourceStrings.GetString(-782333326), ResourceStrings.GetString(-782333559), TypeCode.Int32, 3, 1000, ResourceStrings.GetString(-782333514)));
                Add(new AdvSetting(ResourceStrings.GetString(-782333505), ResourceStrings.GetString(-782333486), TypeCode.Boolean, 0, 0, true.ToString()));
                // The last entry in the block; with ExperimentMode on, it ends the list.
                Add(new AdvSetting(ResourceStrings.GetString(-782333461), ResourceStrings.GetString(-782333684), TypeCode.Single, 0, 1, (0.1).ToString()));
            }
        }
    }
}
