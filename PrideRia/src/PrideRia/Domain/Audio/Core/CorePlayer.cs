/*
 * Wraps an IxvoRix CorePlayer, created from a device ID, together with a StimulusPlayer built on
 * it. Format queries and Test are passed through to the wrapped player, and activation does
 * nothing.
 */
namespace PrideRia.Domain.Audio.Core
{
	using Stimulus;
	using CoreAPI = IxvoRix;

	public class CorePlayer : Player
	{
		public CorePlayer(string Id)
		{
			_player = new CoreAPI.CorePlayer(Id);
			_stimPlayer = new StimulusPlayer(_player);
		}
		public string Id => _player.Id;

		public CoreAPI.AudioFile.FormatType GetDefaultFormat(CoreAPI.AudioFile.FormatType defaultFormat)
		{
			return _player.GetDefaultFormat(defaultFormat);
		}

		public override void Activate()
		{
			// Core audio does not have an install procedure
		}

		public override void DeActivate()
		{
			// Core audio does not have an install procedure
		}

		public override bool Test(short channels, int rate, CoreAPI.AudioFile.FormatType format)
		{
			return _player.Test(channels, rate, format);
		}

		public override string ToString()
		{
			// Falls back to the base class text when there is no wrapped player.
			if (_player != null)
			{
				return _player.ToString();
			}

			return base.ToString();
		}
	}
}
