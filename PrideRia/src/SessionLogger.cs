/*
 * Buffers timestamped log lines in memory and writes them to a file in one pass. Log pushes onto a
 * stack, so Flush writes the newest line first and then appends the lines of the previous file,
 * with the total capped by the MLog.Amount setting. Flush also disables further logging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrideRia.App.Settings;
using PrideRia.Services;

sealed class SessionLogger
{
   int mMaxAmount;
   string mFileName;
   /// <summary>
   /// Chooses the Task or Mw prefix of each line.
   /// </summary>
   bool mTask;
   Stack<string> mList = new Stack<string>();
   bool mEnabled = true;
   internal SessionLogger()
   {
      mMaxAmount = PrideRia.App.Settings.Settings.Instance().ReadSetting("MLog.Amount", 10000);
      mFileName = PrideRia.App.Settings.Settings.Instance().MlogName;
      if (string.IsNullOrEmpty(mFileName))
         mEnabled = false;
   }

   internal bool IsVerbose()
   {
      return mTask;
   }
   internal void SetVerbose(bool aTask)
   {
      mTask = aTask;
   }
   internal void Log(DateTime aTime, string aMessage)
   {
      if (mEnabled == true)
      {
         string task = IsVerbose() ? "Task" : "Mw";
         // {1:s}.{1:fff} gives a sortable date and time followed by milliseconds.
         mList.Push(string.Format("{0} \t {1:s}.{1:fff} \t {2}", task, aTime, aMessage));
      }
   }

   internal void Flush()
   {
      mEnabled = false;
      if (mList.Count == 0)
         return;

      int i = 0;
      try {
         // The old file is moved aside so the new file can start with the buffered lines, followed
         // by its former content.
         string targetPath = mFileName + @".tmp";
         PathUtil.SafeKill(targetPath);
         if (File.Exists(mFileName))
            File.Move(mFileName, targetPath);

         StreamWriter writer = new StreamWriter(mFileName, true);
         // i is pre-incremented and shared by both loops, so the file holds at most mMaxAmount - 1
         // lines. With the default 10000 that is 9999 lines, with the newest first and the oldest
         // former lines dropped.
         while (mList.Count > 0 && ++i < mMaxAmount)
            writer.WriteLine(mList.Pop());

         if (File.Exists(targetPath))
         {
            StreamReader reader = new StreamReader(targetPath);

            while (reader.EndOfStream == false && ++i < mMaxAmount)
               writer.WriteLine(reader.ReadLine());

            reader.Dispose();
            PathUtil.SafeKill(targetPath);
         }
         writer.Close();
         writer.Dispose();
      } catch (Exception exception) {
         ExceptionHandler.HandleException(exception);
      }
   }
}
