using System;
using System.Linq;

using IxvoRix;

using PrideRia.App.Settings;
using PrideRia.Services;

namespace PrideRia.App.Amplify
{
   /// <summary>
   /// Provides all properties and methods to amplify an audio sample
   /// </summary>
   public class Amplifier
   {
       #region ThisData

       // Audio data
       private AudioFile mAfSrc;

       // Start and count position
       private int mStart;
       private int mCount;

       // Lock value
       bool mLock;

       // Amplification settings
       Amplification[] mAmp = new Amplification[2] { new Amplification(), new Amplification() };

       #endregion

       #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="af">audio file</param>
      /// <param name="startSample">start position</param>
      /// <param name="sampleCount">sample count</param>
      public Amplifier(AudioFile af, int startSample, int sampleCount)
         {
            mAfSrc = af;
            mStart = startSample;
            mCount = sampleCount;

            InitFromReg();
         }

      #endregion

      #region Methods

      /// <summary>
      /// Property for channel lockup
      /// </summary>
      public bool LockChannels
      {
         get
         {
            return mLock;
         }
         set
         {
            mLock = value;
         }
      }


      /// <summary>
      /// Flag if audiofile is mono or stereo
      /// </summary>
      public bool IsMono
      {
         get
         {
            return mAfSrc.Channels == 1;
         }
      }


      /// <summary>
      /// Access amplification by channel
      /// </summary>
      /// <param name="channel">0 = left, 1 = right</param>
      /// <returns>amplifcation object</returns>
      public Amplification this[short channel]
      {
         get
         {
            return mAmp[channel];
         }
      }

      /// <summary>
      /// Amplify audio data
      /// </summary>
      public void Amplify()
      {
         try
         {
            // Save state
            HandleLockSetting();
            SaveToReg();
            
            // Amplify channel by channel
            for( short ic = 0; ic < mAfSrc.Channels; ic++ )
            {
               double[] data = mAfSrc.get_Data(ic);
               // Each channel is read, changed and written back as a whole array.
               AmplifyChannel( ic, ref data, mStart, mCount );
               mAfSrc.set_Data(ic, data);
            }
         }
         catch( Exception ex )
         {
            ExceptionHandler.HandleException(ex);
         }

      }// end method


      /// <summary>
      /// Amplify audio data of a channel
      /// </summary>
      /// <param name="channel">channel index</param>
      /// <param name="start">start position</param>
      /// <param name="count">sample count</param>
      private void AmplifyChannel(short channel, ref double[] data, int start, int count)
      {
         Amplification amp = mAmp[channel];

         // With an end volume the gain moves linearly from the start to the end value across the
         // range; the end value itself is never quite reached.
         if( amp.UseEndVolume )
         {
            // amplify with rising or falling value
            if( amp.IsLinear )
            {
               for( int i = start; i < start + count; i++ )
               {
                  double vol = amp.StartVolume + (amp.EndVolume - amp.StartVolume) * ((double)(i - start) / (double)count);
                  data[i] = data[i] * vol;
               }
            }
            else
            {
               double vol = 1.0;
               for( int i = start; i < start + count; i++ )
               {
                  // Minus infinity dB is replaced by -200 dB so the interpolation stays finite.
                  Single startVol = amp.StartVolume == float.NegativeInfinity ? -200.0f : amp.StartVolume;
                  Single endVol = amp.EndVolume == float.NegativeInfinity ? -200.0f : amp.EndVolume;

                  // In dB mode the dB value is interpolated first and then turned into a factor,
                  // so the ramp is linear in dB.
                  vol = startVol + (endVol - startVol) * ((double)(i - start) / (double)count);
                  vol = Math.Pow(10.0, vol / 20.0);

                  data[i] = data[i] * vol;
               }
            }
         }
         else
         {
            double vol = amp.IsLinear ? amp.StartVolume : (Math.Pow(10.0, amp.StartVolume / 20.0));
            for( int i = start; i < start + count; i++ )
            {
               data[i] = data[i] * vol;
            }

         }

      }// end method
      #endregion


      #region Methods private

      /// <summary>
      /// Init process data from registration
      /// </summary>
      private void InitFromReg()
      {
         try
         {
            Settings.Settings settings = Settings.Settings.Instance();

            // First set value that are shared for L and R
            LockChannels = mAfSrc.Channels == 1 || settings.ReadSetting(RegConst.txtAmpLock, true);


            // Handle channels L and R
            for( short ic = 0; ic < 2; ic++ )
            {
               Amplification amp = mAmp[ic];

               string channel = RegConst.txtAmp + ic.ToString() + RegConst.txtChannel;
               // Settings are read with the mode first, so the volumes assigned afterwards are not
               // converted again by the IsLinear setter.
               amp.IsLinear = settings.ReadSetting(channel + RegConst.txtMode, true);
               amp.UseEndVolume = settings.ReadSetting(channel + RegConst.txtUseRange, false);
               amp.StartVolume = settings.ReadSetting(channel + RegConst.txtFixedValue, 1.0f);
               amp.EndVolume = settings.ReadSetting(channel + RegConst.txtUpperAmp, 1.0f);

            }
         }
         catch( Exception ex )
         {
            ExceptionHandler.HandleException(ex);
         }
      }


      /// <summary>
      /// Save process data to registry
      /// </summary>
      private void SaveToReg()
      {
         Settings.Settings settings = Settings.Settings.Instance();

         // First set value that are shared for L and R
         settings.WriteSetting(RegConst.txtAmpLock, LockChannels);

         
         // Again for both channels
         for( short ic = 0; ic < 2; ic++ )
         {
            Amplification amp = mAmp[ic];

            string channel = RegConst.txtAmp + ic.ToString() + RegConst.txtChannel;
            settings.WriteSetting(channel + RegConst.txtMode, amp.IsLinear);
            settings.WriteSetting(channel + RegConst.txtFixedValue, amp.StartVolume);
            settings.WriteSetting(channel + RegConst.txtUpperAmp, amp.EndVolume);
            settings.WriteSetting(channel + RegConst.txtUseRange, amp.UseEndVolume);

         }// end for

      }// end method

      /// <summary>
      /// Sync channels
      /// </summary>
      private void HandleLockSetting()
      {
         
         // Only channel 0 settings are used when locked; the others are overwritten.
         if (LockChannels && mAfSrc.Channels > 1 )
         {
            // Now check each channel if setting must be copied
            for( short ic = 1; ic < mAfSrc.Channels; ic++ )
            {
               // IsLinear is copied before the volumes, so the setter's conversion does not change
               // the copied values.
               mAmp[ic].IsLinear = mAmp[0].IsLinear;
               mAmp[ic].StartVolume = mAmp[0].StartVolume;
               mAmp[ic].EndVolume = mAmp[0].EndVolume;
               mAmp[ic].UseEndVolume = mAmp[0].UseEndVolume;
            }
         }

      }// end method

      #endregion

   }// end class


}
