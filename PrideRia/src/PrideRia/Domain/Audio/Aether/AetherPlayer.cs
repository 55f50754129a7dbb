/*
 * Player for the Aether backend that keeps an id and reports the backend's default device as its
 * name; activation, deactivation and format tests throw NotImplementedException.
 */
using IxvoRix;

namespace PrideRia.Domain.Audio.Aether
{
    public class AetherPlayer : Player
    {
        string _id;

        public AetherPlayer(string Id)
        {
            _id = Id;
        }

        public string Name => AetherAudio.DefaultDevice;

        public override void Activate()
        {
            throw new System.NotImplementedException();
        }

        public override void DeActivate()
        {
            throw new System.NotImplementedException();
        }

        public override bool Test(short channels, int rate, AudioFile.FormatType format)
        {
            throw new System.NotImplementedException();
        }
    }
}
