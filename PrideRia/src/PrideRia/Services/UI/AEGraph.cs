/*
 * Draws a measurement graph inside a WinForms user control, with a title, axis ticks and grid, an
 * optional legend and the trace shapes. It can draw on screen, or into a bitmap or enhanced
 * metafile for the clipboard, a file or a printer. Every output path sets m_ClientRec and the font
 * sizes and then calls DrawRect. DrawRect computes margins into shared pixel fields that the axis,
 * legend and trace painters all read. XScaleType picks which Axis subclass builds the x axis, and
 * GetYMinMaxValues sets the y range from fixed bounds, automatic scaling, held extremes and a time
 * delay. Init must run before traces are added, and the axes stored by the last draw also turn
 * mouse positions back into data values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using IxvoRix;
using PrideRia.App.Settings;

namespace PrideRia.Services.UI
{
    /// <summary>
    /// Hosts one PictureBox, plotPicture, which fills the control; all graph drawing happens in
    /// that box's Paint handler, not in an OnPaint override of the control.
    /// </summary>
    public class AEGraph : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Carries the cursor position, already converted from pixels to graph values on both axes,
        /// raised through GraphMouseMove.
        /// </summary>
        public class MouseMoveEventArgs : EventArgs
        {
            private double m_x;
            private double m_y;

            public MouseMoveEventArgs(double x, double y)
            {
                X = x;
                Y = y;
            }

            public double X { get => m_x; set => m_x = value; }

            public double Y { get => m_y; set => m_y = value; }
        }

        /// <summary>
        /// Starts with an empty handler, so PictureBox1_MouseMove can raise the event with no null
        /// check even when no subscriber is attached.
        /// </summary>
        public event EventHandler<MouseMoveEventArgs> GraphMouseMove = delegate { };

        #region ScaleType

        /// <summary>
        /// Selects which x-axis painter DrawXAxis runs, and so which Axis subclass maps x values to
        /// pixels; the two W variants also pass Weighting to their axis.
        /// </summary>
        public enum ScaleTypeX
        {
            none = 0,
            linear = 1,
            decades = 2,
            octaves = 3,
            terts = 4,
            octavesW = 5,
            tertsW = 6
        }
        #endregion

        #region Member

        private List<AETrace> m_TraceList;     // Liste aller Traces im Graph

        /// <summary>
        /// m_YMin and m_YMax are the bounds actually used to map y values to pixels;
        /// GetYMinMaxValues sets them, and they can differ from the public YMin and YMax.
        /// </summary>
        private float m_YMin; // (Limit-)Wert der GraphYAchse unten
        private float m_YMax; // (Limit-)Wert der GraphYAchse oben
        /// <summary>
        /// Running extremes gathered between automatic scale updates; Init and each update reset
        /// them to float.MaxValue and float.MinValue, so the next Math.Min or Math.Max takes any
        /// real value.
        /// </summary>
        private float m_YAbsMin; // absolute minimum of the data
        private float m_YAbsMax; // absolute maximum of the data
        private DateTime m_AutoScaleChanged; // Time of last change of scale

        private float m_GraphFontSize; // Schriftgröße
        private float m_MetaFontSize;  // Schriftgröße des gesamten PlotImages

        /// <summary>
        /// Rectangle the whole picture is laid out in; each output path overwrites it before
        /// calling DrawRect, so screen and export layouts each use their own size.
        /// </summary>
        private RectangleF m_ClientRec; // umschlißender Bereich für PictureBox und Graph

        /// <summary>
        /// Going by the code, m_YAxisLeft and m_YAxisRight are the left and right pixel edges of
        /// the plot area, and m_XAxisTop and m_XAxisBottom are its top and bottom edges.
        /// m_XAxisLeft, m_XAxisRight, m_YAxisBottom and m_YAxisTop hold the left, right, top and
        /// bottom margin sizes from which DrawRect derives those edges.
        /// </summary>
        private short m_YAxisLeft; // Skalierung auf PictureBox bzw. Graph (linker Rand)
        private short m_YAxisRight;
        private short m_XAxisBottom;  // Skalierung auf PictureBox bzw. Graph (unterer Rand)
        private short m_XAxisTop;
        private short m_XAxisLeft; // Skalierung auf PictureBox bzw. Graph (linker Rand)
        private short m_XAxisRight;
        private short m_YAxisBottom;  // Skalierung auf PictureBox bzw. Graph (oberer Rand)
        private short m_YAxisTop;
        /// <summary>
        /// Axes built during the last draw; DrawTraceLine, DrawTracePoint and the mouse conversion
        /// use them, and both stay null until a draw builds them.
        /// </summary>
        private Axis m_XAxis;
        private Axis m_YAxis;

        /// <summary>
        /// Back the public YMin, YMax, XMin and XMax properties: fixed bounds when automatic
        /// scaling is off, and fallbacks for GetYMin and GetYMax otherwise.
        /// </summary>
        private double m_YAxisMin; // absolute minimum value of the y axis
        private double m_YAxisMax; // absolute maximum value of the y axis
        private double m_XAxisMin; // absolute minimum value of the x axis
        private double m_XAxisMax; // absolute maximum value of the x axis
        /// <summary>
        /// When set, the matching y bound follows the trace data instead of the YMin or YMax
        /// property.
        /// </summary>
        private bool m_YAutoMin; // enable automatic scaling of the y axis
        private bool m_YAutoMax; // enable automatic scaling of the y axis
        private bool m_YAutoHold; // hold the min and max of the y axis values ever seen
        /// <summary>
        /// Seconds that must pass after m_AutoScaleChanged before GetYMinMaxValues moves automatic
        /// bounds to the gathered extremes; 0 lets them move on each draw once the clock has
        /// advanced.
        /// </summary>
        private int m_AutoScaleDelay; // time interval in seconds for automatic scale update
        private ScaleTypeX m_ScaleTypeX; // x-axis scale type linear, octaves or terts
        private string m_Title1; // graph Title
        private string m_Title2; // graph subtitle
        private string m_YLabel; // graph title to be displayed along yAxis
        private string m_XLabel; // graph title to be displayed along xAxis
        private bool m_ShowGrid;  // flag if grids are displayed
        private Color m_GridColor; // color of grid lines
        private bool m_ShowLegend; // flag if legend is displayed
        /// <summary>
        /// Passed only to the weighted octave and third-octave axes.
        /// </summary>
        private FilterId m_Weighting;

        #endregion Member

        #region Construction
        /// <summary>
        /// Does not call Init, so the trace list stays null until a caller runs Init or Clear; in
        /// that state PaintGraph draws only the background.
        /// </summary>
        public AEGraph()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            SetProps();

            // Starts the delay interval for the first automatic y-scale update.
            m_AutoScaleChanged = DateTime.Now;
        }
        #endregion Construction


        #region Initialization
        /// <summary>
        /// Turns on double buffering and full redraw on resize for the user control itself.
        /// </summary>
        private void SetProps()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Resets traces, titles and the automatic y-scaling state. m_YMin, m_YMax, the YMin and
        /// YMax properties, the axis labels, ShowLegend, the x range and the scale type are left as
        /// they were.
        /// </summary>
        public void Init()
        {
            // initialise traces
            m_TraceList = new List<AETrace>();

            // initialise graph properties
            m_Title1 = string.Empty;
            m_Title2 = string.Empty;
            m_YAutoMax = true;
            m_YAutoMin = true;
            m_YAutoHold = true;
            m_AutoScaleDelay = 0;
            // Extreme sentinels, so the first gathered values replace them.
            m_YAbsMin = float.MaxValue;
            m_YAbsMax = float.MinValue;

            // initialise grids
            ShowGrid = true;
            GridColor = SystemColors.ControlDark;
        }

        /// <summary>
        /// Re-initialises and repaints at once; since PaintGraph stops on an empty trace list, the
        /// result is a plain background.
        /// </summary>
        public void Clear()
        {
            Init();
            Refresh();
        }

        #endregion Initialization

        #region Eigenschaften
        /// <summary>
        /// Reads the trace list, so Init must have run first.
        /// </summary>
        public int YCount
        {
            get { return m_TraceList.Count; }
        }

        /// <summary>
        /// Fixed lower y bound while YAutoMin is off; while it is on, GetYMinMaxValues writes the
        /// displayed lower bound back here.
        /// </summary>
        public double YMin
        {
            get => m_YAxisMin;

            set => m_YAxisMin = value;
        }

        public double YMax
        {
            get => m_YAxisMax;

            set => m_YAxisMax = value;
        }

        /// <summary>
        /// Used as the data range by every x axis; the octave, third-octave and none axes truncate
        /// it to short.
        /// </summary>
        public double XMin
        {
            get => m_XAxisMin;

            set => m_XAxisMin = value;
        }

        public double XMax
        {
            get => m_XAxisMax;

            set => m_XAxisMax = value;
        }

        public bool YAutoMin
        {
            get => m_YAutoMin;

            set => m_YAutoMin = value;
        }

        public bool YAutoMax
        {
            get => m_YAutoMax;

            set => m_YAutoMax = value;
        }

        /// <summary>
        /// Keeps automatic bounds at least as wide as the extremes gathered since the last scale
        /// update.
        /// </summary>
        public bool YAutoHold
        {
            get => m_YAutoHold;

            set => m_YAutoHold = value;
        }

        public int AutoScaleDelay
        {
            get => m_AutoScaleDelay;

            set => m_AutoScaleDelay = value;
        }

        public ScaleTypeX XScaleType
        {
            get => m_ScaleTypeX;

            set => m_ScaleTypeX = value;
        }

        public string Title1
        {
            get => m_Title1;

            set => m_Title1 = value;
        }

        public string Title2
        {
            get => m_Title2;

            set => m_Title2 = value;
        }

        /// <summary>
        /// Drawn rotated along the left edge by DrawYAxisLabel; Xlabel is centred below the x tick
        /// labels by DrawXAxisLabel.
        /// </summary>
        public string Ylabel
        {
            get => m_YLabel;

            set => m_YLabel = value;
        }

        public string Xlabel
        {
            get => m_XLabel;

            set => m_XLabel = value;
        }

        public bool ShowGrid
        {
            get => m_ShowGrid;

            set => m_ShowGrid = value;
        }

        public Color GridColor
        {
            get => m_GridColor;

            set => m_GridColor = value;
        }

        /// <summary>
        /// Checked by DrawRect; when set, the legend is drawn first and shrinks the plot area from
        /// below.
        /// </summary>
        public bool ShowLegend
        {
            get => m_ShowLegend;

            set => m_ShowLegend = value;
        }

        public FilterId Weighting
        {
            get => m_Weighting;

            set => m_Weighting = value;
        }

        /// <summary>
        /// Write-only, and hides Control.BackColor with an int: the value is read as an OLE colour
        /// and applied to the picture box.
        /// </summary>
        public int BackColor
        {
            set => plotPicture.BackColor = ColorTranslator.FromOle(value);
        }

        #endregion Eigenschaften

        #region Methods

        /// <summary>
        /// Creates a trace with the given look, appends it to the drawing order and returns it so
        /// the caller can fill in data; later traces are painted over earlier ones.
        /// </summary>
        public AETrace AddTrace(Color color, AETrace.TraceStyle traceStyle, short lineWidth, DashStyle lineStyle, string label)
        {
            AETrace aTrace = new AETrace();

            aTrace.Color = color;
            aTrace.Style = traceStyle;
            aTrace.Width = lineWidth;
            aTrace.LineStyle = lineStyle;
            aTrace.Label = label;

            m_TraceList.Add(aTrace);

            return aTrace;
        }

        /// <summary>
        /// Appends an existing trace as it is; there is no duplicate check, so the same trace added
        /// twice is drawn twice.
        /// </summary>
        public void AddTrace(AETrace trace)
        {
            m_TraceList.Add(trace);
        }

        /// <summary>
        /// Returns null instead of throwing for an index outside 0 to Count - 1.
        /// </summary>
        public AETrace GetTrace(int index)
        {
            return index < 0 || index >= m_TraceList.Count ? null : m_TraceList[index];
        }

        private double[] mult = new double[] { 1.0, 1.5, 2.0, 2.5, 3.0, 4.0, 5.0, 6.0, 8.0, 10.0 };
        private int[] symw = new int[] { 4, 3, 4, 5, 3, 4, 5, 3, 4, 4 };
        private int[] symh = new int[] { 5, 5, 5, 5, 5, 5, 5, 4, 4, 5 };

        /// <summary>
        /// Only an exact Ctrl+C triggers the copy, since any extra modifier such as Shift changes
        /// e.Modifiers; marking the event handled stops further handling of the key.
        /// </summary>
        private void AEGraph_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                ClipSavePicture(Handle);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps the picture box over the whole client area and forces an immediate repaint, so the
        /// layout, which scales with the size, is recomputed.
        /// </summary>
        private void PictureBox1_Resize(object sender, EventArgs e)
        {
            plotPicture.Left = 0;
            plotPicture.Top = 0;
            plotPicture.Width = ClientRectangle.Width;
            plotPicture.Height = ClientRectangle.Height;
            Refresh();
        }

        /// <summary>
        /// Paint handler of the picture box; it re-reads the on-screen rectangle and the screen
        /// font sizes on every paint, which also replaces any values left over from an export.
        /// </summary>
        private void PaintGraph(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;

                m_ClientRec = plotPicture.ClientRectangle;
                using (var backgroundBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Control)))
                {
                    g.FillRectangle(backgroundBrush, m_ClientRec);
                }

                // keine Trace vorhanden -> zeichne nichts
                if (m_TraceList == null || m_TraceList.Count == 0)
                {
                    return;
                }

                // Font sizes must be set before DrawRect, because the layout measures text with
                // m_GraphFontSize.
                SetGraphFontSize();
                DrawRect(g);
            }
            catch (Exception oEx)
            {
                // Any drawing error goes to the application handler instead of escaping the paint
                // event.
                ExceptionHandler.HandleException(oEx);
            }
        }

        /// <summary>
        /// Converts the cursor pixel to data values with the axes from the last draw and raises
        /// GraphMouseMove; while either axis is null, nothing is raised.
        /// </summary>
        private void PictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_XAxis is not null && m_YAxis is not null)
            {
                double x = m_XAxis.Pos2Value(e.X);
                double y = m_YAxis.Pos2Value(e.Y);
                GraphMouseMove(this, new MouseMoveEventArgs(x, y));
            }
        }

        /// <summary>
        /// Renders the graph at the size from the settings into an enhanced metafile and puts it on
        /// the clipboard for window hWnd. The bitmap only supplies a reference device context and
        /// bounds, and the graph itself is recorded through gmf.
        /// </summary>
        public void ClipSavePicture(nint hWnd)
        {
            try
            {
                // Export font sizes from the settings replace the screen ones until the next
                // paint.
                SetMetaFontSize();
                var bounds = GetSize();

                using (Bitmap oBmp = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics g = Graphics.FromImage(oBmp))
                    {
                        // Grafik in MetaFile einlesen
                        m_ClientRec = plotPicture.ClientRectangle;
                        GraphicsUnit units = GraphicsUnit.Pixel;
                        // The layout rectangle becomes the export size, not the on-screen picture
                        // box size.
                        m_ClientRec = oBmp.GetBounds(ref units);

                        // The device context is held only while the metafile is created, and is
                        // released before any drawing on g or gmf.
                        nint hdc = g.GetHdc();
                        Metafile mf = new Metafile(hdc, m_ClientRec, MetafileFrameUnit.Pixel, EmfType.EmfOnly);
                        g.ReleaseHdc(hdc);

                        using (Graphics gmf = Graphics.FromImage(mf))
                        {
                            using (var whiteBrush = new SolidBrush(Color.White))
                            {
                                g.FillRectangle(whiteBrush, m_ClientRec);
                            }

                            DrawRect(gmf);
                        }

                        ClipboardHelper.PutEnhMetafileOnClipboard(hWnd, mf);
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        /// <summary>
        /// prints the picture onto a graphics object in a certain aspect ratio
        /// </summary>
        /// <param name="g">the object to print to</param>
        /// <param name="bounds">bounds of the printable region</param>
        /// <returns>gray area along the longer boundaries</returns>
        /// <remarks>plot in square shape</remarks>
        public Rectangle PrintPicture(Graphics g, Rectangle bounds)
        {
            // Lays out a square whose side is the shorter side of bounds, at the same origin; for
            // bounds of 800 x 600 the graph takes 600 x 600.
            m_ClientRec = bounds;
            if (m_ClientRec.Width < m_ClientRec.Height) // more vertical -> scale height
            {
                m_ClientRec.Height = m_ClientRec.Width;
            }
            else // more horizontal -> scale width
            {
                m_ClientRec.Width = m_ClientRec.Height;
            }

            // Printing uses the export font sizes and draws straight onto the caller's Graphics.
            SetMetaFontSize();
            DrawRect(g);

            // return area along the borders
            Rectangle freeRec = bounds;
            // Example: for 800 x 600 bounds the returned strip starts at X + 600 and is 200 wide
            // at full height; for 600 x 800 it starts at Y + 600 and is 200 high.
            if (freeRec.Width < freeRec.Height) // gray area is below the diagram 
            {
                freeRec.Height = (int)(freeRec.Height - m_ClientRec.Height);
                freeRec.Y = (int)(freeRec.Y + m_ClientRec.Height);
            }
            else // gray is to the right of the diagram
            {
                freeRec.Width = (int)(freeRec.Width - m_ClientRec.Width);
                freeRec.X = (int)(freeRec.X + m_ClientRec.Width);
            }
            return freeRec;
        }

        /// <summary>
        /// Writes the graph at the size from the settings. One extension, compared in lower case,
        /// takes the metafile path. The others are saved as raster formats chosen by extension,
        /// with BMP when none matches.
        /// </summary>
        public void Save(string FileName)
        {
            try
            {
                SetMetaFontSize();
                var bounds = GetSize();

                // Metafile branch: the graph is recorded the same way as in ClipSavePicture, and
                // the native enhanced-metafile handle is written to the file.
                if (Path.GetExtension(FileName).ToLower() == ResourceStrings.GetString(-782344748))
                { 
                    using (Bitmap oBmp = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format24bppRgb))
                    {
                        using Graphics g = Graphics.FromImage(oBmp);

                        // Grafik in MetaFile einlesen
                        m_ClientRec = plotPicture.ClientRectangle;
                        GraphicsUnit units = GraphicsUnit.Pixel;
                        m_ClientRec = oBmp.GetBounds(ref units);

                        nint hdc = g.GetHdc();
                        Metafile mf = new Metafile(hdc, m_ClientRec, MetafileFrameUnit.Pixel, EmfType.EmfOnly);
                        g.ReleaseHdc(hdc);

                        using (Graphics gmf = Graphics.FromImage(mf))
                        {
                            SolidBrush brush = new SolidBrush(Color.White);
                            try
                            {
                                g.FillRectangle(brush, m_ClientRec);
                            }
                            finally
                            {
                                brush.Dispose();
                            }

                            DrawRect(gmf);
                        }

                        // The native save call needs the raw handle, so mf is disposed only after
                        // the file has been written.
                        nint h = mf.GetHenhmetafile();
                        NativeMethods.SaveEmfToFile(h, FileName);
                        mf.Dispose();
                    }
                }
                else // Format mit Fensterhandle gehen leider nicht -> alternativer Ansatz
                {
                    // Default format when the extension matches none of the comparisons below.
                    ImageFormat imgFormat = ImageFormat.Bmp;
                    if (Path.GetExtension(FileName).ToLower() == ResourceStrings.GetString(-782344741))
                    { imgFormat = ImageFormat.Png; }
                    else if (Path.GetExtension(FileName).ToLower() == ResourceStrings.GetString(-782344715))
                    { imgFormat = ImageFormat.Gif; }
                    else if (Path.GetExtension(FileName).ToLower() == ResourceStrings.GetString(-782344712))
                    { imgFormat = ImageFormat.Tiff; }

                    // Standardmäßige Bitmap-Darstellung und speichern in Datei
                    using (Bitmap oBmp = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(oBmp))
                        { 
                            // Layout and white background both use the full bitmap, so saved
                            // images get a white surround, while the screen background uses the
                            // system control colour.
                            GraphicsUnit units = GraphicsUnit.Pixel;
                            m_ClientRec = oBmp.GetBounds(ref units);
                            using (var brush = new SolidBrush(Color.White))
                            {
                                g.FillRectangle(brush, m_ClientRec);
                            }

                            DrawRect(g);
                        }

                        // Bild in Datei speichern, mit dem vorher angelegten Format
                        oBmp.Save(FileName, imgFormat);
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        // Zeichnen der X-Achse
        private Axis DrawXAxis(Graphics g)
        {
            // Stays null if the scale type matches no case or drawing throws; DrawRect stores the
            // result in m_XAxis either way.
            Axis axis = null;

            try
            {
                switch (XScaleType)
                {
                    case ScaleTypeX.linear:
                        axis = DrawXAxisLinear(g);
                        break;
                    case ScaleTypeX.decades:
                        axis = DrawXAxisDecades(g);
                        break;
                    case ScaleTypeX.octaves:
                        axis = DrawXAxisOctaves(g);
                        break;
                    case ScaleTypeX.terts:
                        axis = DrawXAxisTerts(g);
                        break;
                    case ScaleTypeX.octavesW:
                        axis = DrawXAxisOctavesWeighted(g);
                        break;
                    case ScaleTypeX.tertsW:
                        axis = DrawXAxisTertsWeighted(g);
                        break;
                    case ScaleTypeX.none:
                        axis = DrawXAxisNone(g);
                        break;
                }
                // The axis title is drawn for every scale type, below the tick labels.
                DrawXAxisLabel(g);
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
            return axis;
        }

        /// <summary>
        /// A major tick gets a label only when half the label width fits between the tick and both
        /// plot edges, so no label sticks out past the frame. Example: a 30-pixel label (h = 15) at
        /// a tick 10 pixels from the left edge is skipped, though its tick mark and grid line are
        /// still drawn.
        /// </summary>
        private Axis DrawXAxisLinear(Graphics g)
        {
            Axis axis = new AxisLinear(XMin, XMax, m_YAxisLeft, m_YAxisRight);

            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
            {
                using (var pen = new Pen(GridColor))
                {
                    foreach (double xMajor in axis.MajorTickValues())
                    {
                        int xPos = axis.Value2Pos(xMajor);

                        // grid
                        if (m_ShowGrid)
                        {
                            // Grid lines stop one pixel inside the plot edges; the frame is drawn
                            // later over the border itself.
                            g.DrawLine(pen, xPos, m_XAxisBottom - 1, xPos, m_XAxisTop + 1);
                        }

                        // label ticks
                        string ts = xMajor.ToString();
                        float h = g.MeasureString(ts, font).Width / 2f;
                        g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
                        if (xPos - m_YAxisLeft > h && m_YAxisRight - xPos > h)
                        {
                            g.DrawString(ts, font, Brushes.Black, xPos - h, m_XAxisBottom + 7);
                        }
                    }
                }
            }

            return axis;
        }

        /// <summary>
        /// Logarithmic axis: every major tick is labelled, and a minor tick is labelled only when
        /// it lies far enough from the previous minor tick.
        /// </summary>
        private Axis DrawXAxisDecades(Graphics g)
        {
            int xPos;

            var axis = new LogarithmicAxis(XMin, XMax, m_YAxisLeft, m_YAxisRight);

            // draw labels
            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
            {
                using (var pen = new Pen(GridColor))
                {
                    foreach (double xMajor in axis.MajorTickValues())
                    {
                        xPos = axis.Value2Pos(xMajor);
                        string ts = xMajor.ToString();
                        SizeF tsSize = g.MeasureString(ts, font);
                        float tsWidth = tsSize.Width / 2f;
                        g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
                        g.DrawString(ts, font, Brushes.Black, xPos - tsWidth, m_XAxisBottom + 7);
                        if (m_ShowGrid)
                        {
                            g.DrawLine(pen, xPos, m_XAxisBottom - 1, xPos, m_XAxisTop + 1);
                        }
                    }

                    float minXPos = 0f;
                    foreach (double xMinor in axis.MinorTickValues())
                    {
                        xPos = axis.Value2Pos(xMinor);
                        string ts = xMinor.ToString();
                        float tsWidth = g.MeasureString(ts, font).Width / 2f;
                        g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
                        // A minor label is drawn when the gap to the previous minor tick is more
                        // than three half-widths, that is 1.5 label widths. Example: with 20-pixel
                        // labels (tsWidth 10), ticks at 100 and 125 are 25 apart, so the second
                        // label is skipped, and the reference still moves to 125.
                        if (xPos - minXPos > 3 * tsWidth)
                        {
                            g.DrawString(ts, font, Brushes.Black, xPos - tsWidth, m_XAxisBottom + 7);
                        }

                        // draw grid
                        if (m_ShowGrid)
                        {
                            g.DrawLine(pen, xPos, m_XAxisBottom - 1, xPos, m_XAxisTop + 1);
                        }

                        minXPos = xPos;
                    }
                }
            }

            return axis;
        }

        /// <summary>
        /// Major tick values are filter identifiers: each is cast to FilterId and labelled with its
        /// short filter text, and the x range is truncated to short for the axis.
        /// </summary>
        private Axis DrawXAxisOctaves(Graphics g)
        {
            Axis axis = new AxisOctaves((short)m_XAxisMin, (short)m_XAxisMax, m_YAxisLeft, m_YAxisRight);

            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
            {
                using (var pen = new Pen(GridColor))
                {
                    foreach (double majorValue in axis.MajorTickValues())
                    {
                        string ts = PrideRia.Domain.Filter.FilterSupport.GetShortFilterText((FilterId)majorValue);
                        SizeF tsSize = g.MeasureString(ts, font);
                        var xPos = axis.Value2Pos(majorValue);
                        g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
                        g.DrawString(ts, font, Brushes.Black, xPos - tsSize.Width / 2, m_XAxisBottom + 7);

                        // draw grid
                        if (m_ShowGrid)
                        {
                            g.DrawLine(pen, xPos, m_XAxisBottom - 1, xPos, m_XAxisTop + 1);
                        }
                    }
                }
            }

            return axis;
        }

        /// <summary>
        /// Labels major ticks like the octave axis, and adds unlabelled minor ticks 2 pixels long
        /// instead of 5.
        /// </summary>
        private Axis DrawXAxisTerts(Graphics g)
        {
            Axis axis = new AxisTerts((short)m_XAxisMin, (short)m_XAxisMax, m_YAxisLeft, m_YAxisRight);

            // draw labels
            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
            {
                using (var pen = new Pen(GridColor))
                {
                    foreach (double xMajor in axis.MajorTickValues())
                    {
                        string xLabel = PrideRia.Domain.Filter.FilterSupport.GetShortFilterText((FilterId)xMajor);
                        SizeF xLabelSize = g.MeasureString(xLabel, font);
                        int xPos = axis.Value2Pos(xMajor);
                        g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
                        g.DrawString(xLabel, font, Brushes.Black, xPos - xLabelSize.Width / 2f, m_XAxisBottom + 7);
                        if (m_ShowGrid)
                        {
                            g.DrawLine(pen, xPos, m_XAxisBottom - 1, xPos, m_XAxisTop + 1);
                        }
                    }

                    foreach (double xMinor in axis.MinorTickValues())
                    {
                        var pos = axis.Value2Pos(xMinor);
                        g.DrawLine(Pens.Black, pos, m_XAxisBottom, pos, m_XAxisBottom + 2);
                    }
                }
            }

            return axis;
        }

        /// <summary>
        /// Draws exactly like DrawXAxisOctaves; only the axis differs, because it also receives
        /// m_Weighting.
        /// </summary>
        private Axis DrawXAxisOctavesWeighted(Graphics g)
        {
            Axis axis = new AxisOctavesW((short)m_XAxisMin, (short)m_XAxisMax, m_YAxisLeft, m_YAxisRight, m_Weighting);

            // draw labels
            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
            {
                using (var pen = new Pen(GridColor))
                {
                    foreach (double majorValue in axis.MajorTickValues())
                    {
                        string ts = PrideRia.Domain.Filter.FilterSupport.GetShortFilterText((FilterId)majorValue);
                        SizeF tsSize = g.MeasureString(ts, font);
                        var xPos = axis.Value2Pos(majorValue);
                        g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
                        g.DrawString(ts, font, Brushes.Black, xPos - tsSize.Width / 2, m_XAxisBottom + 7);

                        // draw grid
                        if (m_ShowGrid)
                        {
                            g.DrawLine(pen, xPos, m_XAxisBottom - 1, xPos, m_XAxisTop + 1);
                        }
                    }
                }
            }

            return axis;
        }

        /// <summary>
        /// Draws exactly like DrawXAxisTerts, with an axis that also receives m_Weighting.
        /// </summary>
        private Axis DrawXAxisTertsWeighted(Graphics g)
        {
            Axis axis = new AxisTertsW((short)m_XAxisMin, (short)m_XAxisMax, m_YAxisLeft, m_YAxisRight, m_Weighting);

            // draw labels
            using (Font font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
            {
                using (var pen = new Pen(GridColor))
                {
                    foreach (double xMajor in axis.MajorTickValues())
                    {
                        string xLabel = PrideRia.Domain.Filter.FilterSupport.GetShortFilterText((FilterId)xMajor);
                        SizeF xLabelSize = g.MeasureString(xLabel, font);
                        int xPos = axis.Value2Pos(xMajor);
                        g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
                        g.DrawString(xLabel, font, Brushes.Black, xPos - xLabelSize.Width / 2f, m_XAxisBottom + 7);
                        if (m_ShowGrid)
                        {
                            g.DrawLine(pen, xPos, m_XAxisBottom - 1, xPos, m_XAxisTop + 1);
                        }
                    }

                    foreach (double xMinor in axis.MinorTickValues())
                    {
                        var pos = axis.Value2Pos(xMinor);
                        g.DrawLine(Pens.Black, pos, m_XAxisBottom, pos, m_XAxisBottom + 2);
                    }
                }
            }

            return axis;
        }

        /// <summary>
        /// Draws no labels or grid; for each major tick value it marks the same position, the one
        /// Value2Pos gives for half the x span.
        /// </summary>
        private Axis DrawXAxisNone(Graphics g)
        {
            Axis axis = new AxisNone((short)m_XAxisMin, (short)m_XAxisMax, m_YAxisLeft, m_YAxisRight);

            // draw labels
            foreach (double xMajor in axis.MajorTickValues())
            {
                int xPos = axis.Value2Pos((m_XAxisMax - m_XAxisMin) / 2.0);
                g.DrawLine(Pens.Black, xPos, m_XAxisBottom, xPos, m_XAxisBottom + 5);
            }

            return axis;
        }

        // Zeichnen der Y-Achse
        private void DrawYAxis(Graphics g)
        {
            // Recomputes the y range before building the axis, so every draw can move automatic
            // bounds; m_YAxis maps values onto the plot's vertical pixel span, bottom first.
            try
            {
                GetYMinMaxValues();
                m_YAxis = new AxisLinear(m_YMin, m_YMax, m_XAxisBottom, m_XAxisTop);

                using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
                {
                    foreach (double yMajor in m_YAxis.MajorTickValues())
                    {
                        // Tick text comes from a resource format string; when it ends with either
                        // of two resource strings, one trailing character is dropped.
                        string ts = string.Format(ResourceStrings.GetString(-782245124), yMajor);
                        if (ts.EndsWith(ResourceStrings.GetString(-782364333)) || ts.EndsWith(ResourceStrings.GetString(-782328156)))
                        {
                            ts = ts.Substring(0, ts.Length - 1);
                        }

                        SizeF tsSize = g.MeasureString(ts, font);
                        int yPos = m_YAxis.Value2Pos(yMajor);
                        // Labels are right-aligned 10 pixels left of the frame and vertically
                        // centred on their 5-pixel tick.
                        g.DrawString(ts, font, Brushes.Black, m_YAxisLeft - tsSize.Width - 10f, yPos - tsSize.Height / 2f);
                        g.DrawLine(Pens.Black, m_YAxisLeft - 5, yPos, m_YAxisLeft, yPos);

                        // draw grid
                        if (m_ShowGrid)
                        {
                            using (var pen = new Pen(GridColor))
                            {
                                g.DrawLine(pen, m_YAxisLeft + 1, yPos, m_YAxisRight - 1, yPos);
                            }
                        }
                    }
                }

                DrawYAxisLabel(g);
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        // x-Achsen Beschriftung
        private void DrawXAxisLabel(Graphics g)
        {
            // The title is one point larger than the tick labels and centred over the plot. It
            // sits one label height below the plot bottom, plus half of what is left of the bottom
            // margin after two label heights. Example: a bottom margin of 75 and a label height of
            // 15 put it at bottom + 15 + 22.5.
            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize + 1, FontStyle.Regular))
            {
                SizeF xLabelSize = g.MeasureString(m_XLabel, font);
                g.DrawString(m_XLabel, font, Brushes.Black, m_YAxisLeft + (m_YAxisRight - m_YAxisLeft - xLabelSize.Width) / 2f, m_XAxisBottom + xLabelSize.Height + (m_YAxisTop - 2 * xLabelSize.Height) / 2f);
            }
        }

        // y-Achsen Beschriftung
        private void DrawYAxisLabel(Graphics g)
        {
            // Rotates by -90 degrees around the plot's top-left corner, so the coordinates passed
            // to DrawString are in the rotated frame. The width of a resource sample string is
            // reserved so the title clears the tick labels, and the transform is reset afterwards
            // so later drawing is unrotated.
            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize + 1, FontStyle.Regular))
            {
                SizeF yLabelSize = g.MeasureString(m_YLabel, font);

                // Rotation der Schrift
                Matrix myMatrix = new Matrix();
                myMatrix.RotateAt(-90, new Point(m_YAxisLeft, m_XAxisTop));
                g.Transform = myMatrix;

                float yLeft = m_YAxisLeft - (m_XAxisBottom - m_XAxisTop + yLabelSize.Width) / 2f;
                float fUnitSizeW = g.MeasureString(ResourceStrings.GetString(-782351483), font).Width;
                float yTop = m_XAxisTop - yLabelSize.Height - fUnitSizeW - 10;
                g.DrawString(m_YLabel, font, Brushes.Black, yLeft, yTop);
                g.ResetTransform();
            }
        }

        // Zeichnung der Traces
        private void DrawTraces(Graphics g)
        {
            // Clips to the plot rectangle, so lines and points that DrawTraceLine and
            // DrawTracePoint leave unclamped cannot draw over the margins; the previous clip is
            // restored in finally even when a trace fails.
            var oSaveClip = g.Clip;
            g.Clip = new Region(new RectangleF(m_YAxisLeft, m_XAxisTop, (m_YAxisRight - m_YAxisLeft), (m_XAxisBottom - m_XAxisTop)));
            try
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                // Bar traces share each x slot side by side, so their count is needed before any
                // is drawn; barIdx gives each bar trace its place within the slot, while barline
                // traces get only the count.
                short numBar = 0;
                foreach (AETrace trace in m_TraceList)
                {
                    if (trace.Style == AETrace.TraceStyle.bar)
                    {
                        numBar += 1;
                    }
                }

                var barIdx = 0;
                foreach (AETrace trace in m_TraceList)
                {
                    switch (trace.Style)
                    {
                        case AETrace.TraceStyle.bar:
                            DrawTraceBar(g, trace, numBar, barIdx++);
                            break;
                        case AETrace.TraceStyle.barline:
                            DrawTraceBarLine(g, trace, numBar);
                            break;
                        case AETrace.TraceStyle.line:
                            DrawTraceLine(g, trace);
                            break;
                        case AETrace.TraceStyle.point:
                            DrawTracePoint(g, trace, m_XAxis);
                            break;
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
            finally
            {
                g.Clip = oSaveClip;
            }
        }

        /// <summary>
        /// Splits the plot width into count × numBar slots of xStep pixels, and point idx of bar
        /// trace traceIdx takes slot idx·numBar + traceIdx, whatever its x value. Example: a
        /// 600-pixel plot with 2 bar traces of 10 points gives xStep = 30, so trace 1, point 3
        /// starts 210 pixels right of the left edge.
        /// </summary>
        private void DrawTraceBar(Graphics g, AETrace trace, int numBar, int traceIdx)
        {
            try
            {
                // count is the number of data poins == number of bars to be drawn
                int count = trace.Count;
                var xStep = (float)(m_YAxisRight - m_YAxisLeft) / (count * numBar);

                // draw all bars
                for (short idx = 0; idx < trace.Count; idx++)
                {
                    if (trace[idx].valid)
                    {
                        float x = m_YAxisLeft + traceIdx * xStep + idx * numBar * xStep;
                        float xw = x + xStep; // bar width

                        // Maps y linearly onto the plot height minus one pixel and clamps it to
                        // the frame. Example: range 0 to 100, top 50, bottom 450: y = 25 gives 450
                        // − 25·399/100 = 350.25.
                        float y = (float)(m_XAxisBottom - (trace[idx].y - m_YMin) * (m_XAxisBottom - m_XAxisTop - 1) / (m_YMax - m_YMin));
                        y = Math.Max(y, m_XAxisTop);
                        y = Math.Min(y, m_XAxisBottom + 1);

                        using (var traceBrush = new SolidBrush(trace.Color))
                        {
                            // Insets each bar by one pixel on each side, so neighbouring bars keep
                            // a gap.
                            g.FillRectangle(traceBrush, x + 1, y, xw - x - 2, m_XAxisBottom - y - 1);
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        /// <summary>
        /// Draws, for each valid point, a horizontal line across the first slot of its group with
        /// the same slot width as DrawTraceBar, so it lines up with the first bar trace when both
        /// are shown.
        /// </summary>
        private void DrawTraceBarLine(Graphics g, AETrace trace, int numBar)
        {
            try
            {
                // count is the number of data pints == number of bars to be drawn
                int count = trace.Count;

                // draw all bars
                var xStep = (float)(m_YAxisRight - m_YAxisLeft) / (count * numBar);
                for (short idx = 0; idx < trace.Count; idx++)
                {
                    if (trace[idx].valid)
                    {
                        using (var tracePen = new Pen(trace.Color, trace.Width))
                        {
                            tracePen.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);
                            tracePen.DashStyle = trace.LineStyle;

                            float x = m_YAxisLeft + idx * numBar * xStep;
                            float xw = x + xStep; // bar width

                            float y = (float)(m_XAxisBottom - (trace[idx].y - m_YMin) * (m_XAxisBottom - m_XAxisTop - 1) / (m_YMax - m_YMin));
                            y = Math.Max(y, m_XAxisTop);
                            y = Math.Min(y, m_XAxisBottom + 1);

                            g.DrawLine(tracePen, x, y, xw, y);
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        /// <summary>
        /// Joins consecutive points in list order, mapping x through m_XAxis and y without
        /// clamping; the clip set in DrawTraces cuts off anything outside the plot.
        /// </summary>
        private void DrawTraceLine(Graphics g, AETrace trace)
        {
            try
            {
                using (var tracePen = new Pen(trace.Color, trace.Width))
                {
                    tracePen.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Round);
                    tracePen.DashStyle = trace.LineStyle;

                    // draw first valid point
                    short idx = 0;
                    // Skips leading invalid points; if none is valid, nothing is drawn.
                    while (idx < trace.Count && !trace[idx].valid)
                    {
                        idx++;
                    }

                    if (idx == trace.Count)
                    {
                        return; // no valid points in trace
                    }

                    float x1 = m_XAxis.Value2Pos(trace[idx].x);
                    float y1 = (float)(m_XAxisBottom - (trace[idx].y - m_YMin) * ((m_XAxisBottom - m_XAxisTop) / (m_YMax - m_YMin)));
                    // A trace of one valid point becomes a horizontal line at that point's y
                    // across the middle 90% of the plot width, since one point alone gives no
                    // segment.
                    if (trace.Count == 1)
                    {
                        x1 = m_YAxisLeft + (m_YAxisRight - m_YAxisLeft) / 20.0f;
                        float x2 = m_YAxisRight - (m_YAxisRight - m_YAxisLeft) / 20.0f;
                        g.DrawLine(tracePen, x1, y1, x2, y1);
                    }
                    else
                    {
                        for (short i = (short)(idx + 1); i < trace.Count; i++)
                        {
                            float x2 = m_XAxis.Value2Pos(trace[i].x);
                            float y2 = (float)(m_XAxisBottom - (trace[i].y - m_YMin) * (m_XAxisBottom - m_XAxisTop) / (m_YMax - m_YMin));

                            // only valid lines (not NaN) will be drawn
                            if (trace[i].valid && trace[i - 1].valid)
                            {
                                g.DrawLine(tracePen, x1, y1, x2, y2);
                            }

                            // Positions move on even over invalid points, so a gap is left on both
                            // sides of an invalid point instead of being bridged.
                            x1 = x2;
                            y1 = y2;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        /// <summary>
        /// Fills a circle of diameter trace.Width centred on each valid point; wi / 2 is integer
        /// division, so an odd width reaches one pixel further right and down.
        /// </summary>
        private void DrawTracePoint(Graphics g, AETrace trace, Axis xaxis)
        {
            try
            {
                // Durchmesser des Punktes ist die Breite des Traces

                short wi = trace.Width;
                var b = new SolidBrush(trace.Color);
                for (var idx = 0; idx < trace.Count; idx++)
                {
                    if (trace[idx].valid)
                    {
                        var x = xaxis.Value2Pos(trace[idx].x);
                        var y = (int)(m_XAxisBottom - (trace[idx].y - m_YMin) * ((m_XAxisBottom - m_XAxisTop) / (m_YMax - m_YMin)));
                        g.FillEllipse(b, x - wi / 2, y - wi / 2, wi, wi);
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        // Titel zeichnen
        private void DrawTitle(Graphics g)
        {
            // Main title at twice the graph font, centred across the whole layout rectangle and
            // vertically within the top margin, shifted 4 pixels down.
            using (var titleFont = new Font(ResourceStrings.GetString(-782348532), 2 * m_GraphFontSize, FontStyle.Regular))
            {
                SizeF titleLen1 = g.MeasureString(m_Title1, titleFont);
                var x1 = m_ClientRec.X + (m_ClientRec.Width - titleLen1.Width) / 2f;
                var y1 = m_ClientRec.Y + (m_YAxisBottom - titleLen1.Height) / 2f + 4;
                g.DrawString(m_Title1, titleFont, Brushes.Black, x1, y1);
            }

            // Subtitle in bold, right-aligned to the plot's right edge and sitting directly on top
            // of the frame.
            using (var subTitleFont = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Bold))
            {
                SizeF TitleLen2 = g.MeasureString(m_Title2, subTitleFont);
                g.DrawString(m_Title2, subTitleFont, Brushes.Black, m_YAxisRight - TitleLen2.Width, m_XAxisTop - TitleLen2.Height);
            }
        }

        // Zeichnung der Trace-Legende
        private void DrawTraceLegend(Graphics g)
        {
            // Packs labelled traces into rows no wider than the plot and draws a white framed box
            // near the bottom of the layout. It then moves m_XAxisBottom up above the box, which
            // is why DrawRect calls it before anything uses the plot bottom. Traces without a
            // label get row −1 and are left out.
            try
            {
                float[] widthSum = new float[m_TraceList.Count]; // Breite der Zeile 
                short[] rows = new short[m_TraceList.Count];     // jeder Eintrag i ist die Anzahl von Traces in Zeile i
                float fTraceLegendWidth = 0; // Breite (Laenge) der längsten Zeile

                // Ermittlung der größen
                var idx = (short)0; // Index Zeile
                var cnt = (short)0; // Anzahl der gültigen Traces/Traces mit einem Titel
                widthSum[0] = 0;
                rows[0] = 0;

                using (Font traceLenFont = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
                {
                    var traceRow = new short[m_TraceList.Count];

                    short traceWidth;
                    float tsSize;
                    for (var i = 0; i < m_TraceList.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(m_TraceList[i].Label))
                        {
                            // Determine width of all labels. Wrap labels to 
                            // multiple rows if the sum of their width exceeds
                            // the width of the frame.
                            // Thus we will have at least one row.

                            tsSize = g.MeasureString(m_TraceList[i].Label, traceLenFont).Width;
                            traceWidth = (short)(tsSize + 30); // 30: line + frame
                            // Each entry needs its label width plus 30 pixels for the line sample
                            // and spacing, and an empty row takes an entry even if it is wider
                            // than the plot. Example: a 400-pixel plot with three 150-pixel
                            // entries: the third would reach 450, so it starts row 1.
                            if (widthSum[idx] == 0 || widthSum[idx] + traceWidth < m_YAxisRight - m_YAxisLeft)
                            // same line (lines wrap at m_YAxisRight)
                            {
                                widthSum[idx] += traceWidth;
                                rows[idx] += 1;
                            }
                            else
                            // next line
                            {
                                idx += 1;
                                widthSum[idx] = traceWidth;
                                rows[idx] = 1;
                            }

                            // traceRow records each labelled trace's row, so the drawing loop can
                            // pick the entries of row k in trace-list order.
                            traceRow[i] = idx;

                            cnt += 1; // number of traces with a label

                            // Laengste Zeile mit Traces bestimmen. Traces gehen ueber mehrere Zeilen
                            // gibt es nur die Zeile 0 , so wird hier die Breite der Trace-Legende bestimmet
                            if (widthSum[idx] > fTraceLegendWidth)
                            {
                                fTraceLegendWidth = widthSum[idx];
                            }
                        }
                        else
                        {
                            traceRow[i] = -1;
                        }
                    }

                    // draw trace legend labels
                    if (cnt > 0)
                    {
                        SizeF vSize = g.MeasureString(ResourceStrings.GetString(-782245361), traceLenFont);

                        // Abstand der Umrahmung der Trace-Legende vom linken und rechten Rand des Graphen
                        // ergibt sich aus der Breite des Graphen minus der Breite der Trace-Legende, halbiert
                        float textHeight = 2 * vSize.Height;          // text height per row
                        // The box is centred horizontally and as wide as the longest row.
                        float legendWidth = (m_YAxisRight - m_YAxisLeft - fTraceLegendWidth) / 2; // offset of box from left and right margin
                        float legendLeft = m_YAxisLeft + legendWidth; // left boundary of box
                        float legendRight = m_YAxisRight - legendWidth; // right boundary of box

                        // The box bottom sits a third of the bottom margin above the layout
                        // bottom. Its height is one textHeight plus 0.75 textHeight for each extra
                        // row, where idx is the last row index.
                        float legendBottom = m_ClientRec.Y + m_ClientRec.Height - m_YAxisTop / 3.0f;
                        float legendTop = legendBottom - textHeight - idx * 0.75f * textHeight;

                        // draw rectangle for trace legend
                        g.FillRectangle(Brushes.White, legendLeft, legendTop, legendRight - legendLeft, legendBottom - legendTop);
                        g.DrawRectangle(Pens.Black, legendLeft, legendTop, legendRight - legendLeft, legendBottom - legendTop);

                        // The plot bottom is pulled up above the box by one text height and 0.8 of
                        // the bottom margin, leaving room for the x tick labels and the x title.
                        m_XAxisBottom = (short)(legendTop - vSize.Height - 0.8f * m_YAxisTop);

                        // traces shoved into the rectangle
                        for (short k = 0; k <= idx; k++)
                        {
                            // width of text displayed in the row 
                            float dTraceWidth = (legendRight - legendLeft - widthSum[k]) / (rows[k] + 1);

                            // The free width of the box in row k is split into rows[k] + 1 equal
                            // gaps around its entries. Example: a 400-pixel box whose 2 entries
                            // total 300 gets 33.3-pixel gaps before, between and after them.
                            var posX = legendLeft + dTraceWidth; // horizontal position to draw label

                            // vertical position to draw label for all traces in row k
                            float posY = legendTop + k * 0.75f * textHeight + textHeight / 2;

                            // iterate over all traces to draw the ones matching the current row
                            for (short j = 0; j < m_TraceList.Count; j++)
                            {
                                if (traceRow[j] == k && // this trace belongs to current row
                                    j < m_TraceList.Count) // valid trace
                                {
                                    // draw line
                                    using (var penLine = new Pen(m_TraceList[j].Color, 3f))
                                    {
                                        g.DrawLine(penLine, posX + 7, posY, posX + 20, posY);
                                    }

                                    // draw text
                                    SizeF textSize = g.MeasureString(m_TraceList[j].Label, traceLenFont);
                                    // The line sample runs from 7 to 20 pixels into the entry, and
                                    // the text starts at 23, raised by a quarter of textHeight.
                                    g.DrawString(m_TraceList[j].Label, traceLenFont, Brushes.Black, posX + 23, posY - textHeight / 4f);
                                    posX = posX + textSize.Width + 30 + dTraceWidth;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        // Berechnung der Anzeigebereiche und Zeichnen des Graphen
        private void DrawRect(Graphics g)
        {
            // berechnen wie viel Platz wir für die Achsenbeschriftung brauchen
            float xLabelWidth;
            // The left margin must fit the y tick labels and the rotated y title: the width of a
            // resource sample string, two text heights and 10 pixels.
            using (var font = new Font(ResourceStrings.GetString(-782348532), m_GraphFontSize, FontStyle.Regular))
            {
                xLabelWidth = g.MeasureString(ResourceStrings.GetString(-782351483), font).Width;
                xLabelWidth += 2 * g.MeasureString(ResourceStrings.GetString(-782245356), font).Height;
                xLabelWidth += 10;
            }

            // berechnen der Graphbereichs-Abstände des gesammten Plot-Bildes
            m_XAxisLeft = (short)Math.Max(0.125 * m_ClientRec.Width, xLabelWidth);  // Abstand bezogen auf Bitmapgröße
            // Margins scale with the layout: left at least 12.5%, right 5%, top 10%, bottom 12.5%.
            // Example: 800 x 600 at the origin with 70 pixels of label width gives left 100, right
            // 40, top 60 and bottom 75, so the plot spans x 100 to 760 and y 60 to 525.
            m_XAxisRight = (short)(0.05 * m_ClientRec.Width);
            m_YAxisBottom = (short)(0.1 * m_ClientRec.Height);
            m_YAxisTop = (short)(0.125 * m_ClientRec.Height);
            m_YAxisLeft = (short)(m_ClientRec.X + m_XAxisLeft);    // rechteck innerhalb des Bitmaps
            m_YAxisRight = (short)(m_ClientRec.X + m_ClientRec.Width - m_XAxisRight);
            m_XAxisBottom = (short)(m_ClientRec.Y + m_ClientRec.Height - m_YAxisTop);
            m_XAxisTop = (short)(m_ClientRec.Y + m_YAxisBottom);

            // The legend must come first because it moves m_XAxisBottom up, and the fill, axes and
            // traces all use the adjusted value.
            if (m_ShowLegend)
            {
                DrawTraceLegend(g);
            }

            var rect = new Rectangle((int)m_YAxisLeft, (int)m_XAxisTop, m_YAxisRight - m_YAxisLeft, m_XAxisBottom - m_XAxisTop);
            g.FillRectangle(Brushes.White, rect);

            DrawTitle(g);

            // DrawYAxis sets the y range and m_XAxis is stored here, and traces need both, so
            // DrawTraces runs last.
            m_XAxis = DrawXAxis(g);

            DrawYAxis(g);

            // The frame is drawn after the grids, so it covers their ends.
            g.DrawRectangle(Pens.Black, rect);

            g.SmoothingMode = SmoothingMode.AntiAlias;

            DrawTraces(g);
        }

        // Bereich berechnen
        private void GetYMinMaxValues()
        {
            // Decides the y range actually drawn. Fixed bounds apply at once, while automatic ones
            // change only after AutoScaleDelay has passed and then jump to the extremes gathered
            // since the previous change.
            try
            {
                double yMin = GetYMin();
                double yMax = GetYMax();
                // A reversed pair is swapped, and a span of 0.001 or less is widened to 0.1, so
                // the tick axis below gets a usable range.
                if (yMin > yMax)
                {
                    var temp = yMin;
                    yMin = yMax;
                    yMax = temp;
                }

                if (yMax <= (yMin + 0.001))
                {
                    yMax = yMin + 0.1;
                }

                // This axis over 0 to 1 pixels exists only to compute ticks, and automatic bounds
                // are pushed one major step past the outermost tick. Example: with ticks 10, 20,
                // 30 and 40 at step 10, the automatic range becomes 0 to 50.
                var axis = new AxisLinear(yMin, yMax, 0, 1);
                var ticks = axis.MajorTicks();
                if (ticks.Length > 0)
                {
                    if (m_YAutoMin)
                    {
                        yMin = ticks[0] - axis.MajorStepSize;
                    }

                    if (m_YAutoMax)
                    {
                        yMax = ticks[ticks.Length - 1] + axis.MajorStepSize;
                    }
                }

                if (m_YAutoHold)
                {
                    // Hold widens the range to include the extremes gathered since the last
                    // update.
                    yMin = m_YAutoHold ? Math.Min(m_YAbsMin, yMin) : yMin;
                    yMax = m_YAutoHold ? Math.Max(m_YAbsMax, yMax) : yMax;
                }

                if (!m_YAutoMin)
                {
                    m_YMin = (float)(yMin);
                }

                if (!m_YAutoMax)
                {
                    m_YMax = (float)(yMax);
                }

                // Every call feeds the accumulators, fixed bounds included.
                m_YAbsMin = Math.Min((float)yMin, m_YAbsMin);
                m_YAbsMax = Math.Max((float)yMax, m_YAbsMax);

                // With a delay of 0 this is true whenever the clock has advanced since the last
                // update, so automatic bounds follow each draw. With a delay, automatic bounds
                // stay frozen in between, even if the data leaves the drawn range.
                if (DateTime.Now > m_AutoScaleChanged.AddSeconds(m_AutoScaleDelay))
                {
                    // jeweils min und max darstellen
                    if (m_YAutoMin)
                    {
                        m_YMin = m_YAbsMin;
                    }

                    if (m_YAutoMax)
                    {
                        m_YMax = m_YAbsMax;
                    }

                    // erstelle dann wieder neue Min/Max
                    m_YAbsMin = float.MaxValue;
                    m_YAbsMax = float.MinValue;
                    m_AutoScaleChanged = DateTime.Now;
                }

                // This writes the displayed auto bounds into the public YMin/YMax. GetYMin/GetYMax fall
                // back to those values when no trace has data, so a cleared graph keeps the last
                // auto range.
                if (m_YAutoMin)
                {
                    YMin = m_YMin;
                }

                if (m_YAutoMax)
                {
                    YMax = m_YMax;
                }

                // Guards against a zero span, such as the initial 0 and 0 before any automatic
                // update, by falling back to this call's computed range.
                if (m_YMin == m_YMax)
                {
                    m_YMin = (float)yMin;
                    m_YMax = (float)yMax;
                }
            }
            catch (Exception oEx)
            {
                ExceptionHandler.HandleException(oEx);
            }
        }

        // Min aus allen Traces bestimmen falls bereich nicht fest angegeben wurde
        private double GetYMin()
        {
            // Positive infinity marks no data; when YAutoMin is off or no trace has points, the
            // YMin property is used.
            var p = double.PositiveInfinity;
            if (m_YAutoMin)
            {
                foreach (AETrace trace in m_TraceList)
                {
                    if (trace.Count > 0)
                    {
                        p = Math.Min(p, trace.MinY);
                    }
                }
            }

            if (double.IsPositiveInfinity(p))
            {
                p = YMin;
            }

            return p;
        }

        // Max aus allen Traces bestimmen falls bereich nicht fest angegeben wurde
        private double GetYMax()
        {
            // Mirrors GetYMin: negative infinity marks no data, and the YMax property is the
            // fallback.
            var p = double.NegativeInfinity;
            if (m_YAutoMax)
            {
                foreach (AETrace trace in m_TraceList)
                {
                    if (trace.Count > 0)
                    {
                        p = Math.Max(p, trace.MaxY);
                    }
                }
            }

            if (double.IsNegativeInfinity(p))
            {
                p = YMax;
            }

            return p;
        }

        // Auflösung der Abbildung anhand der Einstellungen bestimmen
        private Rectangle GetSize()
        {
            // Export size in pixels comes from the settings, defaulting to 500 x 500, and a
            // negative height means it is derived from the on-screen aspect ratio. Example: width
            // 500 with a 400 x 300 picture box gives a height of 500·300/400 = 375.
            var size = new Rectangle
            {
                Width = (int)PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782303839), 500),
                Height = (int)PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782303762), 500)
            };

            // wenn wir keine höhen Angabe haben -> wir müssen sie aus der Diagrammgröße berechnen
            if (size.Height < 0)
            {
                size.Height = size.Width * plotPicture.Height / plotPicture.Width;
            }

            return size;
        }

        // Fontgroessen zur Anzeige für die Anzeige des Graphs festlegen
        private void SetGraphFontSize()
        {
            // Screen sizes default to 8 and 16 points, and SetMetaFontSize reads the export sizes,
            // defaulting to 12 and 16; the main title is drawn at twice m_GraphFontSize.
            m_GraphFontSize = (float)PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782303946), 8F);
            m_MetaFontSize = (float)PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782303886), 16F);
        }

        // Fontgroessen zum Speichern des Graphs festlegen
        private void SetMetaFontSize()
        {
            m_GraphFontSize = (float)PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782304069), 12F);
            m_MetaFontSize = (float)PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782304235), 16F);
        }

        #endregion Methods

        #region Dispose

        /// <summary>
        /// Disposes the designer container, which owns the tooltip; the picture box is a child
        /// control and is released through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Komponenten-Designer generierter Code
        /// <summary>
        /// Designer container; the tooltip is created with it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Docked to fill the control; its Paint, MouseMove and Resize events are wired to
        /// PaintGraph, PictureBox1_MouseMove and PictureBox1_Resize.
        /// </summary>
        internal PictureBox plotPicture;
        internal ToolTip toolTip;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.plotPicture = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.plotPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // plotPicture
            // 
            this.plotPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plotPicture.ErrorImage = null;
            this.plotPicture.InitialImage = null;
            this.plotPicture.Location = new System.Drawing.Point(0, 0);
            this.plotPicture.Name = ResourceStrings.GetString(-782245347);
            this.plotPicture.Size = new System.Drawing.Size(287, 218);
            this.plotPicture.TabIndex = 2;
            this.plotPicture.TabStop = false;
            this.plotPicture.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintGraph);
            this.plotPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBox1_MouseMove);
            this.plotPicture.Resize += new System.EventHandler(this.PictureBox1_Resize);
            // 
            // AEGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plotPicture);
            this.Name = ResourceStrings.GetString(-782245331);
            this.Size = new System.Drawing.Size(287, 218);
            ((System.ComponentModel.ISupportInitialize)(this.plotPicture)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
