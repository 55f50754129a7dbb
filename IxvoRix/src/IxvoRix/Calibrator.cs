/*
 * Keeps a player, a recorder and an SSType value from construction, plus a calibration signal
 * sequence that it owns. StopCalSignal ends looped playback and disposes that signal; Dispose
 * releases everything through Cleanup.
 */
namespace IxvoRix
{
    using global::System;

    public partial class Calibrator : IDisposable
    {
        private IPlayer _player;
        private IRecorder _recorder;
        private SSType _ssType;

        /// <summary>
        /// Disposed and set to null both in StopCalSignal and in Cleanup, so the null check keeps
        /// the sequence from being disposed twice.
        /// </summary>
        private Sequence _calSignal;

        private double _refPower;

        /// <summary>
        /// Number of FFT frames averaged per calibration measurement.
        /// </summary>
        private static short CAL_FFT_AVG = 3;

        public Calibrator(IPlayer player, IRecorder recorder, SSType ssType)
        {
            this._player = player;
            this._recorder = recorder;
            this._ssType = ssType;
        }

        /// <summary>
        /// The player and recorder are only dropped, not disposed, since they came in through the
        /// constructor; only the signal is disposed.
        /// </summary>
        private void Cleanup()
        {
            this._player = null;
            this._recorder = null;
            if (this._calSignal != null) ((IDisposable)this._calSignal).Dispose();
            this._calSignal = null;
        }

        /// <summary>
        /// The player must still be set: calling this after Dispose throws, since Cleanup clears
        /// it.
        /// </summary>
        public void StopCalSignal()
        {
            this._player.LoopPlayStop();
            if (this._calSignal != null) ((IDisposable)this._calSignal).Dispose();
            this._calSignal = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false, nothing is released.
            if (disposing)
            {
                Cleanup();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
