/*
 * Splits a recording of repeated pulse trains into one audio file per train, using channel 0 of
 * the wave. SplitPulseTrain runs the steps in a fixed order: it finds peaks above a threshold set
 * relative to the loudest sample, measures their spacing, estimates a typical spacing, walks back
 * from each peak to a train start, and then accepts or rejects each train's end. OutPutFiles
 * copies each accepted span to a numbered file and can gather those files into a new project. The
 * five tuning values are read from settings at construction and written back by SaveSettings.
 */
using PrideRia.App.Project;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrideRia.App.SplitPulseTrain
{
    public class TrainSplitter
    {
        private float m_SRDistance;
        private bool m_hasProject;
        private float m_guardtime;
        private float m_triggerlevel;
        private float m_lngt_margin;
        private clsWave Wave;

        public TrainSplitter(clsWave wave)
        {
            Wave = wave;
            LoadSettings();
        }

        /// <summary>
        /// Converts GuardTime from milliseconds to samples, truncating; for example 5 ms at 48000
        /// Hz gives 240. Without a wave it is 0.
        /// </summary>
        private int GuardTimeInSamples
        {
            get
            {
                if (Wave != null)
                {
                    return (int)(GuardTime * 1e-3 * Wave.AudioFile.SampleRate);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Samples that sound needs to travel SRDistance at Wave.Vsound, so both must use the same
        /// length unit; for example 48000 * 3.43 / 343 gives 480.
        /// </summary>
        private int MicrophoneDistance
        {
            get
            {
                if (Wave != null)
                {
                    return (int)(Wave.AudioFile.SampleRate * SRDistance / Wave.Vsound);
                }
                else
                {
                    return 0;
                }
            }
        }

        public float SRDistance
        {
            get
            {
                return m_SRDistance;
            }

            set
            {
                m_SRDistance = value;
            }
        }

        public bool HasProject
        {
            get
            {
                return m_hasProject;
            }

            set
            {
                m_hasProject = value;
            }
        }

        public float GuardTime
        {
            get
            {
                return m_guardtime;
            }

            set
            {
                m_guardtime = value;
            }
        }

        public float TriggerLevel
        {
            get
            {
                return m_triggerlevel;
            }

            set
            {
                m_triggerlevel = value;
            }
        }

        public float LengthMargin
        {
            get
            {
                return m_lngt_margin;
            }

            set
            {
                m_lngt_margin = value;
            }
        }

        public void SplitPulseTrain()
        {
            double[] sig;
            List<int> maxima;
            List<int> dmaximum;
            List<int> dTrain;
            Error err;
            // Only the first channel is analysed.
            sig = Wave.AudioFile.get_Data(0);
            double maxAmplitude = Math.Max(sig.Max(), Math.Abs(sig.Min()));
            // TriggerLevel is in dB relative to the loudest sample: -20 dB gives a factor of 0.1,
            // so a peak of 0.8 yields a threshold of 0.08.
            double threshold = maxAmplitude * Math.Pow(10, TriggerLevel / 20);

            maxima = FindMaxBeyondThresholdBySpaceGuard(sig, threshold);
            dmaximum = Diff(maxima);
            double rough_average = GetAverageDistance(dmaximum);
            dTrain = FindTrainBoundaries(sig, maxima);

            // dTrain and dmaximum both have one entry per peak, so the same index refers to the
            // same train in both lists and in TrainEnd.
            List<int> TrainEnd = FindTrainEnd(dTrain, dmaximum, (int)rough_average);

            err = this.OutPutFiles(dTrain, TrainEnd);

            // Any result other than E_OK is handed to ErrorHandler.
            if (err != Error.E_OK)
            {
                ErrorHandler.HandleError(err);
            }
        }

        /// <summary>
        /// TrainStart and TrainEnd are parallel lists; a pair is written only when both values are
        /// non-negative, and -1 marks a rejected train.
        /// </summary>
        private Error OutPutFiles(List<int> TrainStart, List<int> TrainEnd)
        {
            Error err = Error.E_OK;
            int loop;
            clsProject NewProject;
            string output;
            int file_number;
            NewProject = null;
            if (HasProject)
            {
                string ProjectName = Path.GetFileNameWithoutExtension(Wave.AudioFile.FileName) +
                                     ResourceStrings.GetString(-782324308);
                NewProject = new clsProject();
                NewProject.Name = ProjectName;
            }

            // Counts only the files actually written, so skipped pairs leave no gaps: starts of
            // [-1, 100, 900] with valid ends produce files 1 and 2.
            file_number = 1;
            for (loop = 0; loop < TrainStart.Count; loop++)
            {
                if ((TrainStart[loop] >= 0) && (TrainEnd[loop] >= 0))
                {
                    string dir_name = Path.GetDirectoryName(Wave.AudioFile.FileName);
                    string file_extension = Path.GetExtension(Wave.AudioFile.FileName);
                    string file_nameWithoutExtension =
                        Path.GetFileNameWithoutExtension(Wave.AudioFile.FileName);
                    // The new file sits beside the source and has the source's base name, a
                    // resource suffix, the running number and the source's extension.
                    output =
                        dir_name + @"\" +
                        file_nameWithoutExtension + ResourceStrings.GetString(-782324301) +
                        file_number.ToString() + file_extension;
                    // Any file already at that path is removed before the clip is written.
                    PathUtil.SafeKill(output);
                    // Copy takes a start and a length, so the length is end minus start; Clip2File
                    // then writes that copied span to the output path.
                    Wave.Editor.Copy(TrainStart[loop], (TrainEnd[loop] - TrainStart[loop]));
                    Wave.Editor.Clip2File(output);
                    if (HasProject)
                    {
                        // Each written file goes into the project's first group.
                        NewProject.Groups[0].Add(output, false);
                    }

                    file_number += 1;
                }
            }

            if (HasProject)
            {
                // The project is saved once, after every file has been written.
                NewProject.Save();
            }

            return err;
        }

        /// <summary>
        /// The candidate end for each train is its start plus the spacing from its peak to the next
        /// peak, clamped to the last sample. It is kept only when that length exceeds rough_average
        /// * (1 - LengthMargin / 100): with an average of 1000 and a margin of 10, lengths above
        /// 900 pass. Every train except the last must also end no later than the next start plus
        /// MicrophoneDistance; all other cases add -1.
        /// </summary>
        private List<int> FindTrainEnd(List<int> TrainStart, List<int> datatrain_maxima, int rough_average)
        {
            List<int> TrainEnd = new List<int>();
            for (int loop = 0; loop < TrainStart.Count; loop++)
            {
                if (TrainStart[loop] >= 0)
                {
                    int maxLine = Math.Min(TrainStart[loop] + datatrain_maxima[loop],
                                           Wave.AudioFile.SampleCount - 1);
                    int ActualDataTrainLength = maxLine - TrainStart[loop];
                    if (loop < (TrainStart.Count - 1))
                    {
                        if ((maxLine <= (TrainStart[loop + 1] + MicrophoneDistance)) &&
                            (ActualDataTrainLength > rough_average * (1d - LengthMargin / 100d)))
                        {
                            TrainEnd.Add(maxLine);
                        }
                        else
                        {
                            TrainEnd.Add(-1);
                        }
                    }
                    else
                    {
                        // The last train has no following start to check against, so only its
                        // length is tested.
                        if (ActualDataTrainLength > rough_average * (1d - LengthMargin / 100d))
                        {
                            TrainEnd.Add(maxLine);
                        }
                        else
                        {
                            TrainEnd.Add(-1);
                        }
                    }
                }
                else
                {
                    TrainEnd.Add(-1);
                }
            }

            return TrainEnd;
        }

        /// <summary>
        /// For each peak, scans forward from GuardTimeInSamples plus MicrophoneDistance before it
        /// (clamped to 0) until a sample reaches a tenth of the peak's magnitude or the peak is
        /// passed. That position is then moved back by MicrophoneDistance to give the train start.
        /// </summary>
        private List<int> FindTrainBoundaries(double[] sig, List<int> maxima)
        {
            List<int> dTrain = new List<int>();
            for (int p = 0; p < maxima.Count; p++)
            {
                double rise_threshold = Math.Abs(sig[maxima[p]]) / 10;

                // Find the candidate datatrain start
                int searchStart = Math.Max(0, maxima[p] - GuardTimeInSamples - MicrophoneDistance);
                while (searchStart <= maxima[p] && Math.Abs(sig[searchStart]) < rise_threshold) searchStart++;

                // correct for SR-micrphone offset:
                searchStart -= MicrophoneDistance;

                // For the first peak, only a start that falls before the file is rejected; later
                // peaks are rejected when their start lies at or before the previous peak plus the
                // guard time.
                if (p == 0)
                {
                    if (searchStart < 0)
                    {
                        searchStart = -1;
                    }
                }
                else
                {
                    // If the new candidate starts too too close to the last one, then
                    // delete it by setting it to -1
                    if (searchStart <= maxima[p - 1] + GuardTimeInSamples)
                    {
                        searchStart = -1;
                    }
                }

                dTrain.Add(searchStart);
            }

            return dTrain;
        }

        /// <summary>
        /// With more than three spacings, the smallest and then the largest are removed before
        /// averaging; with three or fewer the plain mean is returned. Example: [10, 100, 102, 104,
        /// 500] sums to 816, dropping 10 gives 806 / 4 = 201.5, and dropping 500 from 806 gives 306
        /// / 3 = 102.
        /// </summary>
        private static double GetAverageDistance(List<int> dmaximum)
        {
            double average = dmaximum.Average();
            if (dmaximum.Count > 3)
            {
                double vsum = average * dmaximum.Count;
                vsum -= dmaximum.Min();
                average = vsum / (dmaximum.Count - 1);
            }

            if (dmaximum.Count > 3)
            {
                double vsum = average * (dmaximum.Count - 1);
                vsum -= dmaximum.Max();
                average = vsum / (dmaximum.Count - 2);
            }

            return average;
        }

        /// <summary>
        /// Returns the gaps between successive peaks plus the distance from the last peak to the
        /// end of the file, so the result has as many entries as there are peaks. Peaks [100, 1100,
        /// 2050] in 3000 samples give [1000, 950, 950].
        /// </summary>
        private List<int> Diff(List<int> maxima)
        {
            List<int> dmaximum = new List<int>();
            for (int p = 1; p < maxima.Count; p++)
            {
                dmaximum.Add(maxima[p] - maxima[p - 1]);
            }

            dmaximum.Add(Wave.AudioFile.SampleCount - maxima[maxima.Count - 1]);
            return dmaximum;
        }

        /// <summary>
        /// Scans to the first sample whose magnitude reaches the threshold, then takes the largest
        /// magnitude within the guard window that starts there as one peak. The scan resumes one
        /// guard length after the crossing point, not after the peak, and moves at least one sample
        /// so that a zero guard still advances.
        /// </summary>
        private List<int> FindMaxBeyondThresholdBySpaceGuard(double[] sig, double threshold)
        {
            List<int> maxima = new List<int>();
            bool done = false;
            int indx = 0;
            while (!done)
            {
                while (indx < sig.Length && Math.Abs(sig[indx]) < threshold) indx++;
                if (indx < sig.Length)
                {
                    int pMax = indx;
                    double MaxValue = Math.Abs(sig[indx]);
                    for (int q = indx + 1; q < indx + GuardTimeInSamples && q < sig.Length; q++)
                    {
                        if (Math.Abs(sig[q]) > MaxValue)
                        {
                            MaxValue = Math.Abs(sig[q]);
                            pMax = q;
                        }
                    }

                    maxima.Add(pMax);
                    indx += Math.Max(1, GuardTimeInSamples);
                }
                else
                {
                    done = true;
                }
            }

            return maxima;
        }

        /// <summary>
        /// Defaults are distance 0, no project, 5 ms guard, -20 dB trigger and 10 percent margin.
        /// Values are assigned in order, so an exception keeps the values already read and leaves
        /// the rest as they were.
        /// </summary>
        internal void LoadSettings()
        {
            try
            {
                Settings.Settings set = Settings.Settings.Instance();

                this.SRDistance = set.ReadSetting(ResourceStrings.GetString(-782324293), 0f);
                this.HasProject = set.ReadSetting(ResourceStrings.GetString(-782324260), false);
                this.GuardTime = set.ReadSetting(ResourceStrings.GetString(-782305060), 5f);
                this.TriggerLevel = set.ReadSetting(ResourceStrings.GetString(-782305264), -20f);
                this.LengthMargin = set.ReadSetting(ResourceStrings.GetString(-782305180), 10f);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Uses the same keys as LoadSettings so that saved values are read back on the next
        /// construction.
        /// </summary>
        internal void SaveSettings()
        {
            try
            {
                Settings.Settings set = Settings.Settings.Instance();

                set.WriteSetting(ResourceStrings.GetString(-782324293), this.SRDistance);
                set.WriteSetting(ResourceStrings.GetString(-782324260), this.HasProject);
                set.WriteSetting(ResourceStrings.GetString(-782305060), this.GuardTime);
                set.WriteSetting(ResourceStrings.GetString(-782305264), this.TriggerLevel);
                set.WriteSetting(ResourceStrings.GetString(-782305180), this.LengthMargin);
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
    }
}
