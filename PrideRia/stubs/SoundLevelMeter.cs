// Stand-in for the networked sound level meter that the BkSlm backend drives (a device that is not
// rebuilt here). No meter answers on this machine: WaitReady reports that the meter is not ready,
// so BkCollector never adds it, and the device commands below are never reached.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using PrideRia.Services;

namespace PrideRia.Domain.Audio.BkSlm
{
    public class SoundLevelMeter
    {
        public enum SlmState
        {
            Initial,
            Activated,
            Deactivated,
            Running,
            Paused,
            Stopping,
            RampingDown,
            ResultMeasured,
            ResultLoaded,
            Error,
        }

        public enum SlmBrightness
        {
            Off,
            Low,
            Normal,
            High,
        }

        /// <summary>
        /// The empty delegates let these events be raised without a null check.
        /// </summary>
        public event EventHandler<StateEventArgs<SlmState>> StateChange = delegate { };
        public event EventHandler<ConnectionEventArgs> ConnectionEvent = delegate { };
        public event EventHandler<ChargeEventArgs> ChargeChange = delegate { };
        public event EventHandler<ProgressEventArgs> ProgressEvent = delegate { };

        public SoundLevelMeter(string address)
        {
            // A null address stays null; any other string goes through IPAddress.Parse, which
            // throws FormatException on text that is not an IP address.
            Address = address == null ? null : IPAddress.Parse(address);
        }

        public IPAddress Address { get; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string NickName { get; set; }
        public int Channel { get; set; }
        public bool Connected { get; private set; }
        /// <summary>
        /// -1 is the initial value, and no member here changes it.
        /// </summary>
        public int ChargeLevel { get; private set; } = -1;
        public bool Charging { get; private set; }
        /// <summary>
        /// Connected, Charging and State keep their initial values, since no member here sets them.
        /// </summary>
        public SlmState State { get; private set; } = SlmState.Initial;
        /// <summary>
        /// Reading either property throws NotImplementedException.
        /// </summary>
        public float Sensitivity { get { throw new NotImplementedException(); } }
        public float Scale { get { throw new NotImplementedException(); } }

        /// <summary>No meter answers here, so it never becomes ready.</summary>
        public Task<bool> WaitReady()
        {
            // Returns an already completed task, so awaiting it never waits.
            return Task.FromResult(false);
        }

        /// <summary>
        /// Each of these members throws NotImplementedException when called.
        /// </summary>
        public Task<string> GetLabelOfBkSlm() { throw new NotImplementedException(); }
        public Task StartStatusAsync() { throw new NotImplementedException(); }
        public void StopStatus() { throw new NotImplementedException(); }
        public void StopStreaming() { throw new NotImplementedException(); }
        public void StopVU() { throw new NotImplementedException(); }
        public void SetBrightness(SlmBrightness brightness) { throw new NotImplementedException(); }
        public void Reset() { throw new NotImplementedException(); }
        public void PowerOff() { throw new NotImplementedException(); }
        public void Blink() { throw new NotImplementedException(); }
        public bool mjl() { throw new NotImplementedException(); }
        public void mku() { throw new NotImplementedException(); }
        public Task<string> mkx(int sampleRate) { throw new NotImplementedException(); }
        public int mjo() { throw new NotImplementedException(); }
        public void mks(int samples, short avgCount, int sampleRate, int preTrigger) { throw new NotImplementedException(); }
        public void StartStreaming(ConcurrentQueue<float[]> queue, AutoResetEvent dataEvent) { throw new NotImplementedException(); }
        public void StartVU(ConcurrentQueue<float[]> queue, AutoResetEvent dataEvent) { throw new NotImplementedException(); }
    }
}
