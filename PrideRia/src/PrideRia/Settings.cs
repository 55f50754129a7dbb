/*
 * Holds the application's settings as one shared object, created through Instance(). The
 * constructor reads the cached fields from a DataStore under the user data path and then sends
 * many of them to the native engine through NativeMethods. Most properties keep their value in a
 * field, while Dither, AllowA to AllowD and NoiseCompensation read and write the store directly. A
 * setter that sees a real change calls fire_SettingChanged, which writes the listed fields back to
 * the store, sends values to the engine again and then raises SettingChanged with a group and a
 * key. Save asks the store to persist, and Dispose releases the store so the next Instance() call
 * builds and loads a new object.
 */
using IxvoRix;
using PrideRia.Domain.Filter;
using static PrideRia.Domain.Parameters.SpeechSpectrum;
using static PrideRia.Domain.Parameters.SpeechWeighting;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrideRia
{
    namespace App.Settings
    {
        /// <summary>
        /// The constructor is private, so Instance() is the only way to get an object. The class
        /// sits inside the App.Settings namespace, so its full name repeats the word Settings.
        /// </summary>
        public class Settings : IDisposable
        {
            /// <summary>
            /// These group tags travel with every SettingChanged event so listeners can filter.
            /// RegName and RegKey report SET_NONE, and the other setters report SET_INTERFACE,
            /// SET_MEASUREMENT or SET_PARAMETER.
            /// </summary>
            public enum SettingGroupType
            {
                SET_NONE,
                SET_ALL,
                SET_INTERFACE,
                SET_MEASUREMENT,
                SET_PARAMETER
            }

            /// <summary>
            /// This is a fixed-size array of setting values tagged with a group and a key. The size
            /// is set at construction, and an index outside 0 to count-1 throws
            /// IndexOutOfRangeException.
            /// </summary>
            public class SettingArray<T>
            {
                /// <summary>
                /// The length is fixed by the constructor's count, and nothing in this class
                /// replaces the array afterwards.
                /// </summary>
                private T[] mStorage;
                /// <summary>
                /// The owning Settings object, as passed to the constructor.
                /// </summary>
                private Settings mSetting = null;
                /// <summary>
                /// The group and key given at construction. Both fields are readonly, so they
                /// cannot change for the life of the array.
                /// </summary>
                private readonly SettingGroupType mSettingGroup;
                private readonly string mKey;

                /// <summary>
                /// The count is a short, so at most 32767 slots. A count of zero gives an empty
                /// array on which every index throws, and a negative count makes the array creation
                /// itself throw an OverflowException.
                /// </summary>
                public SettingArray(short count, SettingGroupType settingGroup, string key, Settings settings)
                {
                    mStorage = new T[count];
                    mSetting = settings;
                    mSettingGroup = settingGroup;
                    mKey = key;
                }

                private SettingGroupType getSettingGroup()
                {
                    return mSettingGroup;
                }
                private string getKey()
                {
                    return mKey;
                }

                /// <summary>
                /// Assigning through the indexer changes only the array. It does not raise
                /// SettingChanged or write to the store.
                /// </summary>
                public T this[short indexer]
                {
                    // The short index is widened to int for the array access, so a negative index
                    // throws IndexOutOfRangeException instead of wrapping to a high slot.
                    get { return this.mStorage[indexer]; }
                    set { this.mStorage[indexer] = value; }
                }
            }

            /// <summary>
            /// This names the six slots of the Color array. GRAPH_TIME to FILTER take the values 0
            /// to 5 in order, and the four COLOR_ members are aliases that share the values of the
            /// first four. For example, (short)ColorType.COLOR_FREQ and (short)ColorType.GRAPH_FREQ
            /// both address slot 1, because the indexer takes a short and needs the cast.
            /// </summary>
            public enum ColorType
            {
                GRAPH_TIME,
                GRAPH_FREQ,
                OVERLAY_TIME,
                OVERLAY_FREQ,
                BACKGROUND,
                FILTER,
                COLOR_TIME = GRAPH_TIME,
                COLOR_FREQ = GRAPH_FREQ,
                COLOR_OVERLAY_TIME = OVERLAY_TIME,
                COLOR_OVERLAY_FREQ = OVERLAY_FREQ
            }

            // Names of settings whose change the parameters react to; each is its own name.
            public const string OUTPUT_IACC_INTERVAL = "OUTPUT_IACC_INTERVAL";
            public const string OUTPUT_USE_T_MEASURE = "OUTPUT_USE_T_MEASURE";
            public const string BACKGROUND_CORRECTION_I = "BACKGROUND_CORRECTION_I";
            public const string BACKGROUND_CORRECTION_INPUT = "BACKGROUND_CORRECTION_INPUT";
            public const string MTINONOISE = "MTINONOISE";
            public const string MTIHEARINGTHRESHOLD = "MTIHEARINGTHRESHOLD";
            public const string MTIAUDITORYMASKING = "MTIAUDITORYMASKING";
            public const string LNXSPEC = "LNXSPEC";

            /// <summary>
            /// It is static and only asks Windows Forms for the product name, so it can be called
            /// without creating the shared instance and therefore without loading any settings.
            /// </summary>
            public static string GetProductName()
            {
                return System.Windows.Forms.Application.ProductName;
            }
            /// <summary>
            /// This is set by Dispose(bool) and never cleared, so the release of the store runs at
            /// most once per object.
            /// </summary>
            private bool mDisposed = false;
            /// <summary>
            /// This stays true until the constructor has finished loading.
            /// </summary>
            private bool mInitializing = true;

            /// <summary>
            /// This starts with an empty delegate so it can be invoked without a null check even
            /// when nobody has subscribed.
            /// </summary>
            public event EventHandler<SettingChangedEventArgs> SettingChanged = delegate { };
            /// <summary>
            /// Every ReadSetting, WriteSetting, RemoveSetting and GetSettingsList call goes through
            /// this store. Dispose sets it to null, so the object must not be used for reads or
            /// writes after it has been disposed.
            /// </summary>
            private DataStore mStorage;
            private string mRegName;
            private string mRegKey;
            private string mInstallDate;
            private float mMinSRDist;
            private float mVsound;
            private float mProbeDist;
            private float mTemperature;
            private float mHumidity;
            private float mPressure;
            /// <summary>
            /// This is read at load and sent to the engine in applyValues as 1 or 0. No property of
            /// this class exposes it.
            /// </summary>
            private bool mBlackman;
            private string mDataDir;
            private string mUserStimulus;
            private short mCloseOnSave;
            private bool mReuseWindows;
            private string mDeviceSetup;
            private float mMinLogFreq;
            private bool mGrid;
            private short mTxInterval;
            private float mTxyStart;
            private float mTxyEnd;
            private short mCxInterval;
            private short mDxInterval;
            private short mErNumLo;
            private short mErNumHi;
            private short mErDenLo;
            private short mErDenHi;
            private short mIACCxInterval;
            private short mSTxLower;
            private short mSTxUpper;
            private float mECexp;
            private float mECtau;
            private float mGxyLo;
            private float mGxyHi;
            private bool mSweepLimit;
            private float mSweepMin;
            private float mSweepLong;
            private short mDefaultWavFormat;
            private float mTaperWidth;
            private float mZdelay;
            private float mIRStartLevel;
            private string mLminSpec;
            private string mLmaxSpec;
            private string mLpeakSpec;
            private string mLnxSpec;
            private bool mSTIAuditoryMasking;
            private bool mSTIHearingThreshold;
            private bool mSTINoNoise;
            private bool mMTIAuditoryMasking;
            private bool mMTIHearingThreshold;
            private bool mMTINoNoise;
            private bool mRI2016;
            private bool mOrder8;
            private bool mExportICalcV2;
            private float mWireTapPinSignal;
            private float mWireTapWavSampleRate;
            private bool mRecordMLS;
            private short mFilterSet;
            /// <summary>
            /// The lower and upper sweep frequencies, read at load and sent to the engine as slots
            /// 16 and 17. No property of this class exposes them.
            /// </summary>
            private float mFstart;
            private float mFend;
            private SpeechType mSpeechSpectrum;
            private SpeechType mSsnrSpectrum;
            private SpeechType mMtiSpectrum;
            private SpeechType mStiSpectrum;
            private SpeechType mSiiSpectrum;
            private WeightingType mStiWeighting;
            /// <summary>
            /// The file name handled by the MlogName property. Its setter leaves the store alone,
            /// so storeValues is the only path that writes it.
            /// </summary>
            private string mMlogName;


            /// <summary>
            /// This is a public field, not a property. Changing an element through the indexer
            /// raises nothing, and the new colour reaches the store only the next time storeValues
            /// runs, which happens when any setter reports a change.
            /// </summary>
            public SettingArray<Color> Color;

            /// <summary>
            /// This is called only from Instance(), inside its lock. The Color array is created
            /// first because readValues fills its six slots during LoadAll.
            /// </summary>
            private Settings()
            {
                // Six slots, one for each ColorType member in declaration order. readValues and
                // storeValues both address indexes 0 to 5 directly.
                Color = new SettingArray<Color>(6, SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782308380), this);
                // The store must exist before LoadAll, because every ReadSetting call goes through
                // it.
                mStorage = new DataStore(PathUtil.GetUserDataPath() + Resources2.StringResource325());

                // LoadAll runs while mInitializing is still true, so nothing it does raises
                // SettingChanged or writes back to the store.
                LoadAll();

                // This is cleared only after LoadAll returns. readValues catches its own
                // exceptions, so a failed read still reaches this line. If applyValues throws, the
                // constructor fails before this point, and Instance() leaves TheApp null.
                mInitializing = false;
            }
            /// <summary>
            /// The shared instance. It is null until the first Instance() call, and it becomes null
            /// again after Dispose(true) has released a store.
            /// </summary>
            private static Settings TheApp = null;
            /// <summary>
            /// A private lock object that guards the check-and-create of TheApp in Instance().
            /// </summary>
            private static object MyLock = new object();

            /// <summary>
            /// There is a single shared instance, created on first use. The constructor runs inside
            /// the lock, so concurrent first calls still build only one instance and load the
            /// settings only once.
            /// </summary>
            public static Settings Instance()
            {
                lock (MyLock)
                {
                    // This is checked on every call. If the constructor threw, TheApp is still
                    // null here, so the next call tries the whole load again instead of returning
                    // a broken object.
                    if (TheApp == null)
                    {
                        TheApp = new Settings();
                    }
                }

                // After Dispose clears TheApp, the next call builds and reloads a fresh instance.
                return TheApp;
            }

            /// <summary>
            /// The values are read from the store first and then pushed to the native engine. The
            /// reverse order would send stale or default values.
            /// </summary>
            internal void LoadAll()
            {
                // readValues reports its own errors through ExceptionHandler and returns normally,
                // so applyValues still runs with whatever was read before the failure.
                readValues();
                // Neither step calls fire_SettingChanged. Calling LoadAll again after construction
                // therefore reloads the fields and resends them to the engine, but raises no event
                // and writes nothing back to the store.
                applyValues();
            }

            /// <summary>
            /// This persists whatever the store currently holds. Changes made through the setters
            /// are already in the store, because fire_SettingChanged calls storeValues.
            /// </summary>
            public void Save()
            {
                // Fields are not written here. If Color elements were changed and no setter has
                // fired since, Save persists the earlier colours that the store still holds.
                mStorage.Save();
            }

            /// <summary>
            /// Each cached field is filled from the store inside one try block, falling back to the
            /// default given next to its key. Keys come from ResourceStrings by numeric id, and a
            /// value round-trips only when storeValues uses the same id. The type of the default
            /// picks the overload: an explicit (float) on a literal selects the float version, and
            /// a bare integer literal selects the int version.
            /// </summary>
            private void readValues()
            {
                try
                {
                    // Missing text settings fall back to string.Empty, not null, because that is
                    // the default passed in and ReadSetting returns the default for a missing key.
                    mRegName = ReadSetting(ResourceStrings.GetString(-782333613), string.Empty);
                    mRegKey = ReadSetting(ResourceStrings.GetString(-782333589), string.Empty);
                    mInstallDate = ReadSetting(ResourceStrings.GetString(-782333822), ResourceStrings.GetString(-782333799));
                    // Without the (float) cast, the literal 0 would select the int overload, and
                    // the value would be read as an int and only then widened to float.
                    mMinSRDist = ReadSetting(ResourceStrings.GetString(-782333783), (float)0);
                    mBlackman = ReadSetting(ResourceStrings.GetString(-782305478), true);
                    // The cast narrows the double literal 0.012 to float before it is passed as
                    // the default.
                    mProbeDist = ReadSetting(ResourceStrings.GetString(-782333757), (float)0.012);
                    mTemperature = ReadSetting(ResourceStrings.GetString(-782333731), (float)20);
                    mPressure = ReadSetting(ResourceStrings.GetString(-782333707), (float)1013);
                    mHumidity = ReadSetting(ResourceStrings.GetString(-782333938), (float)60);
                    mDeviceSetup = ReadSetting(ResourceStrings.GetString(-782333925), string.Empty);
                    // The int overload is used and the result is narrowed to short. A stored value
                    // outside the short range wraps instead of failing.
                    mCloseOnSave = (short)(ReadSetting(ResourceStrings.GetString(-782333901), 2));
                    // The default is computed on each load, so a missing key follows the personal
                    // folder of the user running the program at that moment.
                    mDataDir = ReadSetting(ResourceStrings.GetString(-782333877), PathUtil.GetPersonalPath());
                    mUserStimulus = ReadSetting(ResourceStrings.GetString(-782333853), string.Empty);
                    mReuseWindows = ReadSetting(ResourceStrings.GetString(-782334078), true);
                    mMinLogFreq = ReadSetting(ResourceStrings.GetString(-782334053), (float)25);
                    mGrid = ReadSetting(ResourceStrings.GetString(-782334030), true);

                    // Each colour is kept as an OLE colour integer under the shared key text plus
                    // its index 0 to 5. storeValues writes the same keys using i.ToString(), which
                    // gives identical key text.
                    var n = ReadSetting(ResourceStrings.GetString(-782334013) + 0, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Lime));
                    // FromOle turns the stored integer back into a Color. A missing key falls back
                    // to the default passed in, which is converted to OLE form first.
                    Color[0] = System.Drawing.ColorTranslator.FromOle(n);
                    // The six reads differ only in the index appended to the shared key text and
                    // in the default colour. Slots 1 and 5 both default to Cyan, so GRAPH_FREQ and
                    // FILTER start out with the same colour when nothing is stored. In OLE form
                    // red sits in the low byte and blue in the third byte, so the default for slot
                    // 2, Blue, is passed as 16711680.
                    n = ReadSetting(ResourceStrings.GetString(-782334013) + 1, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Cyan));
                    Color[1] = System.Drawing.ColorTranslator.FromOle(n);
                    n = ReadSetting(ResourceStrings.GetString(-782334013) + 2, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Blue));
                    Color[2] = System.Drawing.ColorTranslator.FromOle(n);
                    n = ReadSetting(ResourceStrings.GetString(-782334013) + 3, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Magenta));
                    Color[3] = System.Drawing.ColorTranslator.FromOle(n);
                    n = ReadSetting(ResourceStrings.GetString(-782334013) + 4, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black));
                    Color[4] = System.Drawing.ColorTranslator.FromOle(n);
                    n = ReadSetting(ResourceStrings.GetString(-782334013) + 5, System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Cyan));
                    Color[5] = System.Drawing.ColorTranslator.FromOle(n);

                    // The int read is narrowed in the same way as CloseOnSave. For example, a
                    // stored 70000 comes back as 4464, which is 70000 − 65536.
                    mTxInterval = (short)ReadSetting(ResourceStrings.GetString(-782333999), 15);
                    // Both defaults are negative, with the start at −5 and the end at −25. The
                    // TxyStart and TxyEnd setters accept any float without comparing the two.
                    mTxyStart = ReadSetting(ResourceStrings.GetString(-782333976), (float)-5);
                    mTxyEnd = ReadSetting(ResourceStrings.GetString(-782334203), (float)-25);
                    mCxInterval = (short)ReadSetting(ResourceStrings.GetString(-782334192), 20);
                    mDxInterval = (short)ReadSetting(ResourceStrings.GetString(-782334165), 80);
                    mErNumLo = (short)ReadSetting(ResourceStrings.GetString(-782334142), 10);
                    mErNumHi = (short)ReadSetting(ResourceStrings.GetString(-782334114), 50);
                    // ErDenLo is the only one of the four Er bounds that defaults to 0. The others
                    // default to 10, 50 and 80.
                    mErDenLo = (short)ReadSetting(ResourceStrings.GetString(-782334102), 0);
                    mErDenHi = (short)ReadSetting(ResourceStrings.GetString(-782334330), 80);
                    mIACCxInterval = (short)ReadSetting(ResourceStrings.GetString(-782334318), 50);
                    mSTxLower = (short)ReadSetting(ResourceStrings.GetString(-782334296), 30);
                    mSTxUpper = (short)ReadSetting(ResourceStrings.GetString(-782334267), 100);
                    mECexp = ReadSetting(ResourceStrings.GetString(-782334242), (float)1);
                    mECtau = ReadSetting(ResourceStrings.GetString(-782334228), (float)0.014);
                    mGxyLo = ReadSetting(ResourceStrings.GetString(-782334214), (float)0);
                    mGxyHi = ReadSetting(ResourceStrings.GetString(-782334456), (float)0.08);
                    mSweepLimit = ReadSetting(ResourceStrings.GetString(-782334426), true);
                    // The sweep limits default to the edges of the filter bands: the lower
                    // frequency of one band and the upper frequency of the other.
                    mFstart = ReadSetting(ResourceStrings.GetString(-782303558), PrideRia.Domain.Filter.FilterSupport.GetLowerFrequency(FilterId.Octave43));
                    mFend = ReadSetting(ResourceStrings.GetString(-782303510), PrideRia.Domain.Filter.FilterSupport.GetUpperFrequency(FilterId.Octave13_16000));
                    mSweepLong = ReadSetting(ResourceStrings.GetString(-782303697), (float)20);
                    mSweepMin = ReadSetting(ResourceStrings.GetString(-782303645), (float)2);
                    // This has only a getter, so it changes only through the store and a later
                    // reload. storeValues still writes the cached value back on every change, and
                    // applyValues sends it as slot 21.
                    mDefaultWavFormat = (short)ReadSetting(ResourceStrings.GetString(-782334415), 3);
                    mTaperWidth = ReadSetting(ResourceStrings.GetString(-782334384), (float)0);
                    mZdelay = ReadSetting(ResourceStrings.GetString(-782306033), (float)0);
                    mIRStartLevel = ReadSetting(ResourceStrings.GetString(-782334349), (float)20);
                    // Lmin and Lmax use the same resource id for their default, so both start with
                    // the same text when their keys are missing. Lpeak and Lnx each have their own
                    // default id.
                    mLminSpec = ReadSetting(ResourceStrings.GetString(-782334584), ResourceStrings.GetString(-782334555));
                    mLmaxSpec = ReadSetting(ResourceStrings.GetString(-782334550), ResourceStrings.GetString(-782334555));
                    mLpeakSpec = ReadSetting(ResourceStrings.GetString(-782334521), ResourceStrings.GetString(-782334511));
                    mLnxSpec = ReadSetting(ResourceStrings.GetString(-782334490), ResourceStrings.GetString(-782334478));
                    // The STI and MTI flags have matching defaults: auditory masking and hearing
                    // threshold start true, and no-noise starts false.
                    mSTIAuditoryMasking = ReadSetting(ResourceStrings.GetString(-782334471), true);
                    mSTIHearingThreshold = ReadSetting(ResourceStrings.GetString(-782334696), true);
                    mSTINoNoise = ReadSetting(ResourceStrings.GetString(-782334664), false);
                    mMTIAuditoryMasking = ReadSetting(ResourceStrings.GetString(-782334637), true);
                    mMTIHearingThreshold = ReadSetting(ResourceStrings.GetString(-782334606), true);
                    mMTINoNoise = ReadSetting(ResourceStrings.GetString(-782334830), false);
                    mRI2016 = ReadSetting(ResourceStrings.GetString(-782334803), true);
                    // The filter set defaults to 0, and it is narrowed from int like the other
                    // short fields.
                    mFilterSet = (short)ReadSetting(ResourceStrings.GetString(-782332954), 0);

                    // Enum settings are read through the generic overload. storeValues writes them
                    // back as their ToString names.
                    mSpeechSpectrum = ReadSetting(ResourceStrings.GetString(-782334792), SpeechType.Male2020);
                    mSsnrSpectrum = ReadSetting(ResourceStrings.GetString(-782334753), SpeechType.Male2020);
                    mMtiSpectrum = ReadSetting(ResourceStrings.GetString(-782334732), SpeechType.Male2020);
                    mStiSpectrum = ReadSetting(ResourceStrings.GetString(-782334964), SpeechType.Male2020);
                    // SII is the only spectrum whose default is not Male2020. It falls back to
                    // ANSINormal instead.
                    mSiiSpectrum = ReadSetting(ResourceStrings.GetString(-782334940), SpeechType.ANSINormal);
                    mStiWeighting = ReadSetting(ResourceStrings.GetString(-782334916), WeightingType.Male);
                    mOrder8 = ReadSetting(ResourceStrings.GetString(-782333154), true);
                    mExportICalcV2 = ReadSetting(ResourceStrings.GetString(-782311027), false);
                    mWireTapPinSignal = ReadSetting(ResourceStrings.GetString(-782306000), (float)0.1);
                    mWireTapWavSampleRate = ReadSetting(ResourceStrings.GetString(-782333684), (float)0.1);
                    mRecordMLS = ReadSetting(ResourceStrings.GetString(-782305333), false);
                    // The default file name is placed inside the user's personal folder.
                    mMlogName = ReadSetting(ResourceStrings.GetString(-782334891), PathUtil.GetPersonalPath() + ResourceStrings.GetString(-782334860));

                    // The speed of sound is derived from the temperature just read. At the default
                    // 20 the result is 20.1 * sqrt(293), which is about 20.1 * 17.12, or roughly
                    // 344.1. It has no setter of its own and is also recomputed by the Temperature setter.
                    mVsound = (float)(20.1 * Math.Sqrt(273 + mTemperature));

                }
                catch (Exception ex)
                {
                    // Any failure stops reading at that point and is passed on wrapped in a
                    // FileLoadException. Fields after the failing read keep their type defaults
                    // (0, false or null), not the defaults listed above.
                    ExceptionHandler.HandleException(new System.IO.FileLoadException(ResourceStrings.GetString(-782335091), ex));
                }
            }

            /// <summary>
            /// The cached fields are written to the store under the same key ids that readValues
            /// uses. This runs from fire_SettingChanged after every real change, so each change
            /// rewrites all the values listed here. There is no short overload of WriteSetting, so
            /// short fields go through the int overload, which C# prefers over float for a short
            /// argument.
            /// </summary>
            private void storeValues()
            {
                // storeValues does not call fire_SettingChanged and does not touch the engine.
                // Only fire_SettingChanged calls it, and it runs there before applyValues.
                WriteSetting(ResourceStrings.GetString(-782333783), mMinSRDist);
                WriteSetting(ResourceStrings.GetString(-782333757), mProbeDist);
                WriteSetting(ResourceStrings.GetString(-782333731), mTemperature);
                WriteSetting(ResourceStrings.GetString(-782333707), mPressure);
                WriteSetting(ResourceStrings.GetString(-782333938), mHumidity);
                WriteSetting(ResourceStrings.GetString(-782333877), mDataDir);
                WriteSetting(ResourceStrings.GetString(-782333853), mUserStimulus);
                WriteSetting(ResourceStrings.GetString(-782333925), mDeviceSetup);
                // The short widens to int, so readValues' int read followed by the (short) cast
                // gives back the same value for anything that was written from a short.
                WriteSetting(ResourceStrings.GetString(-782333901), mCloseOnSave);
                WriteSetting(ResourceStrings.GetString(-782334078), mReuseWindows);
                WriteSetting(ResourceStrings.GetString(-782334053), mMinLogFreq);
                WriteSetting(ResourceStrings.GetString(-782334030), mGrid);

                // The loop covers indexes 0 to 5, which is the full size of the Color array.
                for (short i = 0; i <= 5; i++)
                {
                    // The bound 5 is written here as a literal and does not come from ColorType.
                    // Adding a colour slot means changing the array size in the constructor, this
                    // loop bound and the six explicit reads together.
                    WriteSetting(ResourceStrings.GetString(-782334013) + i.ToString(), System.Drawing.ColorTranslator.ToOle(Color[i]));
                }

                WriteSetting(ResourceStrings.GetString(-782333999), mTxInterval);
                WriteSetting(ResourceStrings.GetString(-782333976), mTxyStart);
                WriteSetting(ResourceStrings.GetString(-782334203), mTxyEnd);
                WriteSetting(ResourceStrings.GetString(-782334192), mCxInterval);
                WriteSetting(ResourceStrings.GetString(-782334165), mDxInterval);
                WriteSetting(ResourceStrings.GetString(-782334142), mErNumLo);
                WriteSetting(ResourceStrings.GetString(-782334114), mErNumHi);
                WriteSetting(ResourceStrings.GetString(-782334102), mErDenLo);
                WriteSetting(ResourceStrings.GetString(-782334330), mErDenHi);
                WriteSetting(ResourceStrings.GetString(-782334318), mIACCxInterval);
                WriteSetting(ResourceStrings.GetString(-782334296), mSTxLower);
                WriteSetting(ResourceStrings.GetString(-782334267), mSTxUpper);
                WriteSetting(ResourceStrings.GetString(-782334242), mECexp);
                WriteSetting(ResourceStrings.GetString(-782334228), mECtau);
                WriteSetting(ResourceStrings.GetString(-782334214), mGxyLo);
                WriteSetting(ResourceStrings.GetString(-782334456), mGxyHi);
                // SweepLong has only a getter, but its cached value is still written back here on
                // every change, so an edited store value survives until the next reload.
                WriteSetting(ResourceStrings.GetString(-782303697), mSweepLong);
                WriteSetting(ResourceStrings.GetString(-782303645), mSweepMin);
                WriteSetting(ResourceStrings.GetString(-782334415), mDefaultWavFormat);
                WriteSetting(ResourceStrings.GetString(-782334384), mTaperWidth);
                WriteSetting(ResourceStrings.GetString(-782306033), mZdelay);
                WriteSetting(ResourceStrings.GetString(-782334349), mIRStartLevel);
                WriteSetting(ResourceStrings.GetString(-782334584), mLminSpec);
                WriteSetting(ResourceStrings.GetString(-782334550), mLmaxSpec);
                WriteSetting(ResourceStrings.GetString(-782334521), mLpeakSpec);
                WriteSetting(ResourceStrings.GetString(-782334490), mLnxSpec);
                WriteSetting(ResourceStrings.GetString(-782334471), mSTIAuditoryMasking);
                WriteSetting(ResourceStrings.GetString(-782334696), mSTIHearingThreshold);
                WriteSetting(ResourceStrings.GetString(-782334664), mSTINoNoise);
                WriteSetting(ResourceStrings.GetString(-782334637), mMTIAuditoryMasking);
                WriteSetting(ResourceStrings.GetString(-782334606), mMTIHearingThreshold);
                WriteSetting(ResourceStrings.GetString(-782334830), mMTINoNoise);
                WriteSetting(ResourceStrings.GetString(-782334803), mRI2016);
                WriteSetting(ResourceStrings.GetString(-782334426), mSweepLimit);
                WriteSetting(ResourceStrings.GetString(-782332954), mFilterSet);
                // Spectra and weighting are saved by enum name, not by number, which matches how
                // the generic ReadSetting is given enum defaults.
                WriteSetting(ResourceStrings.GetString(-782334792), mSpeechSpectrum.ToString());
                WriteSetting(ResourceStrings.GetString(-782334753), mSsnrSpectrum.ToString());
                WriteSetting(ResourceStrings.GetString(-782334732), mMtiSpectrum.ToString());
                WriteSetting(ResourceStrings.GetString(-782334964), mStiSpectrum.ToString());
                WriteSetting(ResourceStrings.GetString(-782334940), mSiiSpectrum.ToString());
                WriteSetting(ResourceStrings.GetString(-782334916), mStiWeighting.ToString());
                WriteSetting(ResourceStrings.GetString(-782333154), mOrder8);
                WriteSetting(ResourceStrings.GetString(-782333684), mWireTapWavSampleRate);
                WriteSetting(ResourceStrings.GetString(-782305333), mRecordMLS);
                // This is the only place where mMlogName reaches the store, because its property
                // setter writes only the field.
                WriteSetting(ResourceStrings.GetString(-782334891), mMlogName);
            }

            /// <summary>
            /// Values go to the native engine by numbered slot through nsc, with booleans sent as 1
            /// or 0, and then strings through nsd to nsg. The numbers are plain literals, so the
            /// number on each call is the only link between a value and its slot: reordering lines
            /// changes nothing, but editing a number sends that value to another slot.
            /// </summary>
            private void applyValues()
            {
                // The stored value is scaled by 1/1000 before the engine gets it. For example, 250
                // is sent as 0.25.
                NativeMethods.nsc(0, mMinSRDist / 1000);
                // Properties that have no field, such as Dither and AllowA to AllowD, are read
                // through their getters, which query the store each time this method runs.
                NativeMethods.nsc((short)1, mBlackman ? 1 : 0);
                NativeMethods.nsc(2, mVsound);
                NativeMethods.nsc((short)3, Dither ? 1 : 0);
                NativeMethods.nsc(4, mTemperature);
                NativeMethods.nsc(5, mPressure);
                NativeMethods.nsc(6, mHumidity);
                NativeMethods.nsc((short)9, AllowA ? 1 : 0);
                NativeMethods.nsc((short)10, AllowB ? 1 : 0);
                NativeMethods.nsc((short)11, AllowC ? 1 : 0);
                NativeMethods.nsc((short)12, AllowD ? 1 : 0);
                // This flag has no cached field. It is read from the store each time values are
                // applied.
                bool noWhiteNoise = ReadSetting(ResourceStrings.GetString(-782335057), false);
                NativeMethods.nsc((short)13, noWhiteNoise ? 1 : 0);
                NativeMethods.nsc((short)14, mGrid ? 1 : 0);
                NativeMethods.nsc((short)15, mSweepLimit ? 1 : 0);
                // The sweep frequencies are sent as they were read at load. No setter in this
                // class changes them.
                NativeMethods.nsc(16, mFstart);
                NativeMethods.nsc(17, mFend);
                NativeMethods.nsc(18, mSweepLong);
                NativeMethods.nsc(19, mSweepMin);
                NativeMethods.nsc((short)20, NoiseCompensation ? 1 : 0);
                // The short value is passed exactly as it was read. It is 3 when nothing is
                // stored.
                NativeMethods.nsc(21, mDefaultWavFormat);
                NativeMethods.nsc(22, mTaperWidth);
                NativeMethods.nsc(23, mZdelay);
                NativeMethods.nsc(24, mIRStartLevel);
                NativeMethods.nsc(25, mFilterSet);
                NativeMethods.nsc((short)26, mOrder8 ? 1 : 0);
                NativeMethods.nsc((short)27, mExportICalcV2 ? 1 : 0);
                NativeMethods.nsc(28, mWireTapPinSignal);
                NativeMethods.nsc(29, mWireTapWavSampleRate);
                NativeMethods.nsc((short)30, mRecordMLS ? 1 : 0);
                // The product name and the two paths are sent on every apply, not only at
                // start-up. The third path is built from the executable's folder rather than the
                // data directory.
                NativeMethods.nsd(System.Windows.Forms.Application.ProductName);
                // Plain string concatenation adds no separator, so any separator between the
                // folder and the suffix must come from mDataDir itself or from the suffix text.
                // The same suffix id is used for both paths.
                NativeMethods.nse(mDataDir + ResourceStrings.GetString(-782348853));
                NativeMethods.nsf(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + ResourceStrings.GetString(-782348853));
                // The stimulus text is sent as it is, so an empty string is sent when nothing is
                // stored.
                NativeMethods.nsg(mUserStimulus);
            }



            /// <summary>
            /// The value is kept unscaled here and in the store. Only the copy sent to the engine
            /// in applyValues is divided by 1000.
            /// </summary>
            public float MinSRDist
            {
                get
                {
                    return mMinSRDist;
                }
                set
                {
                    // Floats are compared exactly. Assigning NaN always counts as a change,
                    // because NaN is never equal to itself, so every such assignment stores,
                    // applies and notifies.
                    if (mMinSRDist != value)
                    {
                        mMinSRDist = value;
                        // This one change is reported twice, once for each group, so listeners
                        // filtering on either group hear of it. Each call also stores and applies
                        // every value again.
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782335034));
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335034));
                    }
                }
            }


            /// <summary>
            /// The string comparison is by value, so assigning an equal string held in a different
            /// object does nothing. Assigning null while a string is held counts as a change.
            /// </summary>
            public string RegName
            {
                get
                {
                    return mRegName;
                }
                set
                {
                    if (mRegName != value)
                    {
                        mRegName = value;
                        fire_SettingChanged(SettingGroupType.SET_NONE, ResourceStrings.GetString(-782335018));
                    }
                }
            }


            public string RegKey
            {
                get
                {
                    return mRegKey;
                }
                set
                {
                    if (mRegKey != value)
                    {
                        mRegKey = value;
                        fire_SettingChanged(SettingGroupType.SET_NONE, ResourceStrings.GetString(-782335016));
                    }
                }
            }


            /// <summary>
            /// There is no setter, so the value stays as it was read at load until LoadAll runs
            /// again.
            /// </summary>
            public string InstallDate
            {
                get
                {
                    return mInstallDate;
                }
            }


            /// <summary>
            /// The value is read-only and always derived from the temperature, so callers change it
            /// only by assigning Temperature.
            /// </summary>
            public float Vsound
            {
                get
                {
                    return mVsound;
                }
            }


            public float ProbeDist
            {
                get
                {
                    return mProbeDist;
                }
                set
                {
                    if (mProbeDist != value)
                    {
                        mProbeDist = value;
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782338037));
                    }
                }
            }


            /// <summary>
            /// The temperature and the speed of sound always change together here, and both are
            /// sent to the engine, as slots 4 and 2, when the event fires.
            /// </summary>
            public float Temperature
            {
                get
                {
                    return mTemperature;
                }
                set
                {
                    if (mTemperature != value)
                    {
                        mTemperature = value;
                        // This is recomputed before the event so that applyValues and listeners
                        // see the new speed. For example, 30 gives 20.1 * sqrt(303), about 20.1 *
                        // 17.41, or roughly 349.9. A value below −273 makes the square root NaN,
                        // and NaN is then what Vsound holds and what the engine receives.
                        mVsound = (float)(20.1 * Math.Sqrt(273 + mTemperature));
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782338105));
                    }
                }
            }


            /// <summary>
            /// Sent to the engine as slot 6 on each change. Pressure goes as slot 5.
            /// </summary>
            public float Humidity
            {
                get
                {
                    return mHumidity;
                }
                set
                {
                    if (mHumidity != value)
                    {
                        mHumidity = value;
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782338091));
                    }
                }
            }


            public float Pressure
            {
                get
                {
                    return mPressure;
                }
                set
                {
                    if (mPressure != value)
                    {
                        mPressure = value;
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782338076));
                    }
                }
            }


            /// <summary>
            /// Dither has no backing field. Both get and set go straight to the store, so its value
            /// is whatever the store holds at that moment.
            /// </summary>
            public bool Dither
            {
                get
                {
                    // The default of false is used whenever the key is missing, including right
                    // after RemoveSetting has deleted it.
                    return ReadSetting(ResourceStrings.GetString(-782334995), false);
                }
                set
                {
                    // The comparison goes through the getter, so it reads the stored value. The
                    // new value is written before fire_SettingChanged so that applyValues picks it
                    // up.
                    if (Dither != value)
                    {
                        WriteSetting(ResourceStrings.GetString(-782334995), value);
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782334983));
                    }
                }
            }


            /// <summary>
            /// Because fire_SettingChanged runs applyValues, a new data folder is passed to the
            /// engine through nse right away, before any listener hears of the change.
            /// </summary>
            public string DataDir
            {
                get
                {
                    return mDataDir;
                }
                set
                {
                    if (mDataDir != value)
                    {
                        mDataDir = value;
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335222));
                    }
                }
            }


            /// <summary>
            /// The new text reaches the engine through nsg during the same fire_SettingChanged
            /// call, before listeners are notified.
            /// </summary>
            public string UserStimulus
            {
                get
                {
                    return mUserStimulus;
                }
                set
                {
                    if (mUserStimulus != value)
                    {
                        mUserStimulus = value;
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335204));
                    }
                }
            }


            /// <summary>
            /// Defaults to 2 when nothing is stored. The setter accepts any short.
            /// </summary>
            public short CloseOnSave
            {
                get
                {
                    return mCloseOnSave;
                }
                set
                {
                    if (mCloseOnSave != value)
                    {
                        mCloseOnSave = value;
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335189));
                    }
                }
            }


            public bool ReuseWindows
            {
                get
                {
                    return mReuseWindows;
                }
                set
                {
                    if (mReuseWindows != value)
                    {
                        mReuseWindows = value;
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335175));
                    }
                }
            }


            /// <summary>
            /// This is cached and stored, but applyValues does not send it, so the engine does not
            /// get it through this class.
            /// </summary>
            public string DeviceSetup
            {
                get
                {
                    return mDeviceSetup;
                }
                set
                {
                    if (mDeviceSetup != value)
                    {
                        mDeviceSetup = value;
                        // This is reported to both the measurement and the interface group. Store
                        // and apply run once per call.
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782335148));
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335148));
                    }
                }
            }


            public float MinLogFreq
            {
                get
                {
                    return mMinLogFreq;
                }
                set
                {
                    if (mMinLogFreq != value)
                    {
                        mMinLogFreq = value;
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335134));
                    }
                }
            }


            /// <summary>
            /// AllowA to AllowD, Dither and NoiseCompensation all work the same way. They are read
            /// and written directly in the store, and applyValues sends them to the engine from
            /// there.
            /// </summary>
            public bool AllowA
            {
                get
                {
                    // AllowC is the only one of the four whose default is false. AllowA, AllowB
                    // and AllowD default to true.
                    return ReadSetting(ResourceStrings.GetString(-782335117), true);
                }
                set
                {
                    if (AllowA != value)
                    {
                        WriteSetting(ResourceStrings.GetString(-782335117), value);
                        // The value is written before the event, so applyValues sends the new flag
                        // as slot 9. AllowB to AllowD use slots 10 to 12.
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335345));
                    }
                }
            }


            public bool AllowB
            {
                get
                {
                    return ReadSetting(ResourceStrings.GetString(-782335344), true);
                }
                set
                {
                    if (AllowB != value)
                    {
                        WriteSetting(ResourceStrings.GetString(-782335344), value);
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335316));
                    }
                }
            }


            public bool AllowC
            {
                get
                {
                    return ReadSetting(ResourceStrings.GetString(-782335311), false);
                }
                set
                {
                    if (AllowC != value)
                    {
                        WriteSetting(ResourceStrings.GetString(-782335311), value);
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335283));
                    }
                }
            }


            public bool AllowD
            {
                get
                {
                    return ReadSetting(ResourceStrings.GetString(-782335266), true);
                }
                set
                {
                    if (AllowD != value)
                    {
                        WriteSetting(ResourceStrings.GetString(-782335266), value);
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335254));
                    }
                }
            }


            /// <summary>
            /// Sent to the engine as slot 14 each time values are applied, and raised under
            /// SET_INTERFACE.
            /// </summary>
            public bool Grid
            {
                get
                {
                    return mGrid;
                }
                set
                {
                    if (mGrid != value)
                    {
                        mGrid = value;
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335233));
                    }
                }
            }


            /// <summary>
            /// TxInterval and the Cx, Dx, Er, IACCx and STx properties are plain short values with
            /// no range or order checks. For example, ErNumLo may be set above ErNumHi and is
            /// stored as given.
            /// </summary>
            public short TxInterval
            {
                get
                {
                    return mTxInterval;
                }
                set
                {
                    if (mTxInterval != value)
                    {
                        mTxInterval = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335486));
                    }
                }
            }


            public float TxyStart
            {
                get
                {
                    return mTxyStart;
                }
                set
                {
                    if (mTxyStart != value)
                    {
                        mTxyStart = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335469));
                    }
                }
            }


            public float TxyEnd
            {
                get
                {
                    return mTxyEnd;
                }
                set
                {
                    if (mTxyEnd != value)
                    {
                        mTxyEnd = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335454));
                    }
                }
            }


            public short CxInterval
            {
                get
                {
                    return mCxInterval;
                }
                set
                {
                    if (mCxInterval != value)
                    {
                        mCxInterval = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335433));
                    }
                }
            }


            public short DxInterval
            {
                get
                {
                    return mDxInterval;
                }
                set
                {
                    if (mDxInterval != value)
                    {
                        mDxInterval = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335420));
                    }
                }
            }


            public short ErNumLo
            {
                get
                {
                    return mErNumLo;
                }
                set
                {
                    if (mErNumLo != value)
                    {
                        mErNumLo = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335403));
                    }
                }
            }


            public short ErNumHi
            {
                get
                {
                    return mErNumHi;
                }
                set
                {
                    if (mErNumHi != value)
                    {
                        mErNumHi = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335385));
                    }
                }
            }


            public short ErDenLo
            {
                get
                {
                    return mErDenLo;
                }
                set
                {
                    if (mErDenLo != value)
                    {
                        mErDenLo = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335383));
                    }
                }
            }


            public short ErDenHi
            {
                get
                {
                    return mErDenHi;
                }
                set
                {
                    if (mErDenHi != value)
                    {
                        mErDenHi = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335365));
                    }
                }
            }


            public short IACCxInterval
            {
                get
                {
                    return mIACCxInterval;
                }
                set
                {
                    if (mIACCxInterval != value)
                    {
                        mIACCxInterval = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335603));
                    }
                }
            }


            public short STxLower
            {
                get
                {
                    return mSTxLower;
                }
                set
                {
                    if (mSTxLower != value)
                    {
                        mSTxLower = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335591));
                    }
                }
            }


            public short STxUpper
            {
                get
                {
                    return mSTxUpper;
                }
                set
                {
                    if (mSTxUpper != value)
                    {
                        mSTxUpper = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335576));
                    }
                }
            }


            /// <summary>
            /// ECexp and ECtau are floats with exact-equality change checks, like the other float
            /// setters. They are stored but not sent to the engine.
            /// </summary>
            public float ECexp
            {
                get
                {
                    return mECexp;
                }
                set
                {
                    if (mECexp != value)
                    {
                        mECexp = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335557));
                    }
                }
            }


            public float ECtau
            {
                get
                {
                    return mECtau;
                }
                set
                {
                    if (mECtau != value)
                    {
                        mECtau = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335537));
                    }
                }
            }


            public float GxyLo
            {
                get
                {
                    return mGxyLo;
                }
                set
                {
                    if (mGxyLo != value)
                    {
                        mGxyLo = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335533));
                    }
                }
            }


            public float GxyHi
            {
                get
                {
                    return mGxyHi;
                }
                set
                {
                    if (mGxyHi != value)
                    {
                        mGxyHi = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335513));
                    }
                }
            }


            public bool SweepLimit
            {
                get
                {
                    return mSweepLimit;
                }
                set
                {
                    // Like the other setters, it raises nothing when the value is unchanged, so
                    // assigning the same value does not trigger store, apply or listeners.
                    if (value != mSweepLimit)
                    {
                        mSweepLimit = value;
                        fire_SettingChanged(SettingGroupType.SET_MEASUREMENT, ResourceStrings.GetString(-782335509));
                    }
                }
            }


            /// <summary>
            /// This has only a getter. Its value comes from the store at load and is sent to the
            /// engine as slot 18.
            /// </summary>
            public float SweepLong
            {
                get
                {
                    return mSweepLong;
                }
            }


            public bool NoiseCompensation
            {
                get
                {
                    // The default of true is used whenever the key is missing. The value is sent
                    // to the engine as slot 20.
                    return ReadSetting(ResourceStrings.GetString(-782335496), true);
                }
                set
                {
                    if (NoiseCompensation != value)
                    {
                        WriteSetting(ResourceStrings.GetString(-782335496), value);
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335717));
                    }
                }
            }


            /// <summary>
            /// There is no setter. The value comes from the store at load, defaulting to 3.
            /// </summary>
            public short DefaultWavFormat
            {
                get
                {
                    return mDefaultWavFormat;
                }
            }


            /// <summary>
            /// Sent to the engine as slot 22 after every change, since each setter triggers
            /// applyValues.
            /// </summary>
            public float TaperWidth
            {
                get
                {
                    return mTaperWidth;
                }
                set
                {
                    if (mTaperWidth != value)
                    {
                        mTaperWidth = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335693));
                    }
                }
            }


            public float IRStartLevel
            {
                get
                {
                    return mIRStartLevel;
                }
                set
                {
                    if (mIRStartLevel != value)
                    {
                        mIRStartLevel = value;
                        // This is reported to both the parameter and the interface group, under
                        // the same key.
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335680));
                        fire_SettingChanged(SettingGroupType.SET_INTERFACE, ResourceStrings.GetString(-782335680));
                    }
                }
            }


            /// <summary>
            /// The string specs use by-value comparison, like the other string setters. They are
            /// stored but not sent to the engine.
            /// </summary>
            public string LminSpec
            {
                get
                {
                    return mLminSpec;
                }
                set
                {
                    if (mLminSpec != value)
                    {
                        mLminSpec = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335649));
                    }
                }
            }


            public string LmaxSpec
            {
                get
                {
                    return mLmaxSpec;
                }
                set
                {
                    if (mLmaxSpec != value)
                    {
                        mLmaxSpec = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335634));
                    }
                }
            }


            public string LpeakSpec
            {
                get
                {
                    return mLpeakSpec;
                }
                set
                {
                    if (mLpeakSpec != value)
                    {
                        mLpeakSpec = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335631));
                    }
                }
            }


            public string LnxSpec
            {
                get
                {
                    return mLnxSpec;
                }
                set
                {
                    if (mLnxSpec != value)
                    {
                        mLnxSpec = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335871));

                    }
                }
            }


            /// <summary>
            /// The STI flags are stored and reported under SET_PARAMETER. applyValues does not send
            /// them to the engine.
            /// </summary>
            public bool STIAuditoryMasking
            {
                get
                {
                    return mSTIAuditoryMasking;
                }
                set
                {
                    if (mSTIAuditoryMasking != value)
                    {
                        mSTIAuditoryMasking = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335853));
                    }
                }
            }


            public bool STIHearingThreshold
            {
                get
                {
                    return mSTIHearingThreshold;
                }
                set
                {
                    if (mSTIHearingThreshold != value)
                    {
                        mSTIHearingThreshold = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335827));
                    }
                }
            }


            public bool STINoNoise
            {
                get
                {
                    return mSTINoNoise;
                }
                set
                {
                    if (mSTINoNoise != value)
                    {
                        mSTINoNoise = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335804));
                    }
                }
            }


            public bool MTIAuditoryMasking
            {
                get
                {
                    return mMTIAuditoryMasking;
                }
                set
                {
                    if (mMTIAuditoryMasking != value)
                    {
                        mMTIAuditoryMasking = value;
                        // The MTI setters raise the same keys as the matching STI setters.
                        // Listeners cannot tell the two apart by key alone.
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335853));
                    }
                }
            }


            public bool MTIHearingThreshold
            {
                get
                {
                    return mMTIHearingThreshold;
                }
                set
                {
                    if (mMTIHearingThreshold != value)
                    {
                        mMTIHearingThreshold = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335827));
                    }
                }
            }


            public bool MTINoNoise
            {
                get
                {
                    return mMTINoNoise;
                }
                set
                {
                    if (mMTINoNoise != value)
                    {
                        mMTINoNoise = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335804));
                    }
                }
            }


            /// <summary>
            /// This is stored and reported, but applyValues does not send it to the engine.
            /// </summary>
            public bool RI2016
            {
                get
                {
                    return mRI2016;
                }
                set
                {
                    if (mRI2016 != value)
                    {
                        mRI2016 = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335786));
                    }
                }
            }

            /// <summary>
            /// Sent to the engine as slot 26, as 1 or 0.
            /// </summary>
            public bool Order8
            {
                get
                {
                    return mOrder8;
                }
                set
                {
                    if (mOrder8 != value)
                    {
                        mOrder8 = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335781));
                    }
                }
            }

            /// <summary>
            /// The enum comparison is by underlying value. Each of the five spectrum properties has
            /// its own store key and event key.
            /// </summary>
            public SpeechType SpeechSpectrum
            {
                get
                {
                    return mSpeechSpectrum;
                }
                set
                {
                    if (mSpeechSpectrum != value)
                    {
                        mSpeechSpectrum = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335764));
                    }
                }
            }

            public SpeechType SsnrSpectrum
            {
                get
                {
                    return mSsnrSpectrum;
                }
                set
                {
                    if (mSsnrSpectrum != value)
                    {
                        mSsnrSpectrum = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335751));
                    }
                }
            }

            public SpeechType MtiSpectrum
            {
                get
                {
                    return mMtiSpectrum;
                }
                set
                {
                    if (mMtiSpectrum != value)
                    {
                        mMtiSpectrum = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335980));
                    }
                }
            }
            public SpeechType StiSpectrum
            {
                get
                {
                    return mStiSpectrum;
                }
                set
                {
                    if (mStiSpectrum != value)
                    {
                        mStiSpectrum = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335966));
                    }
                }
            }
            public SpeechType SiiSpectrum
            {
                get
                {
                    return mSiiSpectrum;
                }
                set
                {
                    if (mSiiSpectrum != value)
                    {
                        mSiiSpectrum = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335952));
                    }
                }
            }

            /// <summary>
            /// Stored by enum name like the spectra, and reported under SET_PARAMETER.
            /// </summary>
            public WeightingType StiWeighting
            {
                get
                {
                    return mStiWeighting;
                }
                set
                {
                    if (mStiWeighting != value)
                    {
                        mStiWeighting = value;
                        fire_SettingChanged(SettingGroupType.SET_PARAMETER, ResourceStrings.GetString(-782335922));
                    }
                }
            }

            public string MlogName
            {
                get { return mMlogName; }
                // This setter raises no event and does not store. The new value reaches the store
                // only when some other setting changes, or when storeValues runs by another path.
                set { mMlogName = value; }
            }

            /// <summary>
            /// All of these overloads hand the call straight to the store. A missing key returns
            /// the given default.
            /// </summary>
            public string ReadSetting(string Key, string DefaultValue)
            {
                return mStorage.GetValue(Key, DefaultValue);
            }

            /// <summary>
            /// readValues does not use this overload. It reads shorts through the int overload and
            /// narrows them.
            /// </summary>
            public short ReadSetting(string Key, short DefaultValue)
            {
                return mStorage.GetValue(Key, DefaultValue);
            }

            public int ReadSetting(string Key, int DefaultValue)
            {
                return mStorage.GetValue(Key, DefaultValue);
            }

            public float ReadSetting(string Key, float DefaultValue)
            {
                return mStorage.GetValue(Key, DefaultValue);
            }

            public bool ReadSetting(string Key, bool DefaultValue)
            {
                return mStorage.GetValue(Key, DefaultValue);
            }

            public DateTime ReadSetting(string Key, DateTime DefaultValue)
            {
                return mStorage.GetValue(Key, DefaultValue);
            }

            /// <summary>
            /// This is for struct types such as the speech enums. The default value fixes both the
            /// return type and the fallback.
            /// </summary>
            public T ReadSetting<T>(string key, T defaultValue) where T : struct, IConvertible
            {
                return mStorage.GetValue(key, defaultValue);
            }

            /// <summary>
            /// The WriteSetting overloads write only to the store: no cached field is updated and
            /// no event is raised. If the key also backs a cached field, the next storeValues
            /// overwrites it with the field's value. For example, writing a new temperature here is
            /// undone as soon as Grid changes.
            /// </summary>
            public void WriteSetting(string Key, string NewValue)
            {
                mStorage.SetValue(Key, NewValue);
            }

            public void WriteSetting(string Key, int NewValue)
            {
                mStorage.SetValue(Key, NewValue);
            }

            public void WriteSetting(string Key, float NewValue)
            {
                mStorage.SetValue(Key, NewValue);
            }

            public void WriteSetting(string Key, bool NewValue)
            {
                mStorage.SetValue(Key, NewValue);
            }

            /// <summary>
            /// This removes the key from the store only. A cached field keeps its value until the
            /// next load.
            /// </summary>
            public void RemoveSetting(string Key)
            {
                // If the key backs a cached field, the next storeValues writes it back, so a
                // removal lasts only until some setter reports a change.
                mStorage.DeleteValue(Key);
            }

            /// <summary>
            /// The result comes straight from the store, and this class keeps no list of its own.
            /// </summary>
            public List<string> GetSettingsList(string Key)
            {
                return mStorage.GetList(Key);
            }

            /// <summary>
            /// This calls a static DataStore method and does not touch mStorage, so it still works
            /// after Dispose.
            /// </summary>
            public bool IsValidName(string Name)
            {
                return DataStore.IsValidName(Name);
            }

            /// <summary>
            /// Nothing is raised while the constructor is still loading. After that, every change
            /// first writes all cached values back to the store, then pushes them to the native
            /// engine, and only then notifies listeners. This order means a handler that reads the
            /// store or runs a calculation already sees the new value.
            /// </summary>
            private void fire_SettingChanged(SettingGroupType settingGroup, string key)
            {
                // This flag is true only while the constructor's LoadAll runs. It stops property
                // setters or loads from writing back and raising events for half-read state.
                if (!mInitializing)
                {
                    // Every cached field is rewritten, not just the one that changed, so the store
                    // always matches the in-memory state at the moment the event fires.
                    storeValues();
                    // This runs after storeValues because applyValues reads Dither, AllowA to
                    // AllowD and NoiseCompensation straight from the store, not from fields.
                    applyValues();

                    // A new args object is created for each raise. storeValues and applyValues
                    // have already run, so if a handler throws, the store and the engine are
                    // already updated, and in setters that report twice, the second report does
                    // not happen.
                    var e = new SettingChangedEventArgs(settingGroup, key);
                    // The empty starting delegate allows invoking without a null check. Handlers
                    // run synchronously on the setter's thread, in the order they subscribed.
                    SettingChanged(this, e);
                }
            }
            #region "IDisposable Support"
            /// <summary>
            /// Disposing releases the store and clears the shared instance, so Instance() will
            /// construct a new one. The flag is set even when disposing is false, so a later
            /// Dispose(true) skips the cleanup.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!this.mDisposed)
                {
                    if (disposing)
                    {
                        // With disposing false, only the flag below is set, and the store stays
                        // open.
                        if (mStorage != null)
                        {
                            // The store's own Dispose runs before the field and TheApp are
                            // cleared. If it throws, TheApp still refers to this object.
                            mStorage.Dispose();
                            mStorage = null;
                            // This is cleared only when a store was present, so a second Dispose
                            // does not clear an instance created since.
                            TheApp = null;
                        }
                    }
                }

                this.mDisposed = true;
            }


            public void Dispose()
            {
                Dispose(true);
                // There is no finalizer here, but suppression keeps derived types consistent with
                // the standard dispose pattern.
                GC.SuppressFinalize(this);
            }
            #endregion
            /// <summary>
            /// This carries the group and the key text of a changed setting. Some settings raise it
            /// twice with different groups.
            /// </summary>
            public class SettingChangedEventArgs : EventArgs
            {
                private SettingGroupType mSettingGroup;
                private string mKey;

                public SettingChangedEventArgs(SettingGroupType settingGroup, string key)
                {
                    // The properties are assigned rather than the fields, so these values pass
                    // through the same setters that handlers can use.
                    SettingGroup = settingGroup;
                    Key = key;
                }

                /// <summary>
                /// Both properties have public setters, and one args object is shared by every
                /// handler in a single raise. A change made by one handler is therefore seen by the
                /// handlers after it.
                /// </summary>
                public SettingGroupType SettingGroup
                {
                    get
                    {
                        return mSettingGroup;
                    }
                    set
                    {
                        mSettingGroup = value;
                    }
                }

                public string Key
                {
                    get
                    {
                        return mKey;
                    }
                    set
                    {
                        mKey = value;
                    }
                }
            }
        }
    }

}
