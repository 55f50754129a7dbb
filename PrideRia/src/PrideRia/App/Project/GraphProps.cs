/*
 * Holds the chart display options for a project and persists them through the application settings
 * store. The constructor loads them in two steps: general graph options under "ProjGraph." keys,
 * then options for the current parameter's group, packed into one semicolon-separated string under
 * a "ProjParam." key. The order matters because the second key is derived from Param, which the
 * first step sets. The save methods write the same keys back, and Clone gives an independent copy
 * that the caller can edit without changing this instance.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PrideRia.Domain;
using PrideRia.Services;
using static PrideRia.Services.UI.AETrace;
using IxvoRix;
using PrideRia.App.Settings;
using Parameters = PrideRia.Domain.Parameters;
using static PrideRia.Services.UI.AEGraph;
using System.Windows.Forms.DataVisualization.Charting;

namespace PrideRia.App.Project
{
    /// <summary>
    /// Stores all user-editable project properties for a project (Type, Freq band to display, etc.)
    /// As well as all chart properties, such as on/off legend & scale etc.
    /// </summary>
    public class GraphProps
    {
        #region Private Members ========================================================================================
        private GraphMode _mode;                    //  Mode (frequency, weighted, octaves)
        private Parameters.ParamType _param;        //  Parameter to use
        private FilterId _minBand;                  //  Lowest octave band to display
        private FilterId _maxBand;                  //  Highest octave band to display
        private bool _autoMin;                      //  True for automatic minimum scaling 
        private bool _autoMax;                      //  True for automatic maximum scaling 
        private float _minY;                        //  Minimum scale setting        
        private float _maxY;                        //  Maximum scale setting
        private bool _hasGrid;                      //  True for grid lines
        private bool _hasLegend;                    //  True for legend
        private TraceStyle _drawStyle;              //  Drawing style (points, lines, steps...)        
        private bool _octaves;                      //  True to display octaves instead of thirds        
        private StatMode _stats;                    //  Statistics mode        
        private FilterId _freqBand;                 //  Minband incl. 2 decades        
        private ScaleTypeX _scaleX;                 //  Scale
        private RegressionMode _regression;         //  Regression mode
        #endregion

        #region Public members =========================================================================================
        /// <summary>
        /// Construction reads from the settings store, so every new instance, including the one
        /// made by Clone, starts from the stored values rather than from type defaults.
        /// </summary>
        public GraphProps()
        {
            LoadGraphProperties();
            // Must run after LoadGraphProperties, because GetParamCode uses the Param value loaded
            // there to pick the settings key.
            LoadParamProperties();
        }
        /// <summary>
        /// Copies every property one by one. The new instance has already loaded from settings in
        /// its constructor, so each assignment here overwrites a stored value with this instance's
        /// value. Statistics is carried only through this copy, since neither save method writes
        /// it.
        /// </summary>
        public GraphProps Clone()
        {
            GraphProps props = new GraphProps();
            props.Mode = Mode;
            props.Param = Param;
            props.MinFreqBand = MinFreqBand;
            props.MaxFreqBand = MaxFreqBand;
            props.AutoMin = AutoMin;
            props.AutoMax = AutoMax;
            props.MinValueY = MinValueY;
            props.MaxValueY = MaxValueY;
            props.HasGrid = HasGrid;
            props.HasLegend = HasLegend;
            props.GraphDrawStyle = GraphDrawStyle;
            props.Octaves = Octaves;
            props.Statistics = Statistics;
            props.FreqBand = FreqBand;
            props.ScaleX = ScaleX;
            props.Regression = Regression;
            return props;
        }        
        public GraphMode Mode { get { return _mode; } set { _mode = value; } }
        public Parameters.ParamType Param { get { return _param; } set { _param = value; } }
        public FilterId MinFreqBand { get { return _minBand; } set { _minBand = value; } }
        public FilterId MaxFreqBand { get { return _maxBand; } set { _maxBand = value; } }
        public bool AutoMin { get { return _autoMin; } set { _autoMin = value; } }
        public bool AutoMax { get { return _autoMax; } set { _autoMax = value; } }
        public float MinValueY { get { return _minY; } set { _minY = value; } }
        public float MaxValueY { get { return _maxY; } set { _maxY = value; } }
        public bool HasGrid { get { return _hasGrid; } set { _hasGrid = value; } }
        public bool HasLegend { get { return _hasLegend; } set { _hasLegend = value; } }
        public TraceStyle GraphDrawStyle { get { return _drawStyle; } set { _drawStyle = value; } }
        public bool Octaves { get { return _octaves; } set { _octaves = value;} }
        public StatMode Statistics { get { return _stats;} set { _stats = value;} }
        public FilterId FreqBand { get { return _freqBand;} set { _freqBand = value;}}
        public ScaleTypeX ScaleX { get { return _scaleX; } set { _scaleX = value; } }
        public RegressionMode Regression { get { return _regression; } set { _regression = value; } }

        public void LoadGraphProperties()
        {
            // If any read throws, the exception goes to the shared handler and the remaining reads
            // are skipped, so later properties keep whatever value they had before.
            try
            {
                // Param is read first because LoadParamProperties, called next by the constructor,
                // builds its key from it.
                Param = Settings.Settings.Instance().ReadSetting<Parameters.ParamType>("ProjGraph.Param", Parameters.ParamType.PAR_INR);
                Mode = Settings.Settings.Instance().ReadSetting<GraphMode>("ProjGraph.Mode", GraphMode.frequency);
                MinFreqBand = Settings.Settings.Instance().ReadSetting<FilterId>("ProjGraph.MinBand", FilterId.FO_1000Hz);
                MaxFreqBand = Settings.Settings.Instance().ReadSetting<FilterId>("ProjGraph.MaxBand", FilterId.FO_25kHz);
                HasGrid = Settings.Settings.Instance().ReadSetting("ProjGraph.HasGrid", true);
                HasLegend = Settings.Settings.Instance().ReadSetting("ProjGraph.HasLegend", true);
                FreqBand = Settings.Settings.Instance().ReadSetting<FilterId>("ProjGraph.FreqBand", FilterId.FO_8000Hz);
           } catch (Exception e) {
               ExceptionHandler.HandleException(e);
           }
        }
        public void SaveGraphProperties()
        {
            Settings.Settings.Instance().WriteSetting("ProjGraph.Param", Param.ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.Mode", Mode.ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.MinBand", MinFreqBand.ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.MaxBand", MaxFreqBand.ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.HasGrid", HasGrid);
            Settings.Settings.Instance().WriteSetting("ProjGraph.HasLegend", HasLegend);
            Settings.Settings.Instance().WriteSetting("ProjGraph.FreqBand", FreqBand.ToString());
        }
        /// <summary>
        /// Parses the stored string field by field. For example, "2;0;1;0;5;40;True;1;0" gives
        /// Regression 2, AutoMin true, AutoMax false, MaxValueY 40, Octaves true, draw style 1 and
        /// ScaleX 0. MinValueY keeps its prior value because AutoMin is set. Field 1 is never read.
        /// </summary>
        public void LoadParamProperties()
        {
            try
            {
                string paramCode = GetParamCode(Param);
                // The fallback string has nine fields, so a parameter group with nothing stored
                // still parses without error.
                string e = Settings.Settings.Instance().ReadSetting("ProjParam." + paramCode,"0;0;0;0;0;1;False;0;0");
                string[] parts = e.Split(';');
                // Reset before parsing so that an empty first field leaves the mode at none rather
                // than at a value from an earlier load.
                Regression = RegressionMode.none;
                if (!String.IsNullOrEmpty(parts[0])) { 
                    Regression = (RegressionMode) Int16.Parse(parts[0]);
                }
                if (!String.IsNullOrEmpty(parts[2])) {
                    AutoMin = (Int16.Parse(parts[2])!=0);
                }
                if (!String.IsNullOrEmpty(parts[3])) {
                    AutoMax = (Int16.Parse(parts[3])!=0);
                }
                // Y limits are only taken from storage when the matching auto flag is off; with
                // auto scaling on, the stored number is ignored and the current value stays.
                if (!String.IsNullOrEmpty(parts[4]) && !AutoMin) {
                    MinValueY = DataStore.ParseFloat(parts[4], 0f);
                }
                if (!String.IsNullOrEmpty(parts[5]) && !AutoMax) {
                    MaxValueY = DataStore.ParseFloat(parts[5], 1f);
                }
                // Parameters that exist only in octave bands force Octaves on, whatever the stored
                // string says.
                if (ParamSupport.IsOctaveOnly(Param)) {
                    Octaves = true;
                } else if (!String.IsNullOrEmpty(parts[6])) {
                    Octaves = Boolean.Parse(parts[6]);
                }
                if (!String.IsNullOrEmpty(parts[7])) {
                    GraphDrawStyle = (TraceStyle) Int16.Parse(parts[7]);
                }
                // The length check lets strings with only eight fields still load; they get
                // decades as the X scale.
                ScaleX = ScaleTypeX.decades;
                if (parts.Length > 8 && !String.IsNullOrEmpty(parts[8])) {
                    ScaleX = (ScaleTypeX) Int16.Parse(parts[8]);
                }
            } catch (Exception e) {
                ExceptionHandler.HandleException(e);
            }
        }
        /// <summary>
        /// Writes the general graph keys and then the packed string for the current parameter
        /// group. Mode is written here as its numeric value, while SaveGraphProperties writes its
        /// name. FreqBand is not written here.
        /// </summary>
        public void SaveParamProperties()
        {
            Settings.Settings.Instance().WriteSetting("ProjGraph.Param", Param.ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.Mode", ((Int16)Mode).ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.MinBand", MinFreqBand.ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.MaxBand", MaxFreqBand.ToString());
            Settings.Settings.Instance().WriteSetting("ProjGraph.HasGrid", HasGrid);
            Settings.Settings.Instance().WriteSetting("ProjGraph.HasLegend", HasLegend);
            // Only indexes 0 to 8 are filled, so index 9 stays null. string.Join writes null as
            // empty text, and the result ends with a trailing ";", giving ten fields. On load the
            // tenth field is empty and ignored.
            string[] parts = new string[10];
            parts[0] = ((Int16)Regression).ToString();
            // Placeholder that keeps the field positions the loader expects; the loader skips this
            // field.
            parts[1] = "0";
            parts[2] = (AutoMin ? "1" : "0");
            parts[3] = (AutoMax ? "1": "0");
            // Invariant culture keeps the decimal separator as "." on every locale, so values
            // saved under one regional setting parse under another.
            parts[4] = MinValueY.ToString(System.Globalization.CultureInfo.InvariantCulture);
            parts[5] = MaxValueY.ToString(System.Globalization.CultureInfo.InvariantCulture);
            parts[6] = Octaves.ToString();
            parts[7] = ((Int16) GraphDrawStyle).ToString();
            parts[8] = ((Int16)ScaleX).ToString();
            string s = string.Join(";", parts);

            string paramCode = GetParamCode(Param);
            Settings.Settings.Instance().WriteSetting("ProjParam." + paramCode, s);
        }
        #endregion

        #region Private methods ========================================================================================
        /// <summary>
        /// Returns a short code for the group of a parameter, used in its settings key
        /// </summary>
        private string GetParamCode(Parameters.ParamType parameter)
        {
            // Several parameters map to the same code, so they share one stored string. Changing
            // an axis option for one member of a group changes it for the whole group.
            string paramCode = string.Empty;
            int index = (int)parameter;
            // Enum values 0 to 6 all use the key "RT" and values 7 to 13 use "Gc"; this relies on
            // how the enum's values are ordered.
            if (index >= 0 && index <= 6) {
                paramCode = "RT";
            } else if (index >= 7 && index <= 13) {
                paramCode = "Gc";
            } else {
                switch (parameter){
                    case Parameters.ParamType.PAR_MTI:
                    case Parameters.ParamType.PAR_STIMALE:
                    case Parameters.ParamType.PAR_STIFEMALE:
                    case Parameters.ParamType.PAR_STIPA:
                    case Parameters.ParamType.PAR_STIPA_MN:
                    case Parameters.ParamType.PAR_STITEL:
                    case Parameters.ParamType.PAR_RASTI: paramCode = "MTI"; break;
                    case Parameters.ParamType.PAR_STIMALE_ALC:
                    case Parameters.ParamType.PAR_STIFEMALE_ALC:
                    case Parameters.ParamType.PAR_STIPA_ALC:
                    case Parameters.ParamType.PAR_STIPA_MN_ALC:
                    case Parameters.ParamType.PAR_STITEL_ALC:
                    case Parameters.ParamType.PAR_RASTI_ALC: paramCode = "STALEALC"; break;
                    case Parameters.ParamType.PAR_STEARLY:
                    case Parameters.ParamType.PAR_STLATE:
                    case Parameters.ParamType.PAR_STTOTAL:
                    case Parameters.ParamType.PAR_STUSER: paramCode = "STEARLY"; break;
                    case Parameters.ParamType.PAR_LF:
                    case Parameters.ParamType.PAR_LFC: paramCode = "LF"; break;
                    case Parameters.ParamType.PAR_IACC1:
                    case Parameters.ParamType.PAR_IACC2:
                    case Parameters.ParamType.PAR_IACC3:
                    case Parameters.ParamType.PAR_IACCE:
                    case Parameters.ParamType.PAR_IACCL: paramCode = "IACC1"; break;
                    // Every parameter not grouped above gets its own key, made of "P" followed by
                    // the code that ParamSupport returns for the Param property.
                    default: paramCode = "P" + ParamSupport.GetParamCode(Param); break;
                }
            }
            return paramCode;
        }
        #endregion
    }
}
