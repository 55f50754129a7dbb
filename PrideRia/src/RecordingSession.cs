using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using IxvoRix;

using PrideRia.App.Settings;
using PrideRia.Services;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Audio;


   /// <summary>
   /// Handles file recording
   /// </summary>
   sealed class RecordingSession : IDisposable
   {
      #region ThisData

      // Cancellation token source to stop task
      private CancellationTokenSource mCancelTokenSource = null;

      // Sequence queue for saving
      private ConcurrentQueue<Sequence> mSequenceQ = null;

      // Event to sync recorder and file writer
      private AutoResetEvent mSyncEvent = null;

      // ID, Name, Postfix
      private string mFileName;
      private string mExt;
      private int mPostFix;

      // Audio file for saving
      private AudioFile mAfSave;

      // Dispose handling
      private bool disposedValue = false;

      // Task state
      private bool mIsTaskRun = false;

      // Running dequeue task
      private Task mRecordTask = null;

      #endregion


      #region Constructors

      /// <summary>
      /// Class constructor 
      /// </summary>
      /// <param name="fileName">audio file name</param>
      /// <param name="ext">file extension</param>
      /// <param name="af">audio file</param>
      internal RecordingSession(string fileName, string ext, AudioFile af)
      {
         disposedValue = false;

         mFileName = fileName;
         mExt = ext;
         mPostFix = 1;
         mAfSave = af;

         // Set task state
         SetIsTaskRun(false);

      }

      #endregion


      #region Methods

      /// <summary>
      /// Checks if the task is running
      /// </summary>
      /// <returns>true if running</returns>
      internal bool IsRecording()
      {
         return mIsTaskRun;
      }

      /// <summary>
      /// Sets the internal task flag
      /// </summary>
      /// <param name="state">flag</param>
      private void SetIsTaskRun(bool state)
      {
         mIsTaskRun = state;
      }

      /// <summary>
      /// Start dequeue task 
      /// </summary>
      /// <returns></returns>
      internal Task Start()
      {
         // Start may only be called once until Stop; a second call throws.
         if (IsRecording())
         {
            // Task is already running
            throw new System.SystemException(ResourceStrings.GetString(-782337652));
         }

         // wait until a previous loop has drained and saved its data
         if (mRecordTask != null) Task.WaitAny(mRecordTask);

         SetIsTaskRun(true);

         // create a cancel token source
         mCancelTokenSource = new CancellationTokenSource();

         // Create a queue for export data
         mSequenceQ = new ConcurrentQueue<Sequence>();

         // Create a task sync event
         mSyncEvent = new AutoResetEvent(false);

         // register recorder
         SoundSystem.gSys.Recorder.StartQueueRecording(mSequenceQ, mSyncEvent);

         mRecordTask = Task.Run(() => RecordLoop());
         return mRecordTask;
      }

      /// <summary>
      /// Stops dequeue task
      /// </summary>
      internal void Stop()
      {
         // The recorder is unregistered first so no new sequences arrive, and the loop is
         // cancelled only after a short pause so late data is still queued.
         if (IsRecording())
         {
            // deregister recorder
            SoundSystem.gSys.Recorder.StopQueueRecording();

            // wait to be safe that no data added meanwhile
            Thread.Sleep(250);

            // Stop task
            mCancelTokenSource.Cancel();

            // Set task state
            SetIsTaskRun(false);
         }
      }

      /// <summary>
      /// Lowlevel method for dequeuing data
      /// </summary>
      internal void RecordLoop()
      {
         try
         {
            Sequence seq;
            int cap;
            int frames;
            bool done;


            Recorder rec = SoundSystem.gSys.Recorder;

            // Define sequence length (channels, max length in seconds, samplerate)
            short channels = (short)(rec.Receiver == AudioFile.ReceiverType.RT_MONO ? 1 : 2);
            // The maximum file length comes from settings in seconds, 60 by default; at 48000 Hz
            // that gives a buffer of 2880000 frames per file.
            float length = PrideRia.App.Settings.Settings.Instance().ReadSetting(RegConst.txtFileMaxLength, 60.0f);
            Sequence buffer = new Sequence(FormatType.Real, channels, (int)(length * (int)rec.SampleRate), (int)rec.SampleRate);

            // cap counts the frames still free in the buffer, so the next write position is always
            // FrameCount minus cap.
            cap = buffer.FrameCount;

            // Export sequences to wav files until all samples are exported
            done = mCancelTokenSource.IsCancellationRequested;
            while (!done)
            {

               // Cancellation is only honoured once the queue is empty, so every sequence queued
               // before Stop is still written.
               if (mSequenceQ.IsEmpty)
               {
                  // Check if task was cancelled after all samples are written
                  if (mCancelTokenSource.IsCancellationRequested)
                  {
                     // Task must end
                     done = true;

                     // Fill last frame with zeros
                     for (short ch = 0; ch < channels; ch++)
                     {
                        // On cancel the unused tail is zeroed so the last file keeps the full
                        // fixed length instead of carrying samples from the previous file.
                        for (int i = buffer.FrameCount - cap; i < buffer.FrameCount; i++)
                        {
                           buffer[ch, i] = 0.0;
                        }
                     }

                     mAfSave.FileName = GetFileNameWithPostfix();
                     buffer.Save(mAfSave);
                  }
                  else
                  {
                     // Wait till new samples are available
                     Thread.Sleep(100);
                  }

               }
               else
               {
                  if (mSequenceQ.TryDequeue(out seq))
                  {
                     frames = seq.FrameCount;
                     // A sequence larger than the free space is split: this part fills the buffer
                     // and the rest starts the next file.
                     int frames_length = Math.Min(frames, cap);

                     // Append new samples
                     int offset = buffer.FrameCount - cap;
                     for (short ch = 0; ch < channels; ch++)
                     {
                        for (int i = 0; i < frames_length; i++)
                        {
                           buffer[ch, offset+i] = seq[ch, i];
                        }
                     }

                     cap -= frames_length;
                     if (cap <= 0)
                     {
                        // Save file
                        mAfSave.FileName = GetFileNameWithPostfix();
                        buffer.Save(mAfSave);

                        Trace.TraceInformation(ResourceStrings.GetString(-782337592) + mSequenceQ.Count);


                        // After a save the buffer is reused from the start; old samples remain
                        // until they are overwritten or zeroed.
                        cap = buffer.FrameCount;

                        // Fill buffer with new samples
                        if (frames > frames_length)
                        {
                           for (short ch = 0; ch < channels; ch++)
                           {
                              for (int i = 0; i < frames - frames_length; i++)
                              {
                                 buffer[ch, i] = seq[ch, frames_length + i];
                              }
                           }
                           // Only the overflow of one sequence is carried over, so a single
                           // sequence longer than two files would lose samples beyond that.
                           cap -= frames - frames_length;
                        }
                     }

                     // Free buffer memory
                     seq.Dispose();
                  }
               }

            }// end loop

            buffer.Dispose();

         }
         catch
         {
            throw;
         }

      }// end method

      /// <summary>
      /// Calculates post fix and builds the file name
      /// </summary>
      /// <returns></returns>
      private string GetFileNameWithPostfix()
      {
         // The postfix is asked for again for each file so that a number already in use in the
         // folder is skipped; it starts at 1.
         mPostFix = PathUtil.GetFilePostfix(mFileName + "." + mExt, mPostFix);

         string nr;
         nr = mPostFix.ToString("D4");

         // Files go into a folder named after the file name and extension, e.g. REC_0001.wav,
         // REC_0002.wav.
         return mFileName + @"." + mExt + @"\REC_" + nr + @".wav";
      }

      #endregion

      #region IDisposable Support

      protected void Dispose5(bool disposing)
      {
         if (!disposedValue)
         {
            if (disposing)
            {
               if (mCancelTokenSource != null) mCancelTokenSource.Dispose();
            }

            disposedValue = true;
         }
      }

      // This code added to correctly implement the disposable pattern.
      public void Dispose()
      {
         Dispose5(true);
         GC.SuppressFinalize(this);
      }

      #endregion

   }// end class
