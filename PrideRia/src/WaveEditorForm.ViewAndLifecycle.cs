/*
 * Code for a wave editor form that moves the displayed filter back and forth through the filter
 * list, switches between view types and keeps menus, toolbar buttons and status labels in step
 * with the current view. It also lays out the panels for stereo files, saves the window state,
 * opens the filter-settings and results windows, and checks registration with a short-lived cached
 * result. The state these methods share is `waveView`, `currentWave` and `activeFilter`. Each view
 * change goes through `RefreshView`, which refreshes the controls before reprocessing the display.
 * `ReleaseWave` detaches the event handlers the form subscribed to and drops its references.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using PrideRia.App.Scripting;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.Audio;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Stimulus;
using PrideRia.Services;
using PrideRia.Services.UI;

using IxvoRix;

using ToolBarButton = System.Windows.Forms.ToolBarButton;
using EventArgs = System.EventArgs;

internal sealed partial class
WaveEditorForm : Form
{
  /// <summary>
  /// Steps the view's filter one position back. Inside the range above FILTER_ZERO_PHASE or above
  /// FILTER_UNITY, this is a plain decrement. From the first member of a range it wraps to
  /// FILTER_ZERO_PHASE_IIR. From IIR or FIR it wraps to the top of the family that `activeFilter`
  /// belongs to.
  /// </summary>
  private void
  PreviousFilter()
  {
    try
    {
      if (waveView.FilterType > FilterId.FILTER_ZERO_PHASE && waveView.FilterType < FilterId.FILTER_ZERO_PHASE_IIR)
      {
        waveView.FilterType--;
      }
      else if (waveView.FilterType == FilterId.FILTER_ZERO_PHASE || waveView.FilterType == FilterId.FILTER_UNITY)
        waveView.FilterType = FilterId.FILTER_ZERO_PHASE_IIR;
      else if (waveView.FilterType > FilterId.FILTER_UNITY && waveView.FilterType < FilterId.FILTER_ZERO_PHASE_IIR)
      {
        waveView.FilterType--;
      }
      else if (waveView.FilterType == FilterId.FILTER_ZERO_PHASE_IIR ||
               waveView.FilterType == FilterId.FILTER_ZERO_PHASE_FIR)
      {
        // `activeFilter` picks the family to wrap into: below FILTER_ZERO_PHASE gives the family
        // topped by FILTER_11TAP_LAAR, otherwise the family topped by FILTER_ALL_PASS_OFFSET.
        if (activeFilter < FilterId.FILTER_ZERO_PHASE)
        {
          waveView.FilterType = FilterId.FILTER_11TAP_LAAR;
          // Filters that don't fit the file's sample rate are skipped by walking down one at a
          // time. The loop only ends if some lower member is valid for that rate.
          while (!FilterSupport.IsValidFilter(waveView.FilterType, currentWave.AudioFile.SampleRate))
          {
            waveView.FilterType--;
          }
        }
        else
        {
          waveView.FilterType = FilterId.FILTER_ALL_PASS_OFFSET;
          while (!FilterSupport.IsValidFilter(waveView.FilterType, currentWave.AudioFile.SampleRate))
          {
            waveView.FilterType--;
          }
        }
      }
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  /// <summary>
  /// The reverse of `PreviousFilter`. From IIR or FIR it wraps to the first member of the
  /// `activeFilter` family (FILTER_UNITY or FILTER_ZERO_PHASE), otherwise it increments.
  /// </summary>
  private void
  NextFilter()
  {
    try
    {
      if (waveView.FilterType == FilterId.FILTER_ZERO_PHASE_FIR || waveView.FilterType == FilterId.FILTER_ZERO_PHASE_IIR)
      {
        if (activeFilter < FilterId.FILTER_ZERO_PHASE)
          waveView.FilterType = FilterId.FILTER_UNITY;
        else
          waveView.FilterType = FilterId.FILTER_ZERO_PHASE;
      }
      else
      {
        if (waveView.FilterType < FilterId.FILTER_11TAP_LAAR)
        {
          waveView.FilterType++;
          // An incremented filter that is not valid for the sample rate is not skipped over. The
          // cycle jumps straight to FILTER_ZERO_PHASE_IIR, so no filter above the first invalid
          // one is reached going forward.
          if (!FilterSupport.IsValidFilter(waveView.FilterType, currentWave.AudioFile.SampleRate))
            waveView.FilterType = FilterId.FILTER_ZERO_PHASE_IIR;
        }
        else if (waveView.FilterType == FilterId.FILTER_ALL_PASS_OFFSET ||
                 waveView.FilterType == FilterId.FILTER_11TAP_LAAR)
        {
          waveView.FilterType = FilterId.FILTER_ZERO_PHASE_IIR;
        }
        else
        {
          if (waveView.FilterType < FilterId.FILTER_ALL_PASS_OFFSET)
          {
            waveView.FilterType++;
            if (!FilterSupport.IsValidFilter(waveView.FilterType, currentWave.AudioFile.SampleRate))
              waveView.FilterType = FilterId.FILTER_ZERO_PHASE_IIR;
          }
        }
      }
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  /// <summary>
  /// Switches the view type, enables the filter controls only for views other than spectrum and
  /// phase, and resets the visible range when the domain changes.
  /// </summary>
  private void
  SetView(clsView.ViewType a)
  {
    try
    {
      // Captured before `View` is set, because `IsTimeDomain` reflects the new view once it is
      // assigned.
      bool b = waveView.IsTimeDomain;
      waveView.View = a;
      bool flag1 = false;
      // `flag1` is true when the view moves between the spectrum/phase group and the other views:
      // the old view was time-domain and the new one is spectrum/phase, or the reverse.
      if (waveView.View == clsView.ViewType.VIEW_SPECTRUM || waveView.View == clsView.ViewType.VIEW_PHASE)
      {
        FilterBandItem.Enabled          = false;
        PreviousFilterButton.Enabled    = false;
        PreviousFilterItem.Enabled      = false;
        FilterButton.Enabled            = false;
        NextFilterButton.Enabled        = false;
        NextFilterItem.Enabled          = false;
        flag1                           = b;
      }
      else
      {
        FilterBandItem.Enabled          = true;
        PreviousFilterButton.Enabled    = true;
        PreviousFilterItem.Enabled      = true;
        FilterButton.Enabled            = true;
        NextFilterButton.Enabled        = true;
        NextFilterItem.Enabled          = true;
        flag1                           = !b;
      }

      // On a log frequency axis the first sample is the bin of the minimum log frequency. For
      // example, MinLogFreq 20, ProcCount 65536 and SampleRate 48000 give 2·20·65536/48000 ≈ 54.6,
      // which truncates to 54 before being mapped by `GetLinSample`.
      if (waveView.HasLogXScale)
        waveView.MinSample = waveView.GetLinSample((int) (2.0f * Settings.Instance().MinLogFreq *
                                                          waveView.ProcCount / currentWave.AudioFile.SampleRate));
      else
        waveView.MinSample = 0;
      // A domain change, or any frequency view, shows the whole range from `MinSample`, because
      // the old range would be in the wrong units.
      if (flag1 || !waveView.IsTimeDomain)
      {
        waveView.StartSample = waveView.MinSample;
        waveView.SampleCount = waveView.ProcCount - waveView.MinSample;
        ShowAll();
      }

      RefreshView();
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  private void
  InitializeWave()
  {
    try
    {
      // For stereo files the wave panel is halved and the channel panel is stacked below the
      // middle panel at the same height. For example, a 400-pixel wave panel becomes two 200-pixel
      // panels.
      if (currentWave.AudioFile.Channels == 2)
      {
        ChannelPanel.Enabled        = true;
        RightPanel.Enabled          = true;
        ChannelPanel.Width          = WavePanel.Width;
        WavePanel.Height            /= 2;
        ChannelPanel.Height         = WavePanel.Height;
        MiddlePanel.Top             = WavePanel.Top + WavePanel.Height;
        ChannelPanel.Top            = MiddlePanel.Top + MiddlePanel.Height;
        RightPanel.Top              = ChannelPanel.Top;
        LeftPanel.Height            = WavePanel.Height;
        RightPanel.Height           = ChannelPanel.Height;
        ChannelPanel.Visible        = true;
        RightPanel.Visible          = true;
        SplitFileItem.Enabled       = true;
        SwapChannelsItem.Enabled    = true;
        AlignChannelsItem.Enabled   = true;
      }
      else
        JoinFileItem.Enabled = true;

      hasAudioFile    = currentWave.Valid;
      HorizontalScrollBar.Minimum = 0;
      // A WinForms scroll bar can only reach Maximum − LargeChange + 1 by user input, so this
      // setting makes 32767 the largest reachable value.
      HorizontalScrollBar.Maximum = 32767 + HorizontalScrollBar.LargeChange - 1;
      UpdateScrollBar();
      RefreshView();
      PressureViewButton.Checked = true;
      StopButton.Checked       = true;
      AutoScaleButton.Checked  = waveView.AutoScale;
      UpdateZoomButtons();
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  internal void
  RefreshView()
  {
    try
    {
      PressureViewItem.Checked     = waveView.View == clsView.ViewType.VIEW_PRESSURE;
      EtcViewItem.Checked          = waveView.View == clsView.ViewType.VIEW_ETC;
      ForwardViewItem.Checked      = waveView.View == clsView.ViewType.VIEW_FORWARD;
      DecayViewItem.Checked        = waveView.View == clsView.ViewType.VIEW_DECAY;
      SpectrumViewItem.Checked     = waveView.View == clsView.ViewType.VIEW_SPECTRUM;
      PhaseViewItem.Checked        = waveView.View == clsView.ViewType.VIEW_PHASE;
      // Every checked button is reset to its toolstrip image first. This happens while `Checked`
      // still marks the previous view, so the button of the old view loses its highlight image.
      if (PressureViewButton.Checked)
        PressureViewButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782279319)];
      if (EtcViewButton.Checked)
        EtcViewButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782279301)];
      if (ForwardViewButton.Checked)
        ForwardViewButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782279551)];
      if (DecayViewButton.Checked)
        DecayViewButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782279533)];
      if (SpectrumViewButton.Checked)
        SpectrumViewButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782279513)];
      if (PhaseViewButton.Checked)
        PhaseViewButton.Image = ToolStripImageList.Images[ResourceStrings.GetString(-782279498)];
      // Only the button of the current view gets the icon-list image.
      switch (waveView.View)
      {
        case clsView.ViewType.VIEW_PRESSURE:
          PressureViewButton.Image = IconImageList.Images[ResourceStrings.GetString(-782279319)];
          break;
        case clsView.ViewType.VIEW_ETC:
          EtcViewButton.Image = IconImageList.Images[ResourceStrings.GetString(-782279301)];
          break;
        case clsView.ViewType.VIEW_FORWARD:
          ForwardViewButton.Image = IconImageList.Images[ResourceStrings.GetString(-782279551)];
          break;
        case clsView.ViewType.VIEW_DECAY:
          DecayViewButton.Image = IconImageList.Images[ResourceStrings.GetString(-782279533)];
          break;
        case clsView.ViewType.VIEW_SPECTRUM:
          SpectrumViewButton.Image = IconImageList.Images[ResourceStrings.GetString(-782279513)];
          break;
        case clsView.ViewType.VIEW_PHASE:
          PhaseViewButton.Image = IconImageList.Images[ResourceStrings.GetString(-782279498)];
          break;
      }

      UpdateAutoScaleCheck();
      // The toggle states are updated after the image pass, so the reset above can still see which
      // button was checked before.
      PressureViewButton.Checked = waveView.View == clsView.ViewType.VIEW_PRESSURE;
      EtcViewButton.Checked     = waveView.View == clsView.ViewType.VIEW_ETC;
      ForwardViewButton.Checked = waveView.View == clsView.ViewType.VIEW_FORWARD;
      DecayViewButton.Checked   = waveView.View == clsView.ViewType.VIEW_DECAY;
      SpectrumViewButton.Checked = waveView.View == clsView.ViewType.VIEW_SPECTRUM;
      PhaseViewButton.Checked   = waveView.View == clsView.ViewType.VIEW_PHASE;
      TimeWindowItem.Visible    = waveView.IsTimeDomain && clsStimulus.IsZircon(currentWave.Receiver);
      StatisticsItem.Enabled    = waveView.IsTimeDomain;
      LengthStatusLabel.Text    = string.Empty;
      // The display is reprocessed here, after the view controls are updated and before the status
      // labels are filled.
      ReprocessAndRefresh();
      FormatStatusLabel.Text = clsView.GetViewText(waveView.View);
      MessageStatusLabel.Text = currentWave.AudioFile.IsLevelCalibrated ? Resources2.StringResource244() : string.Empty;
      ModifiedLabel.Text = currentWave.AudioFile.Modified ? Resources2.StringResource318() : string.Empty;
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  private void
  SaveWindowState()
  {
    try
    {
      // Only a visible, non-minimized state that differs from the stored one is written, so a
      // minimized window is never restored as minimized.
      if (Visible && clsWave.LastWindowState != (int) WindowState && WindowState != FormWindowState.Minimized)
      {
        clsWave.LastWindowState = (int) WindowState;
        Settings.Instance().WriteSetting(ResourceStrings.GetString(-782324495), clsWave.LastWindowState);
        Settings.Instance().Save();
      }
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  private void
  EditFilterSettings()
  {
    try
    {
      // `ApplyCallback` lets the dialog redraw the view while it is still open. The view is
      // refreshed once more after the dialog closes whatever the result, but the wave is marked
      // changed only on OK.
      using (var fileFormatDialog = new WindowShapeDialog(currentWave.AudioFile, dialogIndex))
      {
        fileFormatDialog.ApplyCallback = RefreshView;
        if (fileFormatDialog.ShowDialog(this) == DialogResult.OK)
          currentWave.Changed = true;
      }

      RefreshView();
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  /// <summary>
  /// Drops the wave, view and player references and unsubscribes every handler with the same
  /// delegate instances stored when subscribing. Without this, the publishers would keep the form
  /// reachable and keep calling it. The plugin and table events are detached without null checks.
  /// </summary>
  private void
  ReleaseWave()
  {
    currentWave = null;
    waveView    = null;
    audioPlayer = null;
    if (appSettings != null)
    {
      appSettings.SettingChanged -= settingChangedHandler;
      appSettings                = null;
    }

    if (recentFiles != null)
    {
      recentFiles.MRUlistChange -= recentFilesChangedHandler;
      recentFiles               = null;
    }

    Plugins.Instance().PluginChangedEvent -= pluginChangedHandler;
    if (waveCollection != null)
    {
      waveCollection.ViewCreateEvent  -= playerStateHandler;
      waveCollection.ViewDeleteEvent  -= playerStateHandler;
      waveCollection.WaveChangedEvent -= waveChangedHandler;
      waveCollection                  = null;
    }

    TableEvents.Update -= refreshHandler;
  }

  private void
  ShowReportDialog()
  {
    try
    {
      // Guarding on the menu item keeps shortcuts from opening results when the menu disallows it.
      if (!ResultsItem.Enabled)
        return;
      string a = Settings.Instance().ReadSetting(ResourceStrings.GetString(-782324976), ResourceStrings.GetString(-782279494));
      // The results form is shown modeless and owned by neither this form nor this method.
      Form  b  = new ResultsForm(currentWave, a);
      b.Show();
      b = null;
    }
    catch (Exception ex)
    {
      ExceptionHandler.HandleException(ex);
    }
  }

  /// <summary>
  /// When the verified state is already set, this returns false without any further check.
  /// Otherwise a true result cached within the interval is returned directly. A fresh check runs
  /// under the shared lock and caches its result with the time it was made.
  /// </summary>
  protected bool
  IsUpdateAvailable(short a)
  {
    bool b = false;
    if (ProtectionGuard.GetVerified())
    {
      b = false;
    }
    else
    {
      if (hasCachedResult)
      {
        if (DateTime.Now.Subtract(lastCheckTime).Seconds < ProtectionGuard.GetIntervalSeconds())
          return true;
      }

      slocker.Instance().Enter();
      if (ProtectionGuard.ValidateRegistration(false))
        b = ProtectionGuard.IsStateActive();
      else if (ProtectionGuard.ActivateLicense())
        b = ProtectionGuard.IsActivated();
      slocker.Instance().Exit();
      // A false result sets the verified state. It also stores false in the cache flag, so the
      // cached shortcut applies only after a true result.
      if (!b)
        ProtectionGuard.SetVerifiedState(true);
      hasCachedResult = b;
      lastCheckTime   = DateTime.Now;
    }

    return b;
  }

  /// <summary>
  /// Standard designer pattern: managed components are disposed only when called from `Dispose()`,
  /// not from a finalizer.
  /// </summary>
  protected override void
  Dispose(bool a)
  {
    if (a && components != null)
      components.Dispose();
    base.Dispose(a);
  }
}
