/*
 * Opens a new frmRTA window, backed by a SpectrumAnalyzer set to the given channel, unless the
 * number already open has reached a limit read from settings; any exception is passed to
 * ExceptionHandler.
 */
using System;
using System.Windows.Forms;
using PrideRia.App.Measurement;
using PrideRia.Services;

namespace PrideRia.App.RTA
{
    public static class RTAFactory
    {
        public static void ShowRTA(int channel)
        {
            try
            {
                var numRTAWindowsOpen = Settings.Settings.Instance().ReadSetting(ResourceStrings.GetString(-782314733), 3);

                var actualNumOpen = 0;
                // Matches the exact type only, so subclasses of frmRTA are not counted.
                foreach (Form openForm in Application.OpenForms)
                    if (openForm.GetType() == typeof(frmRTA))
                        actualNumOpen++;

                // With a limit of 3, two open windows allow a third; three open windows mean
                // nothing opens. A limit of 0 or less never opens one.
                if (actualNumOpen < numRTAWindowsOpen)
                {
                    var rtaModel = new SpectrumAnalyzer(Controller.Instance().Setup);
                    // The channel is set on the model before the view is built from it.
                    rtaModel.SetChannel(channel);
                    var rtaView = new frmRTA(rtaModel);
                    rtaView.Show();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }        
    }
}
