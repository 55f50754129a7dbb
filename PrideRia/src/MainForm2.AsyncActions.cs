/*
 * Button handlers of the main form that disable controls, await a controller operation and
 * re-enable the controls in finally blocks, passing exceptions to ExceptionHandler. Wizard,
 * PlayTest and SpeechTest use the current button caption as their state, showing one text while
 * idle and another while running, so the same button both starts and stops its operation.
 */
using System;
using System.Windows.Forms;
using PrideRia.Services;

sealed partial class MainForm2 : Form
{
    void SaveLayout()
    {
        // Stores whether MainTabs is visible and which tab is selected, each under its own
        // resource-string key.
        PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782362573), MainTabs.Visible);
        PrideRia.App.Settings.Settings.Instance().WriteSetting(ResourceStrings.GetString(-782339291), MainTabs.SelectedIndex);
    }

    void ResetActionButton()
    {
        actionButton.Text = Resources2.StringResource243();
        actionButton.Enabled = true;
    }

    void ToggleWaitPicture()
    {
        // Flips logoBox visibility, so a pair of calls restores the original state.
        logoBox.Visible = !logoBox.Visible;
    }

    async void Import()
    {
        try
        {
            // CancelButton stays disabled while the import runs and is re-enabled even if the
            // import throws.
            CancelButton.Enabled = false;
            await controller.ImportAsync();
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
        finally
        {
            CancelButton.Enabled = true;
        }
    }

    async void CalibrGain(object sender, EventArgs e)
    {
        // When the recorder reports IsAether, the work goes to the measure toggle handler, and
        // none of the controls below are disabled.
        if (controller.Sys.Recorder.IsAether)
        {
            OnMeasureToggle(sender, e);

            return;
        }

        try
        {
            SetStimulusEnabled(false);
            SetRecorderControlsEnabled(false);
            SetMeasureButtonsEnabled(false);
            MainTabs.Enabled = false;

            // The stimulus, recorder, measure-button and tab controls stay disabled until
            // calibration ends; the finally block re-enables them in reverse order.
            await controller.CalibrateLevelAsync();
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
        finally
        {
            MainTabs.Enabled = true;
            SetMeasureButtonsEnabled(true);
            SetRecorderControlsEnabled(true);
            SetStimulusEnabled(true);
        }
    }

    async void MeasureImpulse()
    {
        try
        {
            SetStimulusEnabled(false);
            SetRecorderControlsEnabled(false);
            SetTabsEnabled(false);
            // ResetButton's caption is restored in finally together with clearing TopMost;
            // PlayButton keeps the caption set here.
            ResetButton.Text = Resources2.StringResource407();
            PlayButton.Text = Resources2.StringResource411();
            await controller.RecordAsync();
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
        finally
        {
            TopMost = false;
            ResetButton.Text = Resources2.StringResource400();
            SetTabsEnabled(true);
            SetRecorderControlsEnabled(true);
            SetStimulusEnabled(true);
        }
    }

    async void Wizard()
    {
        try
        {
            // When the caption shows the idle text, a session starts with the logo shown in front
            // and the inputs disabled. Otherwise the session is closed and the form is restored.
            if (AdvancedButton.Text == Resources2.StringResource401())
            {
                SetStimulusEnabled(false);
                SetRecorderControlsEnabled(false);
                MainTabs.Enabled = false;

                AdvancedButton.Text = Resources2.StringResource408();
                logoBox.BringToFront();
                logoBox.Visible = true;
                await controller.BeginSessionAsync();
            }
            else
            {
                TopMost = false;
                controller.CloseSession();
                AdvancedButton.Text = Resources2.StringResource401();
                MainTabs.Enabled = true;

                SetRecorderControlsEnabled(true);
                SetStimulusEnabled(true);
                logoBox.Visible = false;
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    async void GetDeviceList()
    {
        try
        {
            // Refills the combo from scratch. An entry is selected only when it equals the
            // configured device name and the system is calibrated; if several names match, the
            // last one stays selected.
            var list = await AudioDeviceManager.LoadCalibrationNamesAsync();

            SourceCombo.Items.Clear();

            foreach (var name in list)
            {
                SourceCombo.Items.Add(name);
                // auto-select device
                if (name == controller.Sys.DeviceSetup.Name && controller.Sys.IsCalibrated)
                {
                    SourceCombo.SelectedIndex = SourceCombo.Items.Count - 1;
                }
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    async void PlayTest()
    {
        try
        {
            // If TestAsync returns an error, the idle caption and the stimulus controls are
            // restored. Pressing the button again while the test runs calls Stop instead.
            if (PlayButton.Text == Resources2.StringResource411())
            {
                SetStimulusEnabled(false);
                SaveAsButton.Enabled = false;
                PlayButton.Text = Resources2.StringResource407();
                var error = await controller.TestAsync();
                if (Error.NoError != error)
                {
                    ErrorHandler.HandleError(error);
                    SetStimulusEnabled(true);
                    SaveAsButton.Enabled = false;
                    PlayButton.Text = Resources2.StringResource411();
                }
            }
            else
            {
                controller.Stop();
                SetStimulusEnabled(true);
                SaveAsButton.Enabled = true;
                PlayButton.Text = Resources2.StringResource411();
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }

    async void SpeechTest()
    {
        try
        {
            // Works like PlayTest with the roles swapped: SaveAsButton carries the state caption,
            // and PlayButton is disabled while the speech test runs.
            if (SaveAsButton.Text == Resources2.StringResource442())
            {
                SetStimulusEnabled(false);
                PlayButton.Enabled = false;
                SaveAsButton.Text = Resources2.StringResource407();
                var error = await controller.SpeechAsync();
                if (Error.NoError != error)
                {
                    ErrorHandler.HandleError(error);
                    SetStimulusEnabled(true);
                    PlayButton.Enabled = true;
                    SaveAsButton.Text = Resources2.StringResource442();
                }
            }
            else
            {
                controller.Stop();
                SetStimulusEnabled(true);
                PlayButton.Enabled = true;
                SaveAsButton.Text = Resources2.StringResource442();
            }
        }
        catch (Exception exc)
        {
            ExceptionHandler.HandleException(exc);
        }
    }
}
