using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.IO;
using IxvoRix;
using PrideRia.Domain;
using PrideRia.Services;

/// <summary>
/// Toon een frequentie-analyse (kubus-analyse) van het audiobestand.
/// </summary>
internal sealed class WaveformForm : Form
{
    #region Private fields

    /// <summary>
    /// Het referentieobject naar wav.
    /// </summary>
    private clsWave oWav;

    /// <summary>
    /// Eerste sample van het te tekenen audiosegment.
    /// </summary>
    private int lngSample;

    /// <summary>
    /// Aantal samples dat we met deze gegevens gaan tekenen.
    /// </summary>
    private int lngSamples;

    /// <summary>
    /// De frequentie-analyse van hele audiobestand (of een deel ervan).
    /// </summary>
    private Waterfall oWaterfall;

    /// <summary>
    /// True als er een datadplaatje van het laatste waterval-overview bestaat.
    /// </summary>
    private bool blnUpTodate;

    /// <summary>
    /// True als het waterval-overview getekend wordt.
    /// </summary>
    private bool blnWorking;

    /// <summary>
    /// True zolang het venster herschaald wordt.
    /// </summary>
    private bool blnResizing;

    /// <summary>
    /// True zolang het Form nog aan het opstarten is.
    /// </summary>
    private bool blnClosing;

    /// <summary>
    /// Deze worker wordt gebruikt voor het op de achtergrond tekenen waterval-overview.
    /// </summary>
    private BackgroundWorker wrkWorker;

    /// <summary>
    /// Handler voor oWav.WaveChange, bewaard om weer af te kunnen melden.
    /// </summary>
    private EventHandler oOnWavChanged;

    /// <summary>
    /// Handler voor oWav.WaveExit, bewaard om weer af te kunnen melden.
    /// </summary>
    private EventHandler oOnWavExit;

    #endregion

    #region Controls

    private System.ComponentModel.IContainer components;
    internal ToolStripButton settingsButton;
    internal ToolTip hintToolTip;
    internal ToolStripButton spacerButton;
    internal ImageList lightImageList;
    internal ToolStripButton channelRightButton;
    internal PrintDocument documentToPrint;
    internal ImageList darkImageList;
    internal PictureBox waveformBox;
    internal ToolStripButton channelLeftButton;
    internal PrintDialog printDialogBox;
    internal ToolStripButton unusedButton;
    internal ToolStripProgressBar progressBar;
    internal ToolStripButton printButton;
    internal ToolStripStatusLabel progressLabel;
    internal ToolStripStatusLabel infoLabel;
    internal StatusStrip statusBar;
    internal ToolStripButton copyButton;
    internal ToolStrip toolBar;
    internal ImageList toolImageList;
    internal ToolStripButton closeButton;
    internal HelpProvider helpLookup;

    #endregion

    #region Constructor

    /// <summary>
    /// Toon een frequentie-analyse (kubus-analyse) van het audiobestand.
    /// </summary>
    /// <param name="oWav">Het referentieobject naar wav.</param>
    /// <param name="lngSample">Eerste sample van het te tekenen audiosegment.</param>
    /// <param name="lngSamples">Aantal samples dat we met deze gegevens gaan tekenen.</param>
    internal WaveformForm(clsWave oWav, int lngSample, int lngSamples)
    {
        // Onthoud dat we aan het opstarten zijn.
        this.blnClosing = true;

        // Maak eerst de controls aan.
        this.InitializeComponent();

        // Ken de globale velden toe.
        this.oWav = oWav;
        // The segment is applied to the Waterfall in InitializeWaterfall, also after a WaveChange.
        this.lngSample = lngSample;
        this.lngSamples = lngSamples;

        // Bereid de waterval voor.
        this.oOnWavChanged = new EventHandler(this.OnWavChanged);
        // The handlers are created once here so the same instances can be added and removed later.
        this.oOnWavExit = new EventHandler(this.OnWavExit);
    }

    #endregion

    #region Events

    /// <summary>
    /// Initialiseer de Form.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
        try
        {
            // Vul een aantal globale velden.
            this.blnUpTodate = false;
            // Both flags start false, so the first DrawWaterfall call actually starts a worker.
            this.blnWorking = false;

            // In mono-files is er weinig anders te doen dan Left te selecteren.
            if (this.oWav.AudioFile.Channels > 1)
                this.channelRightButton.Enabled = true;

            // Verplaats het waterval-overview omlaag tot net onder de toolstrip.
            this.waveformBox.Top = this.toolBar.Height;

            // Meld me aan voor de events in oWav.
            this.oWav.WaveChange += this.oOnWavChanged;
            // The stored handler instances are removed again in OnFormClosed.
            this.oWav.WaveExit += this.oOnWavExit;

            // Initialiseer de waterval.
            this.InitializeWaterfall();

            // Teken dit overview.
            this.Refresh_Waterfall();
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Alle initialisaties zijn klaar en het overview wordt getoond.
    /// </summary>
    private void OnShown(object sender, EventArgs e)
    {
        try
        {
            // De initialisaties zijn klaar. Nu moet het overview geladen worden.
            this.blnClosing = false;
            // OnLoad already started a calculation. The StopWorker inside Refresh_Waterfall
            // cancels it, and because blnUpTodate is still false, a new one starts.
            this.Refresh_Waterfall();
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Dit form kan niet afgesloten worden zolang het overview berekend wordt.
    /// </summary>
    private void OnClosing(object sender, FormClosingEventArgs e)
    {
        // Dit form kan alleen afgesloten worden als we niet bezig zijn met tekenen.
        e.Cancel = this.blnWorking;
    }

    /// <summary>
    /// Het form is gesloten: ruim de waterval op en meld je af bij oWav.
    /// </summary>
    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        try
        {
            // OnClosing cancels the close while blnWorking is true, so normally no worker is still
            // using the Waterfall when it is disposed here.
            this.CleanUp();
            // oWav is set to null after unsubscribing, so a second pass cannot unsubscribe again
            // or touch the file object.
            if (this.oWav != null)
            {
                this.oWav.WaveChange -= this.oOnWavChanged;
                this.oWav.WaveExit -= this.oOnWavExit;
                this.oWav = null;
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Sluit het venster.
    /// </summary>
    private void frmWaterfall_Close(object sender, EventArgs e)
    {
        // Close vuurt het Closing-event. Hoef ik geen code te schrijven.
        this.Close();
    }

    /// <summary>
    /// Herteken het waterval-overview als het window herschaald is.
    /// </summary>
    private void OnResize(object sender, EventArgs e)
    {
        try
        {
            // Setting Height or Width below raises Resize again, and blnResizing stops that
            // re-entry. blnClosing stays true until OnShown, so no calculation starts from a
            // resize during startup. While minimized the client area is tiny, so nothing is
            // recalculated.
            if (this.WindowState != FormWindowState.Minimized && !this.blnResizing && !this.blnClosing)
            {
                this.blnResizing = true;

                // Houd een minimale grootte aan.
                if (this.Height < 200)
                    this.Height = 200;
                if (this.Width < 200)
                    this.Width = 200;

                // Pas het overview aan de nieuwe grootte aan.
                this.waveformBox.Width = this.ClientRectangle.Width;
                // The picture box gets the client area minus the tool strip and the status strip.
                // With the designer sizes that is 488 - 34 - 22 = 432.
                this.waveformBox.Height = this.ClientRectangle.Height - this.toolBar.Height - this.statusBar.Height;

                // Bereken het overview opnieuw.
                this.StopWorker();
                // StopWorker must come first: DrawWaterfall only starts a new worker when
                // blnWorking is false.
                this.blnUpTodate = false;
                this.Refresh_Waterfall();
                this.blnResizing = false;
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
        finally
        {
            // Resetting in finally keeps later resizes working even if the recalculation throws.
            this.blnResizing = false;
        }
    }

    /// <summary>
    /// Met een druk op de toets ESC sluiten we af, met CTRL+C kopieren we het overview
    /// naar het Clipboard en met CTRL+P drukken we het overview af.
    /// </summary>
    private void OnKeypress(object sender, KeyPressEventArgs e)
    {
        try
        {
            // KeyChar 3 is Ctrl+C, 16 is Ctrl+P and 27 is Esc as ASCII control characters.
            if (e.KeyChar == 3)
            {
                // Kopieer het waterval-plaatje naar het Clipboard.
                this.btnCopy_Click(sender, e);
                e.Handled = true;
            }
            else if (e.KeyChar == 16)
            {
                // Druk het waterval-plaatje af.
                this.btnPrint_Click(sender, e);
                e.Handled = true;
            }
            else if (e.KeyChar == 27)
            {
                // Met een druk op de toets ESC sluit het Window.
                this.Close();
                e.Handled = true;
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    #endregion

    #region Form button events

    /// <summary>
    /// Kopieer het waterval-overview naar het Clipboard.
    /// </summary>
    private void btnCopy_Click(object sender, EventArgs e)
    {
        // Kopieer de foto (indien mogelijk).
        try
        {
            // WaitHandle performs the licence check; its argument is not used.
            if (this.WaitHandle(200))
            {
                // The bitmap has the picture box's client size. Format24bppRgb has no alpha, so it
                // is filled white first.
                using (Bitmap picBitmap = new Bitmap(this.waveformBox.ClientSize.Width, this.waveformBox.ClientSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    using (Graphics objGraphics = Graphics.FromImage((Image)picBitmap))
                    {
                        // We hebben ruimte gemaakt voor het raster en de tabel. Die willen we ook kopieren
                        // en daarom mogen we de hele oppervlakte vullen.
                        GraphicsUnit unit = GraphicsUnit.Pixel;
                        // With GraphicsUnit.Pixel the bounds cover the whole bitmap.
                        RectangleF rectangle = picBitmap.GetBounds(ref unit);
                        using (SolidBrush songBrush = new SolidBrush(Color.White))
                        {
                            objGraphics.FillRectangle(songBrush, rectangle);
                        }

                        // Teken het overview.
                        this.DrawWaterfallImage(objGraphics);
                    }

                    // Stop de informatie in het Clipboard.
                    Clipboard.SetImage((Image)picBitmap);
                }
            }
            else
            {
                // De licentie staat deze actie niet toe.
                LicenseMenu.ShowUnregisteredError();
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Druk het frequentie-overzicht af.
    /// </summary>
    private void btnPrint_Click(object sender, EventArgs e)
    {
        // Kopieer het TF-plaatje naar de printer.
        this.PrintWaterfall();
    }

    /// <summary>
    /// Kies het linkerkanaal.
    /// </summary>
    private void btnLeft_Click(object sender, EventArgs e)
    {
        // Ken het linkerkanaal toe.
        this.LoadChannel(0);
    }

    /// <summary>
    /// Kies het rechterkanaal.
    /// </summary>
    private void btnRight_Click(object sender, EventArgs e)
    {
        // Ken het rechterkanaal toe.
        this.LoadChannel(1);
    }

    /// <summary>
    /// Open de instellingen van de waterval.
    /// </summary>
    private void btnMode_Click(object sender, EventArgs e)
    {
        // Stel eerst maar eens de vraag.
        this.AskForSpeechSong();
    }

    /// <summary>
    /// Een klik op de voortgangslabel stopt de berekening.
    /// </summary>
    private void progressLabel_Click(object sender, EventArgs e)
    {
        // StopWorker does nothing when no calculation is running.
        this.StopWorker();
    }

    #endregion

    #region Form printing

    /// <summary>
    /// Teken het overview in het beeldvlak.
    /// </summary>
    private void OnPaint(object sender, PaintEventArgs e)
    {
        // Teken het overview.
        this.DrawWaterfallImage(e.Graphics);
    }

    /// <summary>
    /// Tekenen de hele surface (de PrintDocument dus).
    /// </summary>
    private void OnPrintPage(object sender, PrintPageEventArgs e)
    {
        try
        {
            // Maak de Bitmapitem aan waar we kunnen tekenen.
            using (System.Drawing.Bitmap oBitmap = new System.Drawing.Bitmap(this.waveformBox.ClientSize.Width, this.waveformBox.ClientSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                // The same steps as copying: a white 24-bit bitmap the size of the picture box,
                // with the waterfall drawn on top.
                using (Graphics objGraphics = Graphics.FromImage((Image)oBitmap))
                {
                    // We hebben ruimte gemaakt voor het raster en de tabel. Die willen we ook afdrukken
                    // en daarom mogen we de hele oppervlakte vullen.
                    GraphicsUnit unit = GraphicsUnit.Pixel;
                    RectangleF rectangle = oBitmap.GetBounds(ref unit);
                    using (SolidBrush songBrush = new SolidBrush(Color.White))
                    {
                        objGraphics.FillRectangle(songBrush, rectangle);
                    }

                    // Teken het overview in het Bitmap-object.
                    this.DrawWaterfallImage(objGraphics);
                }

                // Druk het overview af op de printer.
                e.Graphics.DrawImage((Image)oBitmap, e.MarginBounds);
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    #endregion

    #region Form local procedures

    /// <summary>
    /// Initialiseer de waterval en laad de instellingen.
    /// </summary>
    private void InitializeWaterfall()
    {
        try
        {
            // Initialiseer de Waterval.
            this.oWaterfall = new Waterfall(this.oWav.AudioFile, 10, 10);

            // Laad de instellingen van de waterval.
            using (WaterfallSettingsForm aoSettings = new WaterfallSettingsForm(this.oWaterfall, this.oWav.AudioFile.SampleRate))
            {
                // The settings form is used here only to load the stored settings into oWaterfall.
                // It is disposed without being shown.
                aoSettings.LoadSettings();
            }

            // Beperk de waterval tot het gekozen audiosegment.
            this.oWaterfall.StartSample = this.lngSample;
            this.oWaterfall.SampleCount = this.lngSamples;
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// De waterval-informatie wordt in een worker op de achtergrond berekend.
    /// </summary>
    private void DrawWaterfall()
    {
        try
        {
            // Begin alleen als het overview verouderd is en er nog niet gerekend wordt.
            if (this.blnUpTodate == false && this.blnWorking == false)
            {
                // Onthoud dat we bezig zijn met rekenen.
                this.blnWorking = true;

                // Toon de voortgang in de statusbalk.
                this.progressLabel.Enabled = true;
                // The label is enabled only while working, so clicking it can stop the
                // calculation.
                this.progressLabel.Text = "Initializing";
                this.infoLabel.Text = "Window is waiting for computation of waterfall";
                this.progressBar.Value = 0;

                // Bereken de waterval op de achtergrond.
                this.wrkWorker = new BackgroundWorker();

                // Configureer de worker met de mogelijkheid progres te melden en te annuleren.
                this.wrkWorker.WorkerReportsProgress = true;
                this.wrkWorker.WorkerSupportsCancellation = true;

                // Meld me aan voor de events.
                this.wrkWorker.ProgressChanged += delegate(object sender2, ProgressChangedEventArgs e2)
                {
                    // ProgressChanged is raised on the UI thread, so the progress bar can be
                    // updated directly.
                    WinFormSupport.UpdateProgressBar(this.progressBar, e2.ProgressPercentage);
                };
                // Completion, including cancellation and errors, always goes through
                // OnWorkerComplete.
                this.wrkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkerComplete);
                this.wrkWorker.DoWork += delegate(object sender3, DoWorkEventArgs e3)
                {
                    // Cancellation is checked only between slices, so a cancel takes effect once
                    // the current CalculateSlice returns. Progress is 100 * intSlice / SliceCount:
                    // with 40 slices, slice 10 reports 25. The last report is 100 * 39 / 40 = 97,
                    // so the bar never reaches 100 from here.
                    for (int intSlice = 0; (intSlice < this.oWaterfall.SliceCount && this.wrkWorker.CancellationPending == false); intSlice++)
                    {
                        // Waterval!
                        this.oWaterfall.CalculateSlice((short)intSlice);

                        // Meld het progres.
                        this.wrkWorker.ReportProgress(100 * intSlice / this.oWaterfall.SliceCount);
                    }

                    // Als de opdracht is afgebroken, laat dat dan blijken.
                    if (this.wrkWorker.CancellationPending == true)
                        e3.Cancel = true;
                    else
                        this.blnUpTodate = true;
                };

                // Begin met tekenen.
                this.wrkWorker.RunWorkerAsync();
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Ruim het werk op dat de worker verricht heeft.
    /// </summary>
    private void OnWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
    {
        // Als er een fout is opgetreden, meld dat dan nu.
        if (e.Error != null)
            ExceptionHandler.HandleException(e.Error);

        // Vraag het beeld opnieuw op.
        if (e.Cancelled == false)
            this.waveformBox.Refresh();

        // De worker doet het niet meer en we kunnen de statusbalk vrijgeven.
        this.progressLabel.Enabled = false;
        this.progressLabel.Text = string.Empty;
        this.progressBar.Value = 0;
        // blnWorking is cleared last, so StopWorker only stops waiting after the status bar has
        // been reset.
        this.blnWorking = false;
    }

    /// <summary>
    /// Stop met de inspanningen van de werker.
    /// </summary>
    private void StopWorker()
    {
        // Stop als de worker-thread actief is.
        if (this.blnWorking == true)
        {
            // Annuleer het werk van de worker en wacht synchroon tot de operatie is voldaan.
            this.wrkWorker.CancelAsync();
            // OnWorkerComplete is the only place that clears blnWorking. It runs on the UI thread
            // through the message loop, so this wait has to pump messages. Without DoEvents the
            // loop would never end.
            while (this.blnWorking == true)
            {
                // Wacht 100 ms en laat de gui even inspanning leveren.
                Thread.Sleep(100);
                // DoEvents can also run other queued UI events, such as clicks, key presses and
                // resizes, while we wait here.
                Application.DoEvents();
            }
        }
    }

    /// <summary>
    /// Kopieer het opgevraagde Waterfall-overview naar een Graphic-object.
    /// </summary>
    /// <param name="objGraphic">Waar kopieren we het overview heen?</param>
    private void DrawWaterfallImage(Graphics objGraphic)
    {
        // Bereid de resources voor.
        try
        {
            // Pas als het overview klaar is gaan we kopieren.
            if (this.blnUpTodate == true)
            {
                // Verander eerst de titel van het waterval-overview.
                if (this.oWaterfall.Type == Waterfall.WfType.SameSpeaker || this.oWaterfall.Type == Waterfall.WfType.Unknown)
                    this.Text = "Waterfall of " + Path.GetFileName(this.oWav.AudioFile.FileName);
                else
                    this.Text = "Delta-frequency screen of " + Path.GetFileName(this.oWav.AudioFile.FileName);

                // Meld in de statusbalk hoe het overview getoond wordt.
                this.infoLabel.Text = "Using copy method blt to show waterfall";

                // Bepaal eerst maar eens de achtergrondkleuren.
                short intColors = this.oWaterfall.Colors;
                // Values 1 and 2 give the same colours. Any other value leaves the previous
                // colours in place.
                switch (intColors)
                {
                    case 0:
                        this.waveformBox.BackColor = Color.Black;
                        this.waveformBox.ForeColor = Color.White;
                        break;
                    case 1:
                        this.waveformBox.BackColor = Color.White;
                        this.waveformBox.ForeColor = Color.Black;
                        break;
                    case 2:
                        this.waveformBox.BackColor = Color.White;
                        this.waveformBox.ForeColor = Color.Black;
                        break;
                }

                // Wis het beeldvlak.
                using (SolidBrush songBrush = new SolidBrush(this.waveformBox.BackColor))
                {
                    objGraphic.FillRectangle(songBrush, this.waveformBox.ClientRectangle);
                }

                // Teken het overview in het Bitmap-object.
                this.oWaterfall.Draw(objGraphic.GetHdc(), this.waveformBox.ClientRectangle.Width, this.waveformBox.ClientRectangle.Height);
                // Every GetHdc must be matched by ReleaseHdc before the Graphics object is used
                // again.
                objGraphic.ReleaseHdc();

                // We are ready!
                this.infoLabel.Text = "Ready";
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Herbereken de huidige waterval zonder herinitialisatie.
    /// </summary>
    private void Refresh_Waterfall()
    {
        try
        {
            // Stop eerst de werker-thread als het proces nog niet is afgelopen.
            this.StopWorker();

            // Teken het overview opnieuw.
            this.DrawWaterfall();

            // Ververs het overview.
            this.waveformBox.Refresh();
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Druk het frequentie-overzicht af.
    /// </summary>
    private void PrintWaterfall()
    {
        try
        {
            // Ga alleen verder als de licentie het afdrukken toestaat.
            if (this.WaitHandle(200))
            {
                // Configureer het printer-object.
                this.printDialogBox.UseEXDialog = true;
                this.printDialogBox.AllowCurrentPage = false;
                this.printDialogBox.AllowPrintToFile = true;
                this.printDialogBox.AllowSelection = false;
                this.printDialogBox.AllowSomePages = false;
                this.printDialogBox.ShowNetwork = true;
                this.printDialogBox.Document = this.documentToPrint;

                // Ga alleen verder als het acceptabel is.
                if (this.printDialogBox.ShowDialog() == DialogResult.OK)
                {
                    // Meld de printer aan.
                    PrintPageEventHandler objOnPrintPage = new PrintPageEventHandler(this.OnPrintPage);
                    // The handler is attached per print job and detached afterwards, so repeated
                    // prints don't stack handlers.
                    this.documentToPrint.PrintPage += objOnPrintPage;
                    this.documentToPrint.DocumentName = "WAVESURFER: " + this.Text;

                    // Voer de printopdracht uit; de printer maakt zelf het aantal opgegeven kopieen.
                    this.documentToPrint.Print();

                    // Maak de printer los.
                    this.documentToPrint.PrintPage -= objOnPrintPage;
                }
            }
            else
            {
                // De licentie staat deze actie niet toe.
                LicenseMenu.ShowUnregisteredError();
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Toon de instellingen van de waterval en teken opnieuw als ze gewijzigd zijn.
    /// </summary>
    private void AskForSpeechSong()
    {
        try
        {
            // Start het venster met de instellingen van de waterval.
            using (WaterfallSettingsForm objVorm = new WaterfallSettingsForm(this.oWaterfall, this.oWav.AudioFile.SampleRate))
            {
                // Als informatie gewijzigd is, tekenen we alles opnieuw.
                if (objVorm.ShowDialog() == DialogResult.OK)
                {
                    // Hertekenen met de nieuwe configureratie.
                    this.blnUpTodate = false;
                    this.Refresh_Waterfall();
                }
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Maak alle gegevens beschikbaar voor omzetting naar een nieuw kanaal en start het proces hierna.
    /// </summary>
    /// <param name="shtChannel">0 voor linkerkanaal, 1 voor rechterkanaal.</param>
    private void LoadChannel(short shtChannel)
    {
        try
        {
            // Ken de nieuwe parameterinformatie toe.
            if (this.oWaterfall.Channel != shtChannel)
            {
                // Zet de knoppen goed.
                this.channelLeftButton.Checked = Convert.ToBoolean(shtChannel == 0);
                this.channelRightButton.Checked = Convert.ToBoolean(shtChannel == 1);

                // Vervang de iconen.
                if (shtChannel == 0)
                {
                    // The light image list marks the selected channel; the other button gets the
                    // normal toolbar image.
                    this.channelLeftButton.Image = this.lightImageList.Images[ResourceStrings.GetString(-782346405)];
                    this.channelRightButton.Image = this.toolImageList.Images[ResourceStrings.GetString(-782346390)];
                }
                else
                {
                    this.channelLeftButton.Image = this.toolImageList.Images[ResourceStrings.GetString(-782346405)];
                    this.channelRightButton.Image = this.lightImageList.Images[ResourceStrings.GetString(-782346390)];
                }

                // Vervang het kanaal en teken opnieuw.
                this.oWaterfall.Channel = shtChannel;
                // Clearing blnUpTodate is needed; otherwise DrawWaterfall would skip the new
                // calculation.
                this.blnUpTodate = false;
                this.Refresh_Waterfall();
            }
        }
        catch (Exception StandardErrorInfo)
        {
            // Verwerk de foutmelding.
            ExceptionHandler.HandleException(StandardErrorInfo);
        }
    }

    /// <summary>
    /// Geef het Waterfall-object vrij.
    /// </summary>
    private void CleanUp()
    {
        // Maak het Waterfall-object los.
        if (this.oWaterfall != null)
        {
            // Maak de Waterfall-class los.
            this.oWaterfall.Dispose();
            this.oWaterfall = null;
        }
    }

    #endregion

    #region Wav events

    /// <summary>
    /// Data van het audiobestand zijn veranderd. Alles opnieuw opvragen.
    /// </summary>
    private void OnWavChanged(object sender, EventArgs e)
    {
        // Stop de berekening en bouw de waterval opnieuw op.
        this.StopWorker();
        // The worker is stopped first because it uses oWaterfall, which CleanUp disposes.
        this.CleanUp();
        this.blnUpTodate = false;
        // The Waterfall is rebuilt with the stored segment from lngSample and lngSamples.
        this.InitializeWaterfall();
        this.Refresh_Waterfall();
    }

    /// <summary>
    /// Sluit het venster af.
    /// </summary>
    private void OnWavExit(object sender, EventArgs e)
    {
        // Sluit het form netjes af.
        this.StopWorker();
        // StopWorker first, because OnClosing would cancel the close while blnWorking is still
        // true.
        this.Close();
    }

    #endregion

    #region Internal procedures

    /// <summary>
    /// Controleer of de licentie deze actie toestaat.
    /// </summary>
    /// <param name="timeout">Wordt niet gebruikt.</param>
    private bool WaitHandle(short timeout)
    {
        bool blnReturn = false;

        // Weiger als de controle al eerder mislukt is.
        if (ProtectionGuard.GetVerified())
        {
            // Once a failed check has been recorded, every later call returns false without
            // checking again.
            blnReturn = false;
        }
        else
        {
            // Enter and Exit bracket the registration check. An exception in between skips Exit.
            slocker.Instance().Enter();

            // Controleer de registratie of probeer de licentie te activeren.
            if (ProtectionGuard.ValidateRegistration(false))
                blnReturn = ProtectionGuard.IsStateActive();
            else if (ProtectionGuard.ActivateLicense())
                blnReturn = ProtectionGuard.IsActivated();

            // Geef de resource weer vrij.
            slocker.Instance().Exit();

            // Als er niets gelukt is dan moeten we dat onthouden.
            if (!blnReturn)
                ProtectionGuard.SetVerifiedState(true);
        }

        // True only when registration or activation succeeded in this call.
        return blnReturn;
    }

    /// <summary>
    /// Wis de resources van dit Form.
    /// </summary>
    /// <param name="disposing">True om de resources te wissen.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        if (disposing == true)
        {
            // CleanUp checks for null, so running it both here and from OnFormClosed is harmless.
            this.CleanUp();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Designer

    /// <summary>
    /// Maak de controls van dit Form aan.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaveformForm));
        this.settingsButton = new ToolStripButton();
        this.hintToolTip = new ToolTip(this.components);
        this.spacerButton = new ToolStripButton();
        this.lightImageList = new ImageList(this.components);
        this.channelRightButton = new ToolStripButton();
        this.documentToPrint = new PrintDocument();
        this.darkImageList = new ImageList(this.components);
        this.waveformBox = new PictureBox();
        this.channelLeftButton = new ToolStripButton();
        this.printDialogBox = new PrintDialog();
        this.unusedButton = new ToolStripButton();
        this.progressBar = new ToolStripProgressBar();
        this.printButton = new ToolStripButton();
        this.progressLabel = new ToolStripStatusLabel();
        this.infoLabel = new ToolStripStatusLabel();
        this.statusBar = new StatusStrip();
        this.copyButton = new ToolStripButton();
        this.toolBar = new ToolStrip();
        this.toolImageList = new ImageList(this.components);
        this.closeButton = new ToolStripButton();
        this.helpLookup = new HelpProvider();
        ((System.ComponentModel.ISupportInitialize)(this.waveformBox)).BeginInit();
        this.statusBar.SuspendLayout();
        this.toolBar.SuspendLayout();
        this.SuspendLayout();
        //
        // settingsButton
        //
        this.settingsButton.AutoSize = false;
        this.settingsButton.ImageKey = ResourceStrings.GetString(-782341878);
        this.settingsButton.ImageScaling = ToolStripItemImageScaling.None;
        this.settingsButton.Name = ResourceStrings.GetString(-782341871);
        this.settingsButton.Size = new Size(31, 31);
        this.settingsButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.settingsButton.ToolTipText = ResourceStrings.GetString(-782346338);
        this.settingsButton.Click += new EventHandler(this.btnMode_Click);
        //
        // spacerButton
        //
        this.spacerButton.AutoSize = false;
        this.spacerButton.AutoToolTip = false;
        this.spacerButton.DisplayStyle = ToolStripItemDisplayStyle.None;
        this.spacerButton.Enabled = false;
        this.spacerButton.ImageTransparentColor = Color.Magenta;
        this.spacerButton.Name = ResourceStrings.GetString(-782341855);
        this.spacerButton.Size = new Size(10, 31);
        this.spacerButton.Text = ResourceStrings.GetString(-782341855);
        //
        // lightImageList
        //
        this.lightImageList.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346480));
        this.lightImageList.TransparentColor = Color.Fuchsia;
        this.lightImageList.Images.SetKeyName(0, ResourceStrings.GetString(-782346455));
        this.lightImageList.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
        this.lightImageList.Images.SetKeyName(2, ResourceStrings.GetString(-782346409));
        this.lightImageList.Images.SetKeyName(3, ResourceStrings.GetString(-782346405));
        this.lightImageList.Images.SetKeyName(4, ResourceStrings.GetString(-782346390));
        this.lightImageList.Images.SetKeyName(5, string.Empty);
        //
        // channelRightButton
        //
        this.channelRightButton.AutoSize = false;
        this.channelRightButton.Enabled = false;
        this.channelRightButton.ImageKey = ResourceStrings.GetString(-782346390);
        this.channelRightButton.ImageScaling = ToolStripItemImageScaling.None;
        this.channelRightButton.Name = ResourceStrings.GetString(-782341832);
        this.channelRightButton.Size = new Size(31, 31);
        this.channelRightButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.channelRightButton.ToolTipText = ResourceStrings.GetString(-782341814);
        this.channelRightButton.Click += new EventHandler(this.btnRight_Click);
        //
        // darkImageList
        //
        this.darkImageList.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346573));
        this.darkImageList.TransparentColor = Color.FromArgb(255, 0, 255);
        this.darkImageList.Images.SetKeyName(0, ResourceStrings.GetString(-782346455));
        this.darkImageList.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
        this.darkImageList.Images.SetKeyName(2, ResourceStrings.GetString(-782346409));
        this.darkImageList.Images.SetKeyName(3, ResourceStrings.GetString(-782346405));
        this.darkImageList.Images.SetKeyName(4, ResourceStrings.GetString(-782346390));
        this.darkImageList.Images.SetKeyName(5, ResourceStrings.GetString(-782341878));
        //
        // waveformBox
        //
        this.waveformBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.waveformBox.Location = new Point(0, 37);
        this.waveformBox.Margin = new Padding(0);
        this.waveformBox.Name = ResourceStrings.GetString(-782346993);
        this.waveformBox.Size = new Size(560, 426);
        this.waveformBox.TabIndex = 7;
        this.waveformBox.TabStop = false;
        this.waveformBox.Paint += new PaintEventHandler(this.OnPaint);
        //
        // channelLeftButton
        //
        this.channelLeftButton.AutoSize = false;
        this.channelLeftButton.Checked = true;
        this.channelLeftButton.CheckState = CheckState.Checked;
        this.channelLeftButton.Image = (Image)resources.GetObject(ResourceStrings.GetString(-782341795));
        this.channelLeftButton.ImageScaling = ToolStripItemImageScaling.None;
        this.channelLeftButton.Name = ResourceStrings.GetString(-782341783);
        this.channelLeftButton.Size = new Size(31, 31);
        this.channelLeftButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.channelLeftButton.ToolTipText = ResourceStrings.GetString(-782349176);
        this.channelLeftButton.Click += new EventHandler(this.btnLeft_Click);
        //
        // unusedButton
        //
        this.unusedButton.AutoSize = false;
        this.unusedButton.AutoToolTip = false;
        this.unusedButton.DisplayStyle = ToolStripItemDisplayStyle.None;
        this.unusedButton.Enabled = false;
        this.unusedButton.ImageTransparentColor = Color.Magenta;
        this.unusedButton.Name = ResourceStrings.GetString(-782346812);
        this.unusedButton.Size = new Size(10, 31);
        this.unusedButton.Text = ResourceStrings.GetString(-782346812);
        //
        // progressBar
        //
        this.progressBar.Name = ResourceStrings.GetString(-782346258);
        this.progressBar.Size = new Size(150, 16);
        this.progressBar.Step = 1;
        this.progressBar.Style = ProgressBarStyle.Continuous;
        //
        // printButton
        //
        this.printButton.AutoSize = false;
        this.printButton.ImageKey = ResourceStrings.GetString(-782346409);
        this.printButton.ImageScaling = ToolStripItemImageScaling.None;
        this.printButton.Name = ResourceStrings.GetString(-782346848);
        this.printButton.Size = new Size(31, 31);
        this.printButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.printButton.ToolTipText = ResourceStrings.GetString(-782346832);
        this.printButton.Click += new EventHandler(this.btnPrint_Click);
        //
        // progressLabel
        //
        this.progressLabel.AutoSize = false;
        this.progressLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
        this.progressLabel.BorderStyle = Border3DStyle.RaisedInner;
        this.progressLabel.Enabled = false;
        this.progressLabel.Margin = new Padding(0);
        this.progressLabel.Name = ResourceStrings.GetString(-782346284);
        this.progressLabel.Size = new Size(67, 22);
        this.progressLabel.Click += new EventHandler(this.progressLabel_Click);
        //
        // infoLabel
        //
        this.infoLabel.AutoSize = false;
        this.infoLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
        this.infoLabel.BorderStyle = Border3DStyle.SunkenOuter;
        this.infoLabel.Margin = new Padding(0);
        this.infoLabel.Name = ResourceStrings.GetString(-782346490);
        this.infoLabel.Size = new Size(344, 22);
        this.infoLabel.Spring = true;
        this.infoLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // statusBar
        //
        this.statusBar.Font = new Font(ResourceStrings.GetString(-782348532), 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.statusBar.Items.AddRange(new ToolStripItem[] { this.progressLabel, this.progressBar, this.infoLabel });
        this.statusBar.Location = new Point(0, 466);
        this.statusBar.Name = ResourceStrings.GetString(-782346299);
        this.statusBar.Size = new Size(560, 22);
        this.statusBar.TabIndex = 6;
        //
        // copyButton
        //
        this.copyButton.AutoSize = false;
        this.copyButton.ImageKey = ResourceStrings.GetString(-782346435);
        this.copyButton.ImageScaling = ToolStripItemImageScaling.None;
        this.copyButton.Name = ResourceStrings.GetString(-782346631);
        this.copyButton.Size = new Size(31, 31);
        this.copyButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.copyButton.ToolTipText = ResourceStrings.GetString(-782346872);
        this.copyButton.Click += new EventHandler(this.btnCopy_Click);
        //
        // toolBar
        //
        this.toolBar.CanOverflow = false;
        this.toolBar.ImageList = this.toolImageList;
        this.toolBar.Items.AddRange(new ToolStripItem[] { this.closeButton, this.copyButton, this.printButton, this.unusedButton, this.channelLeftButton, this.channelRightButton, this.spacerButton, this.settingsButton });
        this.toolBar.Location = new Point(0, 0);
        this.toolBar.Name = ResourceStrings.GetString(-782346539);
        this.toolBar.Size = new Size(560, 34);
        this.toolBar.TabIndex = 5;
        //
        // toolImageList
        //
        this.toolImageList.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.GetString(-782346593));
        this.toolImageList.TransparentColor = Color.FromArgb(255, 0, 255);
        this.toolImageList.Images.SetKeyName(0, ResourceStrings.GetString(-782346455));
        this.toolImageList.Images.SetKeyName(1, ResourceStrings.GetString(-782346435));
        this.toolImageList.Images.SetKeyName(2, ResourceStrings.GetString(-782346409));
        this.toolImageList.Images.SetKeyName(3, ResourceStrings.GetString(-782346405));
        this.toolImageList.Images.SetKeyName(4, ResourceStrings.GetString(-782346390));
        this.toolImageList.Images.SetKeyName(5, ResourceStrings.GetString(-782341878));
        //
        // closeButton
        //
        this.closeButton.AutoSize = false;
        this.closeButton.ImageKey = ResourceStrings.GetString(-782346455);
        this.closeButton.ImageScaling = ToolStripItemImageScaling.None;
        this.closeButton.Name = ResourceStrings.GetString(-782346651);
        this.closeButton.Size = new Size(31, 31);
        this.closeButton.TextImageRelation = TextImageRelation.ImageAboveText;
        this.closeButton.ToolTipText = ResourceStrings.GetString(-782346635);
        this.closeButton.Click += new EventHandler(this.frmWaterfall_Close);
        //
        // helpLookup
        //
        this.helpLookup.HelpNamespace = ResourceStrings.GetString(-782348361);
        //
        // WaveformForm
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(560, 488);
        this.Controls.Add(this.waveformBox);
        this.Controls.Add(this.statusBar);
        this.Controls.Add(this.toolBar);
        this.helpLookup.SetHelpKeyword(this, ResourceStrings.GetString(-782341765));
        this.helpLookup.SetHelpNavigator(this, HelpNavigator.Topic);
        this.Icon = (Icon)resources.GetObject(ResourceStrings.GetString(-782348694));
        this.Name = ResourceStrings.GetString(-782341989);
        this.helpLookup.SetShowHelp(this, true);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(-782341962);
        this.FormClosing += new FormClosingEventHandler(this.OnClosing);
        this.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
        this.Load += new EventHandler(this.OnLoad);
        this.Shown += new EventHandler(this.OnShown);
        this.ResizeEnd += new EventHandler(this.OnResize);
        this.KeyPress += new KeyPressEventHandler(this.OnKeypress);
        this.Resize += new EventHandler(this.OnResize);
        ((System.ComponentModel.ISupportInitialize)(this.waveformBox)).EndInit();
        this.statusBar.ResumeLayout(false);
        this.statusBar.PerformLayout();
        this.toolBar.ResumeLayout(false);
        this.toolBar.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
