/*
 * Wraps the library's ASIO output device for the given id and builds the stimulus player on top of
 * it; format checks go to the device.
 */
using IxvoRix;
using static IxvoRix.AudioFile;
using PrideRia.Services;
using FormatType = IxvoRix.AudioFile.FormatType;

namespace PrideRia.Domain.Audio.Asio
{
    public class AsioPlayer : Player
    {
        public AsioPlayer(string Id)
        {
            _player = new IxvoRix.AsioPlayer(Id);
            _stimPlayer = new PrideRia.Domain.Stimulus.StimulusPlayer(_player);
        }

        #region Interface Implementation

        /// <summary>
        /// Has no activation step, because the device object exists from construction.
        /// </summary>
        public override void Activate()
        {
        }

        public override void DeActivate()
        {
        }

        #endregion

        public override bool Test(short channels, int rate, FormatType format)
        {
            return _player.Test(channels, rate, format);
        }
    }
}
