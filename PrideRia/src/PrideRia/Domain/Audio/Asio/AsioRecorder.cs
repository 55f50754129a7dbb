/*
 * Wraps the library's ASIO input device for the given id. It forwards recording completion to the
 * base handler and asks the device for its default sample format at construction. Test,
 * GetRecording, GetDelay and channel names are passed through to the device.
 */
using System;
using IxvoRix;
using PrideRia.Services;
using FormatType = IxvoRix.AudioFile.FormatType;

namespace PrideRia.Domain.Audio.Asio
{
    public class AsioRecorder : Recorder
    {
        public AsioRecorder(string Id)
        {
            _recorder = new IxvoRix.AsioRecorder(Id);

            _recorder.RecordingCompleteEvent += this._completeHandler;

            IxvoRix.AsioRecorder core = _recorder as IxvoRix.AsioRecorder;
            SampleFormat = core.GetDefaultFormat(SampleFormat);
        }

        /// <summary>
        /// The empty default delegate lets Invoke run without a null check when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler<PositionEventArgs> GetPositionEvent = delegate { };
        private void PositionHandler(ulong pos)
        {
            GetPositionEvent.Invoke(this, new PositionEventArgs(pos));
        }

        #region Interface Implementation

        public override void Activate()
        {
        }

        public override void DeActivate()
        {
        }

        #endregion

        public override bool Test(short channels, int rate, FormatType format)
        {
            return _recorder.Test(channels, rate, format);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override Error GetRecording(ref Sequence recording)
        {
            return (Error)(_recorder.GetRecording(ref recording));
        }

        public override int GetDelay(Player player, int calDelay)
        {
            // The device's delay for a block of 1 << player.Length, minus the calibration delay; a
            // measured 500 with calDelay 120 gives 380.
            int offset = _recorder.GetDelay(player.player, (1 << player.Length)) - calDelay;
            return offset;
        }

        public override string ChannelName(short channel)
        {
            // Channels at or beyond MaxChannels, or unnamed by the device, get a 1-based fallback,
            // so channel 0 becomes "Channel 1".
            string name = (channel < MaxChannels) ? _recorder.ChannelName(channel) : null;
            if (name == null)
            {
                name = string.Format(String.Format("Channel {0}", (channel + 1)));
            }
            return name;
        }
    }
}
