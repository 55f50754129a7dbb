/*
 * Player for when there is no rendering device. Its _player is null, so it overrides every Player
 * member that would reach _player: ID, Adapter, MaxChannels, SoftwareVolume and
 * MeasurePlaybackPosition. It uses local fields or fixed values instead. Activation does nothing,
 * and Test accepts any format.
 */
using FormatType = IxvoRix.AudioFile.FormatType;
using IxvoRix;

namespace PrideRia.Domain.Audio.None
{
    public class NoPlayer : Player
	{
        string _id;
        float _gain = 0f;

		public NoPlayer()
        {
            _player = null;
            // The StimulusPlayer is still created, because the base class's StartPlay, StopPlay
            // and Dispose call _stimPlayer unconditionally.
            _stimPlayer = new PrideRia.Domain.Stimulus.StimulusPlayer( null );
        }

        public override string ID { get { return _id; } set { _id = value; } }
        public string Name { get { return "No rendering device"; } }
        public override string Adapter { get { return Name; } }
        public override string ToString() { return Name; }

        public override short MaxChannels { get { return 1; } }

        public override float SoftwareVolume { get { return _gain; } set { _gain = value; } }

        public override void Activate()
        { }
        public override void DeActivate()
        { }
        public override void MeasurePlaybackPosition(ulong deviceTime)
        { }

        public override bool Test(short channels, int rate, FormatType format)
        {
            return true;
        }
    }
}
