namespace IxvoRix
{
    /// <summary>
    /// Options for turning a recording into an impulse response (ProcHelper.ProcessMeasurement).
    /// </summary>
    public class ProcOpts
    {
        public bool Import;
        public bool SkipDeconvolution;
        public short LogN;
        public int Shift;
        public bool Async;
        public int Delay;
        public short LoopbackChannel;
        public short InputChannels;
        public string[] Microphone = new string[2];
        public float SRDist;
    }
}
