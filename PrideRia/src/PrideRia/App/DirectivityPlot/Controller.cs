/*
 * Drives a directivity plot: a file adapter supplies per-channel samples, and a list of curves is
 * drawn by a renderer. Adding a filter creates one curve per channel and computes it on a
 * background worker, which filters, squares and averages the samples around each angle into a dB
 * level. Worker progress and completion raise the Progress and Update events. The curves list is
 * shared by those workers, by UI calls and by drawing, so clearing, adding and drawing lock on it.
 * Open and Save choose between curve data and an image by file extension, and printing and
 * clipboard output also go through DrawCurves.
 */
using IxvoRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PrideRia.App.Settings;
using PrideRia.Services;
using PrideRia.Domain.Filter;
using IEC1260Filter = PrideRia.Domain.Filter.IEC1260Filter;

namespace PrideRia.App.DirectivityPlot
{
    public class Controller : System.IDisposable
    {
        #region Fields
        /// <summary>
        /// The current data source; AttachFileAdapter unsubscribes the previous adapter's Change
        /// and Exit handlers before subscribing the new one, so handlers are not attached twice.
        /// </summary>
        private IFileAdapter fileAdapter;
        private DirectivityPlotRenderer renderer;

        /// <summary>
        /// Number of angle points given to new curves; ApplyOptions sets it to round(360 /
        /// resolution option), so a resolution of 0.5 degrees gives 720, and RotateCurves treats
        /// 360 / resolution as one step in degrees.
        /// </summary>
        private int resolution = 720;
        /// <summary>
        /// Number of samples averaged around each angle point in the background computation, e.g.
        /// 72000 samples give round(5 * 72000 / 360) = 1000 on attach, raised to at least 1.
        /// </summary>
        private int averagingLength;

        /// <summary>
        /// Source of curve colours; it is refilled whenever the curve list is cleared, so rebuilt
        /// or imported curves draw colours from a full queue again.
        /// </summary>
        private ColorQueue colorQueue;
        /// <summary>
        /// Shared by UI calls, background workers and drawing; every add re-sorts it by filter with
        /// CompareCurves.
        /// </summary>
        private List<Curve> curves;

        private PrintDocument printDocument;
        private bool disposed;
        #endregion Fields

        #region Constructor
       
        /// <summary>
        /// Initialize must run first so the renderer exists before ApplyOptions configures it. The
        /// options dialog is only constructed here to read stored settings and is not shown. Any
        /// recalculation ApplyOptions triggers finds an empty curve list.
        /// </summary>
        public Controller(IFileAdapter fa)
        {
            Initialize();
            AttachFileAdapter(fa);
            using (AnalysisOptionsDialog options = new AnalysisOptionsDialog(fileAdapter.SampleCount, fileAdapter.SampleRate))
            {
                ApplyOptions(options);
            }
        }
        #endregion Constructor

        #region Events

       
        /// <summary>
        /// Raised whenever the plot needs redrawing; all four events start with an empty delegate,
        /// so raising them needs no null check.
        /// </summary>
        public event EventHandler Update = delegate { };
       
        /// <summary>
        /// Carries the mean progress of the busy curves, or 0 once none are busy.
        /// </summary>
        public event EventHandler<System.ComponentModel.ProgressChangedEventArgs> Progress = delegate { };
       
        /// <summary>
        /// Forwarded from the file adapter's Exit event.
        /// </summary>
        public event EventHandler Exit = delegate { };
       
        /// <summary>
        /// Raised when curves are added, replaced or recoloured, so selection views can refresh.
        /// </summary>
        public event EventHandler UpdateSelection = delegate { };
        
        #endregion Events
                

        /// <summary>
        /// Replaces the curve list, colour queue and print document but keeps an existing renderer,
        /// so its display settings survive opening another file. The page handler draws into a
        /// margin-sized rectangle at 0,0; with OriginAtMargins set in Print, that places the plot
        /// inside the margins.
        /// </summary>
        private void Initialize()
        {
            if (renderer == null)
            {
                renderer = new DirectivityPlotRenderer();
            }

            colorQueue = new ColorQueue();
            curves = new List<Curve>();
            printDocument = new PrintDocument();
            printDocument.PrintPage += (object sender, PrintPageEventArgs e) => { DrawCurves(e.Graphics, new RectangleF(0, 0, e.MarginBounds.Width, e.MarginBounds.Height)); };
        }

        /// <summary>
        /// Derives averagingLength as the samples covering 5 degrees, because the worker maps the
        /// whole recording onto one 360-degree turn.
        /// </summary>
        private void AttachFileAdapter(IFileAdapter adapter)
        {
            if (fileAdapter != null)
            {
                DetachFileAdapter();
            }

            fileAdapter = adapter;
            fileAdapter.Change += OnFileAdapterChange;
            fileAdapter.Exit += OnFileAdapterExit;

            averagingLength = (int)Math.Round(5.0 * fileAdapter.SampleCount / 360);

            if (averagingLength < 1)
            {
                averagingLength = 1;
            }
        }

        private void DetachFileAdapter()
        {
            fileAdapter.Change -= OnFileAdapterChange;
            fileAdapter.Exit -= OnFileAdapterExit;

            fileAdapter = null;
        }
        #region Properties
      
        public string FileName
        {
            get { return fileAdapter.FileName; }
        }
       
        /// <summary>
        /// True for a loaded audio file, or when curves exist without one, e.g. after an import.
        /// </summary>
        public bool IsTracesEnabled
        {
            get { return ((fileAdapter.IsAudioFile == true) || (curves.Count > 0)); }
        }
       
        public bool IsAudioFile
        {
            get { return fileAdapter.IsAudioFile; }
        }
     
        public IEnumerable<Curve> Curves
        {
            // Returns a lazy query over the live list, so it reflects later changes and is
            // enumerated outside the curves lock.
            get { return from curve in curves select curve; }
        }

        #endregion Properties       

        private void OnFileAdapterExit(object sender, System.EventArgs e)
        {
            Exit(this, new System.EventArgs());
        }

        /// <summary>
        /// A data change rebuilds the enabled curves before the redraw request.
        /// </summary>
        private void OnFileAdapterChange(object sender, System.EventArgs e)
        {
            RecalculateCurves();

            RaiseUpdate();
        }

        /// <summary>
        /// The chosen folder is stored as the new data directory. A ".drc" extension, in any case,
        /// is loaded as a recording, and any other extension is imported as text curves.
        /// </summary>
        public void Open()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Open Directivity File...";
            ofd.InitialDirectory = Settings.Settings.Instance().DataDir;
            ofd.Filter = Resources2.StringResource360();
            ofd.FilterIndex = 1;
            ofd.DefaultExt = ".drc";
            ofd.CheckFileExists = true;
            ofd.AddExtension = true;
            ofd.AutoUpgradeEnabled = true;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(ofd.FileName) == false)
                {
                    Settings.Settings.Instance().DataDir = Path.GetDirectoryName(ofd.FileName);

                    if (Path.GetExtension(ofd.FileName).ToLower() == ".drc")
                    {
                        OpenFile(ofd.FileName);
                    }
                    else
                    {
                        ImportFile(ofd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// A ".drc" extension writes curve data, and any other extension renders an image;
        /// aspectRatio matters only if GetImageSize yields a negative height.
        /// </summary>
        public void Save(float aspectRatio)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Directivity File As...";
            sfd.FileName = Path.GetFileNameWithoutExtension(fileAdapter.FileName);
            sfd.InitialDirectory = Settings.Settings.Instance().DataDir;
            sfd.Filter = Resources2.StringResource361();
            sfd.FilterIndex = 2;
            sfd.DefaultExt = ".drc";
            sfd.OverwritePrompt = true;
            sfd.AddExtension = true;
            sfd.AutoUpgradeEnabled = true;
            sfd.RestoreDirectory = true;
          
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(sfd.FileName) == false)
                {
                    Settings.Settings.Instance().DataDir = Path.GetDirectoryName(sfd.FileName);

                    if (Path.GetExtension(sfd.FileName).ToLower() == ".drc")
                    {
                        SaveCurves(sfd.FileName);
                    }
                    else
                    {
                        SaveImage(sfd.FileName, aspectRatio);
                    }
                }
            }
        }

        public void Print()
        {
            // OriginAtMargins puts the page origin at the margin corner, matching the 0,0-based
            // rectangle the PrintPage handler draws into.
            printDocument.OriginAtMargins = true;
            printDocument.DocumentName = "Directivity Plots - " + Path.GetFileName(fileAdapter.FileName);

            using (PrintDialog printDialog = new PrintDialog())
            {
                printDialog.UseEXDialog = true;
                printDialog.AllowCurrentPage = false;
                printDialog.AllowPrintToFile = true;
                printDialog.AllowSelection = false;
                printDialog.AllowSomePages = false;
                printDialog.ShowNetwork = true;
                printDialog.Document = printDocument;
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    // Print is called once, and the requested copy count travels with the print job.
                    printDocument.Print();
                }
            }
        }
        /// <summary>
        /// The bitmap only supplies a reference device context and pixel bounds; the curves are
        /// recorded into an enhanced metafile of that size, which goes to the clipboard for the
        /// owner window.
        /// </summary>
        internal void CopyImageToClipboard(System.IntPtr owner, float aspectRatio)
        {
            int width, height;
            GetImageSize(out width, out height);
            if (height < 0)
            {
                height = (int)(width * aspectRatio);
            }

            using (Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp))
                {
                    System.Drawing.GraphicsUnit unit = System.Drawing.GraphicsUnit.Pixel;
                    System.Drawing.RectangleF bounds = bmp.GetBounds(ref unit);
                    System.IntPtr hdc = graphics.GetHdc();
                    System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(hdc, bounds, System.Drawing.Imaging.MetafileFrameUnit.Pixel, System.Drawing.Imaging.EmfType.EmfOnly);

                    // GetHdc locks the Graphics until ReleaseHdc, so it is released before the
                    // metafile is drawn.
                    graphics.ReleaseHdc(hdc);

                    using (System.Drawing.Graphics metafileGraphics = System.Drawing.Graphics.FromImage(metafile))
                    {
                        DrawCurves(metafileGraphics, bounds);
                    }

                    ClipboardHelper.PutEnhMetafileOnClipboard(owner, metafile);
                }
            }
        }
        /// <summary>
        /// Unknown extensions fall back to BMP. ".emf" records a metafile the same way as
        /// CopyImageToClipboard and hands its native handle and the file name to NativeMethods.nsp,
        /// and every other extension draws into a 24-bit bitmap saved in the chosen format.
        /// </summary>
        private void SaveImage(string fileName, float aspectRatio)
        {
            int width, height;
            GetImageSize(out width, out height);
            if (height < 0)
            {
                height = (int)(width * aspectRatio);
            }

            System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Bmp;
            if (Path.GetExtension(fileName).ToLower() == ".png")
            {
                format = System.Drawing.Imaging.ImageFormat.Png;
            }
            else if (Path.GetExtension(fileName).ToLower() == ".bmp")
            {
                format = System.Drawing.Imaging.ImageFormat.Bmp;
            }
            else if (Path.GetExtension(fileName).ToLower() == ".gif")
            {
                format = System.Drawing.Imaging.ImageFormat.Gif;
            }
            else if (Path.GetExtension(fileName).ToLower() == ".tiff")
            {
                format = System.Drawing.Imaging.ImageFormat.Tiff;
            }

            if (Path.GetExtension(fileName).ToLower() == ".emf")
            {
                using (Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp))
                    {
                        System.Drawing.GraphicsUnit unit = System.Drawing.GraphicsUnit.Pixel;
                        System.Drawing.RectangleF bounds = bmp.GetBounds(ref unit);
                        System.IntPtr hdc = graphics.GetHdc();
                        System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(hdc, bounds, System.Drawing.Imaging.MetafileFrameUnit.Pixel, System.Drawing.Imaging.EmfType.EmfOnly);

                        graphics.ReleaseHdc(hdc);

                        using (System.Drawing.Graphics metafileGraphics = System.Drawing.Graphics.FromImage(metafile))
                        {
                            DrawCurves(metafileGraphics, bounds);
                        }

                        System.IntPtr handle = metafile.GetHenhmetafile();
                        NativeMethods.nsp(handle, fileName);
                        metafile.Dispose();
                    }
                }
            }
            else
            {
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp))
                    {
                        System.Drawing.GraphicsUnit unit = System.Drawing.GraphicsUnit.Pixel;
                        System.Drawing.RectangleF bounds = bmp.GetBounds(ref unit);

                        DrawCurves(graphics, bounds);
                    }

                    bmp.Save(fileName, format);
                }
            }
        }

        /// <summary>
        /// Size comes from the "DpLength" setting (default 500), with the long side 1.1 times it:
        /// 500 gives 500x550 in portrait and 550x500 otherwise.
        /// </summary>
        private void GetImageSize(out int width, out int height)
        {
            int length = Settings.Settings.Instance().ReadSetting("DpLength", 500);
            width = renderer.IsPortrait() ? length : (int)(length * 1.1);
            height = renderer.IsPortrait() ? (int)(length * 1.1) : length;
        }

        /// <summary>
        /// On success, curves and colours are reset, the file is wrapped in an AudioFileAdapter and
        /// selection and redraw are announced. Any other error state goes to ErrorHandler and
        /// leaves the current adapter and curves as they were.
        /// </summary>
        public void OpenFile(string fileName)
        {
            AudioFile file = new AudioFile();
            Error state = (Error)file.Load(fileName);

            if (state == Error.kCalvevanErrorNoError)
            {
                this.Initialize();

                AudioFileAdapter adapter = new AudioFileAdapter(file);

                this.AttachFileAdapter(adapter);

                this.RaiseUpdateSelection();
                this.RaiseUpdate();
            }
            else
            {
                ErrorHandler.HandleError(state);
            }
        }

        /// <summary>
        /// Initialize runs before reading, so a null curve list leaves the curves empty with the
        /// previous adapter still attached.
        /// </summary>
        public void ImportFile(string fileName)
        {
            Initialize();

            TextFileAdapter adapter = new TextFileAdapter(fileName);
            List<Curve> curveList = adapter.GetCurves();
            if (curveList != null)
            {
                DetachFileAdapter();

                // The text adapter is assigned directly, so its events are not subscribed.
                fileAdapter = adapter;
                lock (curves)
                {
                    curves.Clear();
                }
                colorQueue.Refill();

                foreach (Curve curve in curveList)
                {
                    // With a "dB" title, statistics average power values rather than the levels
                    // themselves.
                    curve.ComputeStatistics(renderer.GetTitle() == "dB");

                    curve.SetColor(colorQueue.Dequeue());
                    curve.SetEnabled(true);
                    lock (curves)
                    {
                        curves.Add(curve);
                        curves.Sort(CompareCurves);
                    }
                }

                RaiseUpdateSelection();
                RaiseUpdate();
            }
        }

        internal void SaveCurves(string fileName)
        {
            DirectivityCsvWriter writer = new DirectivityCsvWriter();
            // Writes every curve, enabled or not, with the renderer's title and rotation.
            writer.WriteDirectivityCsv(fileName, curves, renderer.GetTitle(), renderer.GetRotation());
        }

        internal void RefreshSelection()
        {
            RaiseUpdateSelection();
        }

        internal Cursor GetCursorAt(Point location)
        {
            // GetCurveIndexAt returns -1 where no curve is hit.
            if (renderer.GetCurveIndexAt(location) != -1)
            {
                return Cursors.Hand;
            }

            return Cursors.Default;
        }

        internal void SelectCurveAt(Point location)
        {
            Curve curve = null;

            // The index is resolved under the lock so it matches the list, while the colour dialog
            // opens after the lock is released.
            lock (curves)
            {
                int index = renderer.GetCurveIndexAt(location);
                if (index != -1)
                {
                    curve = curves[index];
                }
            }

            if (curve != null)
            {
                this.SelectFilterColor(curve.GetFilter());
            }
        }

        internal void RotateCurves(int steps)
        {
            float step = 360.0f / resolution;
            // One step is 360 / resolution degrees. For example, resolution 720 gives 0.5 degrees,
            // so steps = -3 from 1.0 gives -0.5; the loop lifts it to 359.5, and the modulo maps
            // an exact 360 back to 0.
            float angle = renderer.GetRotation() + steps * step;
            while (angle <= 0.0f) angle += 360.0f;
            angle %= 360.0f;

            renderer.SetRotation(angle);

            // The new angle is stored as the dialog's delay setting, which the constructor later
            // reads back as rotation.
            using (AnalysisOptionsDialog form = new AnalysisOptionsDialog(fileAdapter.SampleCount, fileAdapter.SampleRate))
            {
                form.SetDelay(angle);
                form.SaveSettings();
            }

            RaiseUpdate();
        }

        /// <summary>
        /// Display options go straight to the renderer. The resolution option (degrees per point)
        /// becomes a point count, and the window width is converted from the dialog's unit to
        /// samples. Curves are rebuilt only when one of these two counts changes, because only they
        /// alter computed levels.
        /// </summary>
        private void ApplyOptions(AnalysisOptionsDialog options)
        {
            renderer.SetAutoScale(options.GetAutoRange());
            renderer.SetLevelMode(options.GetAveraging());
            renderer.SetMinScale(options.GetLowerLimit());
            renderer.SetMaxScale(options.GetUpperLimit());
            renderer.SetRotation(options.GetDelay());
            renderer.SetShowLegend(options.GetUseSmoothing());
            renderer.SetSmooth(options.GetShowNormalized());
            renderer.SetUseOffset(options.GetShowLabels());

            Boolean changed = false;

            int len = (int)Math.Round(360.0 / options.GetResolution());
            if (resolution != len)
            {
                resolution = len;
                changed = true;
            }

            len = (int)Math.Round(options.ConvertValue(options.GetUnit(), DataUnit.samples, options.GetWindowWidth()));
            if (averagingLength != len)
            {
                averagingLength = len;
                changed = true;
            }

            if (changed == true) 
            { 
                RecalculateCurves(); 
            }
        }

        public void SetProperties()
        {
            // Options are applied and a redraw requested only when the dialog returns OK.
            using (AnalysisOptionsDialog form = new AnalysisOptionsDialog(fileAdapter.SampleCount, fileAdapter.SampleRate))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    ApplyOptions(form);
                    RaiseUpdate();
                }
            }
        }

        internal void DrawCurves(System.Drawing.Graphics graphics, System.Drawing.RectangleF bounds)
        {
            // Locking keeps workers and imports from changing the list while the renderer walks
            // it.
            lock (curves)
            {
                renderer.Draw(graphics, bounds, curves);
            }
        }

        /// <summary>
        /// Only audio data is recomputed. Current curves are copied, the list is cleared and
        /// colours are refilled, then each enabled curve's filter goes back through AddFilter,
        /// which builds fresh curves at the current resolution and computes them asynchronously;
        /// disabled curves are dropped. With two channels each filter appears twice in the copy, so
        /// the second AddFilter call finds the new curves and only re-enables them.
        /// </summary>
        private void RecalculateCurves()
        {
            if (fileAdapter.IsAudioFile == true)
            {
                List<Curve> xList = new List<Curve>();

                foreach (Curve curve in curves)
                {
                    xList.Add(curve);
                }

                lock (curves)
                {
                    curves.Clear();
                }
                colorQueue.Refill();

                foreach (Curve curve in xList)
                {
                    if (curve.IsEnabled() == true)
                    {
                        AddFilter(curve.GetFilter());
                    }
                }

                xList.Clear();
            }
        }

        /// <summary>
        /// Stored colours are OLE integers as strings under "FilterColor_&lt;filter id&gt;";
        /// without one, the next queue colour is used.
        /// </summary>
        private Color GetFilterColor(FilterId filter)
        {
            string key = "FilterColor_" + ((int)filter).ToString();
            string str = Settings.Settings.Instance().ReadSetting(key, string.Empty);

            if (string.IsNullOrEmpty(str) == true)
            {
                return colorQueue.Dequeue();
            }
            else
            {
                return ColorTranslator.FromOle(int.Parse(str));
            }
        }

        /// <summary>
        /// Uses the first curve with that filter, or the system control colour when none has it.
        /// </summary>
        public Color FindFilterColor(FilterId filter)
        {
            FilterId id = filter;
            Curve curve = curves.Find((Curve c) => { return (c.GetFilter() == id); });

            if (curve != null)
            {
                return curve.GetColor();
            }
            return Color.FromKnownColor(KnownColor.Control);
        }

        /// <summary>
        /// Only the first matching curve is recoloured, and its colour is stored under the key
        /// GetFilterColor reads, so later curves for this filter start with it.
        /// </summary>
        public void SelectFilterColor(FilterId filter)
        {
            Curve curve = curves.Find((Curve c) => { return (c.GetFilter() == filter); });

            if (curve != null)
            {
                this.SelectCurveColor(curve);

                string key = "FilterColor_" + ((int)curve.GetFilter()).ToString();
                Settings.Settings.Instance().WriteSetting(key, ColorTranslator.ToOle(curve.GetColor()));
            }
        }

        public void SelectCurveColor(Curve curve)
        {
            curve.SetColor(WinFormSupport.ShowColorDialog(curve.GetColor()));

            RaiseUpdate();
            RaiseUpdateSelection();
        }

        public Boolean IsActiveFilter(FilterId filter)
        {
            Boolean act = false;
            // Follows only the first curve found for the filter.
            Curve curve = curves.Find((Curve c) => { return (c.GetFilter() == filter); });
            if (curve != null)
            {
                act = curve.IsEnabled();
            }
            return act;
        }

        public bool IsValidFilter(FilterId filter)
        {
            return FilterSupport.IsValidFilter(filter, fileAdapter.SampleRate);
        }

        /// <summary>
        /// Curves that already exist for the filter are re-enabled, and only a redraw is requested.
        /// Otherwise, an audio adapter gets one new curve per channel, each inserted in sorted
        /// order and computed in the background, and the worker's completion requests the redraw. A
        /// non-audio adapter with no match only gets the redraw.
        /// </summary>
        public void AddFilter(FilterId filter)
        {
            bool found = false;

            lock (curves)
            {
                foreach (Curve curve in curves)
                {
                    if (curve.GetFilter() == filter)
                    {
                        found = true;
                        curve.SetEnabled(true);
                    }
                }
            }

            if ((found == false) && (fileAdapter.IsAudioFile == true))
            {
                for (short ch = 0; ch < fileAdapter.Channels; ++ch)
                {
                    Curve curve = new Curve(resolution, filter, ch);

                    curve.SetColor(GetFilterColor(filter));
                    curve.SetEnabled(true);
                    lock (curves)
                    {
                        curves.Add(curve);
                        curves.Sort(CompareCurves);
                    }
                    CalculateCurveAsync(curve);
                }
            }
            else
            {
                RaiseUpdate();
            }
        }

        /// <summary>
        /// Curves are disabled rather than removed, so a later AddFilter reuses their computed
        /// levels.
        /// </summary>
        internal void DeactivateFilter(FilterId filter)
        {
            lock (curves)
            {
                foreach (Curve curve in curves)
                {
                    if (curve.GetFilter() == filter)
                    {
                        curve.SetEnabled(false);
                    }
                }
            }

            RaiseUpdate();
        }

        /// <summary>
        /// Each curve gets its own worker; progress and completion handlers run through the
        /// synchronization context captured at RunWorkerAsync, so they run on the UI thread when
        /// started from it.
        /// </summary>
        private void CalculateCurveAsync(Curve target)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.ProgressChanged += (object sender, System.ComponentModel.ProgressChangedEventArgs e) => 
            {
                try
                {
                    int percentage = e.ProgressPercentage;
                    lock (curves)
                    {
                        // Several workers report at once, so the figure is the mean over busy
                        // curves, e.g. two busy curves at 40 and 80 report 60.
                        if (curves.Any(c => c.IsBusy() == true))
                        {
                            percentage = (int)curves.Where(c => c.IsBusy() == true).Average(c => c.GetProgress());
                        }
                    }

                    Progress(this, new System.ComponentModel.ProgressChangedEventArgs(percentage, null));
                }
                catch (System.Exception ex)
                {
                    ExceptionHandler.HandleException(ex);
                }
            };

            worker.RunWorkerCompleted += (object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) => 
            {
                lock (curves)
                {
                    // Progress resets to 0 only when the last busy curve finishes.
                    if (curves.Count(c => c.IsBusy() == true) == 0)
                    {
                        Progress(this, new System.ComponentModel.ProgressChangedEventArgs(0, null));
                    }
                }

                RaiseUpdate();
            };

            worker.DoWork += (object sender, System.ComponentModel.DoWorkEventArgs e) =>
            {
                System.ComponentModel.BackgroundWorker reporter = sender as System.ComponentModel.BackgroundWorker;
                Curve curve = e.Argument as Curve;

                // Busy is set inside the worker, so a queued curve that has not started is not yet
                // counted by the progress handlers.
                curve.SetProgress(5);
                curve.SetBusy(true);

                // The work reads the curve's own channel and its gain.
                double gain = fileAdapter.Gain[curve.GetChannel()];
                double[] data = fileAdapter.GetData(curve.GetChannel());
                IEC1260Filter eq = new IEC1260Filter(curve.GetFilter(), (uint)fileAdapter.SampleRate);
                // The filter works in place on the channel's samples, and squaring afterwards
                // turns them into instantaneous power.
                eq.FilterBuffer(data, 0, (uint)fileAdapter.SampleCount);

                for (int index = 0; index < fileAdapter.SampleCount; ++index)
                {
                    data[index] = data[index] * data[index];
                }

                // Point k sits at sample SampleCount * k / pointCount, so the recording spans one
                // full turn, and the window (rAvg each side, upper end exclusive) wraps around the
                // ends. With 72000 samples, 720 points and averagingLength 1000, point 0 sums
                // samples 71500..71999 and 0..499.
                int rAvg = (int)(averagingLength / 2);

                for (int k = 0; k < curve.GetPointCount(); ++k)
                {
                    double power = 0.0;
                    int center = (int)((double)fileAdapter.SampleCount * k / curve.GetPointCount());
                    for (int kk = center - rAvg; kk < center + rAvg; ++kk)
                    {
                        int sampleIndex = (kk < 0) ? (kk + fileAdapter.SampleCount) : kk;
                        power += data[sampleIndex % fileAdapter.SampleCount];
                    }

                    // Level is 10 * log10(mean power) minus the channel gain; power at or below
                    // double.Epsilon becomes NaN, which ComputeStatistics skips.
                    double level = power / averagingLength;

                    if (level > double.Epsilon)
                    {
                        curve[k % curve.GetPointCount()] = (float)(10 * Math.Log10(level) - gain);
                    }
                    else
                    {
                        curve[k % curve.GetPointCount()] = float.NaN;
                    }

                    curve.SetProgress((int)(100.0 * k / curve.GetPointCount()));
                    reporter.ReportProgress(curve.GetProgress());
                }

                curve.ComputeStatistics(renderer.GetTitle() == "dB");
                curve.SetProgress(100);
                reporter.ReportProgress(100);
                // Busy is cleared under the lock so the handlers' busy checks, also taken under
                // it, see a consistent set.
                lock (curves)
                {
                    curve.SetBusy(false);
                }
            };
            worker.RunWorkerAsync(target);
        }
        /// <summary>
        /// Orders by filter id with nulls first. Curves of the same filter compare equal, and
        /// List.Sort is not stable, so their channel order can vary.
        /// </summary>
        private int CompareCurves(Curve x, Curve y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    if (x.GetFilter() == y.GetFilter()) return 0;
                    if (x.GetFilter() > y.GetFilter()) return 1;
                    return -1; 
                }
            }
        }
        private void RaiseUpdate()
        {
            Update(this, new System.EventArgs());
        }
        private void RaiseUpdateSelection()
        {
            UpdateSelection(this, new System.EventArgs());
        }

        /// <summary>
        /// Unsubscribes from the adapter and disposes the print document and renderer; disposed is
        /// set even when called with disposing false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    DetachFileAdapter();

                    this.printDocument.Dispose();
                    if (renderer != null)
                    {
                        renderer.Dispose();
                    }
                }
            }
            disposed = true;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
