/// <summary>
/// Builds and lays out the VU display controls in the form's MicButtonPanel, one display per
/// channel for mono and omni receivers and one per channel pair otherwise. Changing channels,
/// receiver type or options runs the same sequence: ClearDisplaysSafe removes and disposes the old
/// displays and restores the widths saved at construction, BuildDisplays adds new ones and widens
/// the form, and ApplyCalibration pushes the stored calibration to them. When the channel count
/// exceeds a threshold read from settings, displays split into two rows of half height. Gain,
/// calibration and overload clearing go to every display, and a right click on any display raises
/// layoutChanged.
/// </summary>
internal sealed class VuMeterPresenter : System.IDisposable
{
  private const IxvoRix.AudioFile.ReceiverType MonoReceiver = (IxvoRix.AudioFile.ReceiverType) 0;
  private const IxvoRix.AudioFile.ReceiverType OmniReceiver = (IxvoRix.AudioFile.ReceiverType) 1;

  private MainForm2 form;
  private System.Collections.Generic.List<short> channels;
  private IxvoRix.AudioFile.ReceiverType receiverType;
  /// <summary>
  /// These three widths are the baseline without displays; ClearDisplays restores them and
  /// BuildDisplays adds extra width on top, so repeated rebuilds do not accumulate width.
  /// </summary>
  private int initialFormWidth;
  private int initialGroupWidth;
  private int initialPanelWidth;
  /// <summary>
  /// Compared against the raw channel count, not the number of displays.
  /// </summary>
  private int twoRowThreshold;
  /// <summary>
  /// Kept so each rebuild can reapply the last calibration; holds its default until
  /// ApplyCalibration is first called.
  /// </summary>
  private PrideRia.Domain.LevelCalibration calibration;
  private PrideRia.App.Measurement.VUOptions options;
  private bool disposed;
  /// <summary>
  /// Starts as a no-op delegate that no caller holds and so none can remove, which lets
  /// OnChannelRightClicked invoke the field without a null check.
  /// </summary>
  private System.EventHandler layoutChanged = (sender, args) => { };

  internal VuMeterPresenter(
    MainForm2 form,
    System.Collections.Generic.List<short> channels,
    IxvoRix.AudioFile.ReceiverType receiverType,
    PrideRia.App.Measurement.VUOptions options)
  {
    this.form = form;
    this.channels = channels;
    this.receiverType = receiverType;
    this.SetOptions(options);
    // Read before any display is built, so they capture the layout without displays.
    this.initialFormWidth = this.form.Width;
    this.initialGroupWidth = this.form.MicGroup.Width;
    this.initialPanelWidth = this.form.MicButtonPanel.Width;
    // The completed handler refits every display's height to the panel's current client height,
    // using the same row split as BuildDisplays. It reads twoRowThreshold when it runs, so the
    // assignment below it still applies.
    this.form.AddCompletedHandler(new System.EventHandler((object sender, System.EventArgs args) =>
    {
      int displayCount;
      int height;
      int perDisplay = VuMeterPresenter.GetChannelsPerDisplay(this.GetReceiverType());
      displayCount = this.channels.Count / perDisplay;
      height = this.form.MicButtonPanel.ClientSize.Height;
      // Two rows, and the margin, apply when the raw channel count exceeds the threshold, as in
      // BuildDisplays.
      int margin = this.channels.Count > this.twoRowThreshold ? this.form.MicButtonPanel.Margin.Vertical : 0;
      foreach (PrideRia.Services.VUDisplay display in this.form.MicButtonPanel.Controls)
        display.Height = this.channels.Count > this.twoRowThreshold ? height / 2 - margin : height;
    }));
    // Read through the settings service with 4 passed as the default value.
    this.twoRowThreshold = PrideRia.App.Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782338641), 4);
  }

  /// <summary>
  /// Compare-and-swap loop: builds the combined delegate from the value read and stores it only if
  /// the field is still unchanged, retrying otherwise, so concurrent adds and removes are not lost.
  /// </summary>
  internal void AddLayoutChanged(System.EventHandler value)
  {
    System.EventHandler handler = this.layoutChanged;
    System.EventHandler comparand;
    do
    {
      comparand = handler;
      handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.layoutChanged, comparand + value, comparand);
    }
    while (!object.ReferenceEquals(handler, comparand));
  }

  /// <summary>
  /// Same compare-and-swap loop as AddLayoutChanged, subtracting value instead.
  /// </summary>
  internal void RemoveLayoutChanged(System.EventHandler value)
  {
    System.EventHandler handler = this.layoutChanged;
    System.EventHandler comparand;
    do
    {
      comparand = handler;
      handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.layoutChanged, comparand - value, comparand);
    }
    while (!object.ReferenceEquals(handler, comparand));
  }

  internal PrideRia.App.Measurement.VUOptions GetOptions() => this.options;

  internal void SetOptions(PrideRia.App.Measurement.VUOptions value) => this.options = value;

  internal IxvoRix.AudioFile.ReceiverType GetReceiverType() => this.receiverType;

  /// <summary>
  /// Rebuilds only when the channels-per-display count changes; switching between mono and omni,
  /// both 1, returns early without storing the new type.
  /// </summary>
  internal void SetReceiverType(IxvoRix.AudioFile.ReceiverType value)
  {
    if (this.receiverType == value || VuMeterPresenter.GetChannelsPerDisplay(this.receiverType) == VuMeterPresenter.GetChannelsPerDisplay(value))
      return;
    this.receiverType = value;
    // Old displays are cleared first because BuildDisplays only appends and measures Controls[0].
    this.ClearDisplaysSafe();
    this.BuildDisplays();
    this.ApplyCalibration(this.calibration);
  }

  internal void ClearOverloads()
  {
    foreach (PrideRia.Services.VUDisplay display in this.form.MicButtonPanel.Controls)
      display.ClearOverload();
  }

  internal System.Collections.Generic.List<short> GetChannels() => this.channels;

  internal void SetChannels(System.Collections.Generic.List<short> value)
  {
    this.ClearDisplaysSafe();
    this.channels = value;
    this.BuildDisplays();
    this.ApplyCalibration(this.calibration);
  }

  internal void ApplyGain(short channel, float gain)
  {
    // Forwarded to every display whatever channels it shows.
    foreach (PrideRia.Services.VUDisplay display in this.form.MicButtonPanel.Controls)
      display.SetGain(channel, gain);
  }

  internal void ApplyCalibration(PrideRia.Domain.LevelCalibration value)
  {
    this.calibration = value;
    foreach (PrideRia.Services.VUDisplay display in this.form.MicButtonPanel.Controls)
      display.SetLevelCalibration(value);
  }

  internal void ShowOptionsDialog(bool value)
  {
    PrideRia.App.Measurement.frmVuOptions frmVuOptions = new PrideRia.App.Measurement.frmVuOptions(this.GetOptions(), value);
    if (frmVuOptions.ShowDialog() == System.Windows.Forms.DialogResult.OK)
    {
      // A rebuild is needed because each VUDisplay receives the options in its constructor.
      this.SetOptions(frmVuOptions.GetOptions());
      this.ClearDisplaysSafe();
      this.BuildDisplays();
      this.ApplyCalibration(this.calibration);
      // The group caption switches between two strings according to the Peak option.
      this.form.MicGroup.Text = this.GetOptions().Peak ? ResourceStrings.GetString(-782338602) : ResourceStrings.GetString(-782338620);
    }
    // The dialog is disposed whether or not it was accepted.
    frmVuOptions.Dispose();
  }

  /// <summary>
  /// Adds displays in channel order, stepping by perDisplay; with pairs a trailing odd channel gets
  /// no display, e.g. 5 channels give displays for channels[0..1] and channels[2..3].
  /// </summary>
  internal void BuildDisplays()
  {
    if (this.channels.Count == 0)
      return;
    int height = this.form.MicButtonPanel.ClientSize.Height;
    int perDisplay = VuMeterPresenter.GetChannelsPerDisplay(this.GetReceiverType());
    // count is the number of displays; zero, as with one channel and paired displays, leaves the
    // panel empty and the form at its restored width.
    int count = this.channels.Count / perDisplay;
    if (count == 0)
      return;
    int index = 0;
    while (index < this.channels.Count)
    {
      if (perDisplay <= 1 || index + 1 < this.channels.Count)
      {
        short firstChannel = this.channels[index];
        PrideRia.Services.VUDisplay vu = new PrideRia.Services.VUDisplay(this.GetOptions());
        vu.AddChannelRightClicked(new System.EventHandler<PrideRia.Domain.Audio.ChannelEventArgs>(this.OnChannelRightClicked));
        vu.AddChannelSelected(new System.EventHandler<PrideRia.Domain.Audio.ChannelEventArgs>(this.OnChannelSelected));
        vu.AddChannelDoubleClicked(new System.EventHandler<PrideRia.Domain.Audio.ChannelEventArgs>((sender, args) => PrideRia.App.RTA.RTAFactory.ShowRTA(args.Channel)));
        this.form.MicButtonPanel.Controls.Add(vu);
        System.Collections.Generic.List<short> displayChannels = new System.Collections.Generic.List<short>();
        displayChannels.Add(firstChannel);
        if (perDisplay > 1)
          displayChannels.Add(this.channels[index + 1]);
        vu.Channels = displayChannels;
        vu.Width = vu.MinWidth;
        // Splits into two rows when the raw channel count exceeds the threshold; the completed
        // handler compares the same count. Inside the split branch the inner condition is
        // always false, so the margin is always subtracted there.
        vu.Height = this.channels.Count > this.twoRowThreshold ? height / 2 - (this.channels.Count <= this.twoRowThreshold ? 0 : this.form.MicButtonPanel.Margin.Vertical) : height;
      }
      index += perDisplay;
    }
    // The horizontal margin is counted per display only when there is more than one.
    int horizontalMargin = count > 1 ? this.form.MicButtonPanel.Margin.Horizontal : 0;
    int displayWidth = this.form.MicButtonPanel.Controls[0].Width + horizontalMargin;
    // Two rows need only ceil(count / 2) columns; e.g. with threshold 4, 6 channels in pairs give
    // 3 displays, 6 > 4, so 2 columns.
    int totalWidth = this.channels.Count > this.twoRowThreshold ? displayWidth * (int) System.Math.Ceiling(count / 2.0) : displayWidth * count;
    // One margin is removed and 2 added, with 50 as the floor; e.g. width 100, margin 6, 3
    // displays in one row: 318 - 6 + 2 = 314 extra pixels.
    int extraWidth = System.Math.Max(totalWidth - horizontalMargin + 2, 50);
    this.form.Width = this.initialFormWidth + extraWidth;
    this.form.MicGroup.Width = this.initialGroupWidth + extraWidth;
    this.form.MicButtonPanel.Width = this.initialPanelWidth + extraWidth;
    // The group is shown only after building; ClearDisplays hides it.
    this.form.MicGroup.Visible = true;
  }

  /// <summary>
  /// Runs ClearDisplays on the form's UI thread; Invoke waits for it to finish, so a caller can
  /// rebuild straight after.
  /// </summary>
  internal void ClearDisplaysSafe()
  {
    if (this.form.InvokeRequired)
    {
      this.form.Invoke(new System.Windows.Forms.MethodInvoker(() => this.ClearDisplays()));
    }
    else
    {
      this.ClearDisplays();
    }
  }

  private void ClearDisplays()
  {
    this.form.MicGroup.Visible = false;
    // Controls are copied to an array first so removing them does not change the collection being
    // walked; each control is expected to be a VUDisplay.
    PrideRia.Services.VUDisplay[] displays = new PrideRia.Services.VUDisplay[this.form.MicButtonPanel.Controls.Count];
    this.form.MicButtonPanel.Controls.CopyTo(displays, 0);
    // Every display is disabled, in parallel, before any is removed or disposed.
    System.Threading.Tasks.Parallel.For(0, displays.Length, i => displays[i].Disable());
    for (int index = displays.Length - 1; index >= 0; --index)
    {
      this.form.MicButtonPanel.Controls.Remove(displays[index]);
      displays[index].Dispose();
    }
    // Restores the baseline widths so the next BuildDisplays adds width from scratch.
    this.form.Width = this.initialFormWidth;
    this.form.MicGroup.Width = this.initialGroupWidth;
    this.form.MicButtonPanel.Width = this.initialPanelWidth;
  }

  /// <summary>
  /// Mono and omni receivers show one channel per display; every other type shows two.
  /// </summary>
  internal static short GetChannelsPerDisplay(IxvoRix.AudioFile.ReceiverType type) => type == MonoReceiver || type == OmniReceiver ? (short) 1 : (short) 2;

  /// <summary>
  /// Only the first call does anything; disposing false just marks the presenter disposed.
  /// </summary>
  protected void Dispose3(bool disposing)
  {
    if (this.disposed)
      return;
    if (disposing)
      this.ClearDisplaysSafe();
    this.disposed = true;
  }

  public void Dispose() => this.Dispose3(true);

  /// <summary>
  /// A right click on any channel raises layoutChanged with this presenter as sender; the channel
  /// in args is not passed on.
  /// </summary>
  private void OnChannelRightClicked(object sender, PrideRia.Domain.Audio.ChannelEventArgs args) => this.layoutChanged(this, new System.EventArgs());

  /// <summary>
  /// Selecting a channel clears overload indicators on every display, not only the one clicked.
  /// </summary>
  private void OnChannelSelected(object sender, PrideRia.Domain.Audio.ChannelEventArgs args) => this.ClearOverloads();
}
