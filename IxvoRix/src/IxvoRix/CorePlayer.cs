/*
 * Wraps a native render object held in _output. Every property and method forwards that pointer to
 * a native routine, and Close or Dispose destroys and frees it. After that, _output is null, and
 * null is what later calls pass on.
 */
using System;
using System.Collections.Generic;

namespace IxvoRix
{
    public partial class CorePlayer : IPlayer, IDisposable
    {
		/// <summary>
		/// Owned by this player: ReleaseOutput destroys and frees it.
		/// </summary>
		private unsafe CoreRender* _output = null;

		List<short> _channels;

		/// <summary>
		/// Takes ownership of co, which Dispose will destroy.
		/// </summary>
		public unsafe CorePlayer(CoreRender* co)
		{
			_output = co;
		}

		/// <summary>
		/// The render object comes from CoreAudio.GetRender.
		/// </summary>
		public unsafe CorePlayer(string Id)
		{
			_output = CoreAudio.GetRender(Id);
		}

		/// <summary>
		/// Destroys the native object and then frees its memory. Setting the field to null makes a
		/// second call do nothing.
		/// </summary>
		private unsafe void ReleaseOutput()
		{
			CoreRender* output = _output;
			if (output != null)
			{
				Module1.CoreRenderDestruct(output);
				Module1.delete((void*)output, 104u);
			}
			_output = null;
		}

        /// <summary>
        /// Close is the same as Dispose.
        /// </summary>
        public virtual void Close()
		{
			this.Dispose();
		}

        public virtual string Id
		{
			get
			{
				unsafe
				{
					return Module1.CorePlayer_Id_get(_output);
				}
            }
            // The id cannot be set. Any assignment throws, with the value passed as the message.
            set => throw new InvalidOperationException(value);
        }

        public virtual string Adapter
		{
			get
			{
				unsafe
				{
					return Module1.GetAdapterName(_output);
				}
			}
		}

        public virtual short MaxChannels
        {
            get
            {
                unsafe
                {
                    return Module1.CorePlayer_MaxChannels_get(_output);
                }
            }
        }

        public virtual float SoftwareVolume
		{
			get
			{
				unsafe
				{
					return Module1.CorePlayer_SoftwareVolume_get(_output);
				}
			}
			set
			{
				unsafe
				{
					Module1.CorePlayer_SoftwareVolume_set(_output, value);
				}
			}
		}

        public virtual bool Test(short channels, int rate, AudioFile.FormatType format)
		{
			unsafe
			{
				return Module1.CorePlayer_Test(_output, channels, rate, format);
			}
		}

        public virtual AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat)
		{
			unsafe
			{
				return Module1.GetDeviceFormat(_output, defaultFormat);
			}
		}

		public virtual AudioFile.FormatType GetBestFormat(int sampleRate, short channels)
		{
			unsafe
			{
				return Module1.CorePlayer_GetBestFormat(_output, sampleRate, channels);
			}
		}

		public virtual short LoopPlayStart(Sequence pSeq, Sequence fader)
		{
			unsafe
			{
				return Module1.CorePlayer_LoopPlayStart(_output, pSeq, fader);
			}
		}

		/// <summary>
		/// Always returns 0.
		/// </summary>
		public virtual short LoopPlayStop()
		{
			unsafe
			{
				Module1.ReleasePlayback(_output);
			}

			return 0;
		}

		public virtual void MeasurePlaybackPosition(ulong deviceTime)
		{
			unsafe
			{
				Module1.CorePlayer_MeasurePlaybackPosition(_output, deviceTime);
			}
		}

		public int GetPlaybackPosition()
		{
			unsafe
			{
				return Module1.CorePlayer_GetPlaybackPosition(_output);
			}
		}

		public override string ToString()
		{
			unsafe
			{
				return Module1.GetDeviceName(_output);
			}
        }

		/// <summary>
		/// The native object is released only on an explicit Dispose or Close. There is no
		/// finalizer to release it otherwise.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseOutput();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
        /// <summary>A player for every render endpoint.</summary>
        public static List<CorePlayer> GetPlayers()
        {
            // Builds one player for each endpoint whose Capture flag is false. The caller owns the
            // players and must dispose each one.
            var players = new List<CorePlayer>();
            foreach (var endpoint in CoreLoopback.Endpoints)
            {
                if (!endpoint.Capture)
                    players.Add(new CorePlayer(endpoint.Id));
            }
            return players;
        }
    }
}
