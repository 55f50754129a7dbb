using System;
using System.Collections.Generic;

namespace IxvoRix
{
    public partial class CorePlayer : IPlayer, IDisposable
    {
		/// <summary>
		/// Native render object owned by this player; ReleaseOutput destroys and frees it and then
		/// clears the pointer.
		/// </summary>
		private unsafe CoreRender* _output = null;

		List<short> _channels;

		public unsafe CorePlayer(CoreRender* co)
		{
			_output = co;
		}

		public unsafe CorePlayer(string Id)
		{
			_output = CoreAudio.GetRender(Id);
		}

		private unsafe void ReleaseOutput()
		{
			CoreRender* output = _output;
			if (output != null)
			{
				CoreRender_Destruct(output);
				// 104 is the size passed to the native delete and must match how the object was
				// allocated.
				OperatorDelete((void*)output, 104u);
			}
			_output = null;
		}

        public virtual void Close()
		{
			this.Dispose();
		}

        /// <summary>
        /// The id is read-only; setting it always throws.
        /// </summary>
        public virtual string Id
		{
			get
			{
				unsafe
				{
					return CorePlayer_Id_get(_output);
				}
            }
            set => throw new InvalidOperationException(value);
        }

        public virtual string Adapter
		{
			get
			{
				unsafe
				{
					return CorePlayer_Adapter_get(_output);
				}
			}
		}

        public virtual short MaxChannels
        {
            get
            {
                unsafe
                {
                    return CorePlayer_MaxChannels_get(_output);
                }
            }
        }

        public virtual float SoftwareVolume
		{
			get
			{
				unsafe
				{
					return CorePlayer_SoftwareVolume_get(_output);
				}
			}
			set
			{
				unsafe
				{
					CorePlayer_SoftwareVolume_set(_output, value);
				}
			}
		}

        public virtual bool Test(short channels, int rate, AudioFile.FormatType format)
		{
			unsafe
			{
				return CorePlayer_Test(_output, channels, rate, format);
			}
		}

        public virtual AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat)
		{
			unsafe
			{
				return CorePlayer_GetDefaultFormat(_output, defaultFormat);
			}
		}

		public virtual AudioFile.FormatType GetBestFormat(int sampleRate, short channels)
		{
			unsafe
			{
				return CorePlayer_GetBestFormat(_output, sampleRate, channels);
			}
		}

		public virtual short LoopPlayStart(Sequence pSeq, Sequence fader)
		{
			unsafe
			{
				return CorePlayer_LoopPlayStart(_output, pSeq, fader);
			}
		}

		/// <summary>
		/// Always reports success, since the native stop returns no status.
		/// </summary>
		public virtual short LoopPlayStop()
		{
			unsafe
			{
				CorePlayer_LoopPlayStop(_output);
			}

			return 0;
		}

		public virtual void MeasurePlaybackPosition(ulong deviceTime)
		{
			unsafe
			{
				CorePlayer_MeasurePlaybackPosition(_output, deviceTime);
			}
		}

		public int GetPlaybackPosition()
		{
			unsafe
			{
				return CorePlayer_GetPlaybackPosition(_output);
			}
		}

		public override string ToString()
		{
			unsafe
			{
				return Player_Name_get(_output);
			}
        }

		/// <summary>
		/// The native output is released only on explicit Dispose; this class has no finalizer.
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
    }
}
