using System;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.App.MixPaste;
using PrideRia.Services;

namespace PrideRia.App.MixPaste
{
    /// <summary>
    /// Pastes or mixes one channel pair of a clip file into an in-memory target AudioFile, starting
    /// at StartSample. Options are persisted through the settings store.
    /// </summary>
    public class MixPaster
    {
        private AudioFile _audioFile;   //  Current audio file used as target
        private int _startSample;       //  Target sample at which clip is inserted
        private string _clipFile;       //  Path of the audio file to be inserted
        private bool _replace;          //  True to replace, otherwise mix
        private bool _ch1;              //  True to include channel 1 of clip
        private bool _ch2;              //  True to include channel 2 of clip (if stereo)
        private float _ch1Gain;         //  Gain for channel 1
        private float _ch2Gain;         //  Gain for channel 2

        public MixPaster(AudioFile af)
        {
            _audioFile = af;
            // Restore runs last so the saved options override the field defaults. ClipFile and
            // StartSample are not persisted and come only from the caller.
            Restore();
        }
        public MixPaster(AudioFile af, string clipFile, int startSample)
        {
            _audioFile = af;
            ClipFile = clipFile;
            StartSample = startSample;
            Restore();
        }
        public int StartSample { get { return _startSample; } set { _startSample = value; } }
        public string ClipFile { get { return _clipFile; } set { _clipFile = value; } }
        public bool Replace { get { return _replace; } set { _replace = value; } }
        public bool Ch1Enabled { get { return _ch1; } set { _ch1 = value; } }
        public bool Ch2Enabled { get { return _ch2; } set { _ch2 = value; } }
        public float Ch1Gain { get { return _ch1Gain; } set { _ch1Gain = value; } }
        public float Ch2Gain { get { return _ch2Gain; } set { _ch2Gain = value; } }

        //===================================================================================================
        /// <summary>
        /// Opens the paste settings dialog.
        /// </summary>
        internal System.Windows.Forms.DialogResult ShowOptions()
        {
            GainSettingsForm dlg = new GainSettingsForm(this);
            System.Windows.Forms.DialogResult ret = dlg.ShowDialog();
            if (ret == System.Windows.Forms.DialogResult.OK) {
                // Options are persisted only when the dialog is confirmed, so a cancelled dialog
                // leaves the stored settings untouched.
                Store();
            }
            return ret;
        }

        //===================================================================================================
        /// <summary>
        /// Executes the paste operation.
        /// </summary>
        //===================================================================================================
        public unsafe void Execute()
        {
            AudioFile clipFile = new AudioFile();
            clipFile.Load(ClipFile);
            int length = clipFile.SampleCount;
            // Length is trimmed so the write stays inside the target. Nothing checks StartSample
            // itself, so it must lie within 0..SampleCount of the target.
            if (length > _audioFile.SampleCount - StartSample) { //  Clip too long for target?
                length = _audioFile.SampleCount - StartSample; //  Then cut it off
            }
            if (Ch1Enabled) {
                // Pointers are taken per channel index; channel 0 always exists in both files.
                double* target = _audioFile.get_DataPtr((short) 0);
                double* clip = clipFile.get_DataPtr((short) 0);
                ProcessChannel(target, clip, length, Ch1Gain);

            }
            // Channel 2 is written only when the target is stereo. A mono clip feeds its only
            // channel into both target channels.
            if (Ch2Enabled && _audioFile.Channels > 1)
            {
                double* target = _audioFile.get_DataPtr((short) 1);
                // Example: a mono clip with Ch1 and Ch2 enabled on a stereo target lands
                // identically on both target channels, each with its own gain.
                double* clip = (clipFile.Channels > 1 ? clipFile.get_DataPtr((short) 1) : clipFile.get_DataPtr((short) 0));
                ProcessChannel(target, clip, length, Ch2Gain);
            }
        }

        /// <summary>
        /// Processes one channel of the paste.
        /// </summary>
        /// <param name="target">Target data pointer</param>
        /// <param name="clip">Clip data pointer</param>
        /// <param name="count">Number of samples to copy</param>
        /// <param name="gainDb">Gain in dB (negative to attenuate)</param>
        private unsafe void ProcessChannel(double* target, double* clip, int count, float gainDb)
        {
            // In replace mode the gain is not applied; clip samples are copied unchanged.
            if (Replace) {
                DoReplace(target, clip, StartSample, count);
            } else {
                DoMix(target, clip, StartSample, count, gainDb);
            }
        }

        /// <summary>
        /// Copies clip samples into target starting at targetStart, overwriting existing data.
        /// </summary>
        /// <param name="target">Target data pointer</param>
        /// <param name="clip">Clip data pointer</param>
        /// <param name="targetStart">Target sample offset (0-based)</param>
        /// <param name="count">Number of samples</param>
        private unsafe void DoReplace(double* target, double* clip, int targetStart, int count)
        {
            // The caller guarantees count does not exceed the samples left after targetStart in
            // the target or the samples in the clip.
            for (int i = 0; i < count; i++) {
                target[targetStart + i] = clip[i];
            }
        }

        /// <summary>
        /// Mixes clip samples into target starting at targetStart, with optional gain.
        /// </summary>
        /// <param name="target">Target data pointer</param>
        /// <param name="clip">Clip data pointer</param>
        /// <param name="targetStart">Target sample offset (0-based)</param>
        /// <param name="count">Number of samples</param>
        /// <param name="gainDb">Gain in dB (negative to attenuate)</param>
        private unsafe void DoMix(double* target, double* clip, int targetStart, int count, float gainDb)
        {
            // The gain uses a factor of 10 per 20 dB. Examples: 0 dB gives 1.0, -20 dB gives 0.1,
            // and +6 dB gives about 2.0.
            double linearGain = Math.Pow(10f, gainDb / 20f);
            for (int i = 0; i < count; i++) {
                // Plain addition with no clipping or normalisation, so the mixed values can exceed
                // the target's previous peak.
                target[targetStart + i] = target[targetStart + i] + linearGain * clip[i];
            }
        }

        /// <summary>
        /// Restores user interface values.
        /// </summary>
        private void Restore()
        {
            try {
                // Defaults on first use are mix mode, both channels on and 0 dB gain.
                Replace = Settings.Settings.Instance().ReadSetting("MixReplace", false);
                Ch1Enabled = Settings.Settings.Instance().ReadSetting("MixCh1Enabled", true);
                Ch2Enabled = Settings.Settings.Instance().ReadSetting("MixCh2Enabled", true);
                Ch1Gain = Settings.Settings.Instance().ReadSetting("MixCh1Gain", 0f);
                Ch2Gain = Settings.Settings.Instance().ReadSetting("MixCh2Gain", 0f);
            } catch (Exception e) { ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Stores user interface values.
        /// </summary>
        private void Store()
        {
            Settings.Settings.Instance().WriteSetting("MixReplace", Replace);
            Settings.Settings.Instance().WriteSetting("MixCh1Enabled", Ch1Enabled);
            Settings.Settings.Instance().WriteSetting("MixCh2Enabled", Ch2Enabled);
            Settings.Settings.Instance().WriteSetting("MixCh1Gain", Ch1Gain);
            Settings.Settings.Instance().WriteSetting("MixCh2Gain", Ch2Gain);
        }
    }
}
