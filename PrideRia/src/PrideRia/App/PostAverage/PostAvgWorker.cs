using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using PrideRia.Domain;
using PrideRia.App.Settings;

namespace PrideRia.App.PostAverage
{
    /// <summary>
    /// Executes the postaveraging scheme in a background thread.
    /// OnDoWork is called to do the work and uses ReportProgress to inform the
    /// progress form about the progress so far.
    /// </summary>
    public class PostAvgWorker : BackgroundWorker
    {
        #region  Private members ======================================================================================
        /// <summary>
        /// Element 0 is the averaging target; the list must hold at least one path.
        /// </summary>
        private List<string> _pathNames;    //  Paths of the files to be postaveraged
        private bool _align;            //  True to do time alignment
        private bool _filter;           //  True to do filtering before cross-correlation
        #endregion

        #region  Public members ======================================================================================
        public PostAvgWorker()
        {
            // Progress reports and cancellation are both used by OnDoWork, so these flags must
            // stay enabled.
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }
        public bool Align { get { return _align;}  set { _align = value; } }
        public bool Filter { get { return _filter;}  set { _filter = value;} }
        #endregion

        #region  Events and Handlers==================================================================================
        /// <summary>
        /// Performs the averaging in a non-UI thead
        /// </summary>
        /// <param name="e">List of file paths fed from the calling thread.</param>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            _pathNames = e.Argument as List<string>;

            //  Target wave comes from first in the list
            clsWave target = Waves.Instance().NewWave();
            // The first file is loaded, saved to a temp file and reloaded so the summing below
            // changes the temp copy, not the source recording.
            target.LoadFile(_pathNames[0],string.Empty);
            ReportProgress(0, target.AudioFile.FileName);
            string tempFile = Path.GetTempFileName();
            target.SaveAs(tempFile);
            target.LoadFile(tempFile, string.Empty);

            // On cancellation the loop stops early, but the divide below still runs over the full
            // list count.
            for (int i = 1; i < _pathNames.Count && !CancellationPending; i++)
            {
                clsWave wave = Waves.Instance().NewWave();
                wave.LoadFile(_pathNames[i],string.Empty);
                // Percentage based on the index of the file being added. Example: 4 files report
                // 25, 50 and 75 for indexes 1 to 3.
                ReportProgress((int)(100f * i / _pathNames.Count), wave.AudioFile.FileName);
                if (Align)
                {
                    //  Align the wave to the target before adding sample by sample below
                    float maxShiftMs = Settings.Settings.Instance().ReadSetting("PostAvgMaxShift", 500f);
                    // Shifts this wave towards the target before it is summed, limited by the
                    // stored maximum shift, which defaults to 500 ms.
                    wave.Processor.AlignWave(target, Filter, maxShiftMs);
                }
                // Each wave is summed into the target and then closed, so only the target stays
                // open.
                wave.Processor.AddWave(target);
                wave.Close();
            }
            // Now divide everything by wavesCount to yield the average, then return the target wave 
            target.Editor.Amplify(0, target.AudioFile.SampleCount, 1f / _pathNames.Count);
            ReportProgress(100, string.Empty);
            // The result key is set even when cancelled; the caller must check Cancel before using
            // it.
            e.Cancel = CancellationPending;
            e.Result = target.Key;
        }
        #endregion
    }
}
