/*
 * Backs the reminder-settings dialog. It fills its labels, offers two choices, and on "notify me
 * again" builds a NotifyDialogModel holding an index and the next reminder date. It sends that
 * model under the NotifyDialog token and closes its window by name. Cancelling, through the
 * command or a CloseButtonClick message, sends CancelRequest and closes the same window. Storing
 * the choice is left to whoever receives these messages.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using BELROFEN.Insight.Common;
using Resources = BELROFEN.Insight.Common.Resources;
using BELROFEN.Insight.Core.Environment;
using BELROFEN.Insight.Core.Services;
using BELROFEN.Insight.Models;
using System;
using System.Collections.Generic;

namespace BELROFEN.Insight.ViewModel
{
    public class NotifyDialogViewModel : ViewModelBase
    {
        private IWindowService _windowService;
        
        public string HeadingContent { get; set; }
        public string DescriptionContent { get; set; }
        public string ComboboxDescriptionContent { get; set; }
        public string NotifyDialogContentTitle { get; set; }
        public string NotifyMeAgainButtonContent { get; set; }
        public string CancelButtonContent { get; set; }

        public List<string> ComboboxNotifyItems { get; set; }
        public int ComboboxNotifyItemsSelectedIndex { get; set; }

        public RelayCommand NotifyMeAgainCommand { get; set; }
        public RelayCommand CancelCommand { get; set; }

        public NotifyDialogViewModel(IWindowService windowService)
        {
            _windowService = windowService ?? throw new NullReferenceException(nameof(windowService));

            // A close-button message takes the same path as the cancel command, so closing the
            // window that way also emits CancelRequest.
            MessengerInstance.Register<object>(this, PublicTokens.Name_NotifyDialogView_CloseButtonClick, e =>
            {
                CancelCommandAction();
            });

            NotifyMeAgainCommand = new RelayCommand(() =>
            {
                NotifyMeAgainCommandAction();
            });

            CancelCommand = new RelayCommand(() =>
            {
                CancelCommandAction();
            });
            
            // The en-US texts are the only ones there are, so they are used under every culture,
            // as the other view models do.
            NotifyMeAgainButtonContent = Resources.en_US.NotifyMeAgainButtonContent;
            HeadingContent = Resources.en_US.HeadingContentSettingsDialog;
            DescriptionContent = Resources.en_US.DescriptionContentSettingsDialog;
            ComboboxDescriptionContent = Resources.en_US.ComboboxDescriptionContentSettingsDialog;
            CancelButtonContent = Resources.en_US.CancelButtonContent;

            ComboboxNotifyItems = new List<string>();
            // Only two choices are listed, one week and never; the handler maps list position 1
            // to the never index 3.
            ComboboxNotifyItems.AddRange(new List<string> { Resources.en_US.ComboboxNotifyItemsSettingsDialogOneWeek, Resources.en_US.ComboboxNotifyItemsSettingsDialogNever }); 
        }

        private void CancelCommandAction()
        {
            // SEND MESSAGE TO APPLICATION HANDLER
            MessengerInstance.Send(null as object, PublicTokens.CancelRequest);

            CloseWindow();
        }

        private void NotifyMeAgainCommandAction()
        {
            // Trace: list position 0 (one week) stays 0 and adds 7 days, and position 1 (never)
            // becomes 3 and gives DateTime.MaxValue. Indices 1 and 2 cannot arise from the
            // two-item list. Any other value, such as -1 with nothing selected, reaches the
            // NotSupportedException.
            int selectedItemsIndex = ComboboxNotifyItemsSelectedIndex == 1 ? 3 : ComboboxNotifyItemsSelectedIndex;
            DateTime dateTime = DateTime.Now;

             NotifyDialogModel model;
            
            if (selectedItemsIndex == 0)
            {
                // ONE WEEK
                model = new NotifyDialogModel(selectedItemsIndex, dateTime.AddDays(7));
            }
            else if (selectedItemsIndex == 1)
            {
                // TWO WEEKS
                model = new NotifyDialogModel(selectedItemsIndex, dateTime.AddDays(14));
            }
            else if (selectedItemsIndex == 2)
            {
                // THREE WEEKS
                model = new NotifyDialogModel(selectedItemsIndex, dateTime.AddDays(21));
            }
            else if (selectedItemsIndex == 3)
            {
                // NEVER AGAIN
                model = new NotifyDialogModel(selectedItemsIndex, DateTime.MaxValue);
            }
            else
            {
                throw new NotSupportedException($"Unknown value has been selected!");
            }
           
            // The model is sent before the window closes. When the exception is thrown, nothing is
            // sent and the window stays open.
            MessengerInstance.Send(model, PublicTokens.NotifyDialog);
            
            CloseWindow();
        }

        private void CloseWindow()
        {
            // Both the confirm path and the cancel path close the window registered under this
            // view-name token.
            _windowService.CloseWindow<NotifyDialogViewModel>(PublicTokens.Name_NotifyDialogView);
        }
    }
}
