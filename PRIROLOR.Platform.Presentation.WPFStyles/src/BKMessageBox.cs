/*
 * Shows a custom MessageBoxDialog in place of the standard message box and returns the chosen
 * button result. Every Show overload fills in defaults and funnels into the eight-argument
 * version, which decides where the dialog may run. It can be owned by a visible window on the
 * calling thread, shown unowned on the current thread, re-posted to the UI thread's dispatcher, or
 * shown inside a temporary Application. The state of an optional extra check box lives in one
 * static field shared by all calls and is read afterwards through CheckBoxValue.
 */
using System;
using System.Windows;
using System.Windows.Media;
using PRIROLOR.Platform.Presentation.WPFStyles.Views;
using System.Runtime.ExceptionServices;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public static class BKMessageBox
    {
        static BKMessageBox()
        {
        }

        /// <summary>
        /// Reset to false at the start of every eight-argument Show and overwritten with the
        /// dialog's check box state when the dialog closes. There is one value shared by all
        /// callers, so overlapping calls share it.
        /// </summary>
        private static bool m_CheckBoxValue = false;

        #region A. Public Methods / Properties
        /// <summary>
        /// The short overloads pass null for a missing owner or image, an empty string for a
        /// missing title, and OK for a missing button or default result.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(null, messageBoxText, "", MessageBoxButton.OK, null, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string title)
        {
            return Show(null, messageBoxText, title, MessageBoxButton.OK, null, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string title, MessageBoxButton button)
        {
            return Show(null, messageBoxText, title, button, null, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string title, MessageBoxButton button, ImageSource image)
        {
            return Show(null, messageBoxText, title, button, image, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string title, MessageBoxButton button, ImageSource image, MessageBoxResult defaultButton)
        {
            return Show(null, messageBoxText, title, button, image, defaultButton);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return Show(owner, messageBoxText, "", MessageBoxButton.OK, null, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string title)
        {
            return Show(owner, messageBoxText, title, MessageBoxButton.OK, null, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string title, MessageBoxButton button)
        {
            return Show(owner, messageBoxText, title, button, null, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string title, MessageBoxButton button, ImageSource image)
        {
            return Show(owner, messageBoxText, title, button, image, MessageBoxResult.OK);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string title, MessageBoxButton button, ImageSource image, MessageBoxResult defaultButton)
        {
            // Callers that don't ask for the extra check box get it hidden, with empty content.
            return Show(owner, messageBoxText, title, button, image, defaultButton, false, "");
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string title, MessageBoxButton button, ImageSource image, MessageBoxResult defaultButton, bool showExtraCheckBox, string extraCheckBoxContent)
        {
            // At most one of these flags is set. With none set (no Application.Current, or an
            // application without a dispatcher) control reaches the temporary Application branch
            // at the end.
            bool isOwnerANotNullBKWindow = false;
            bool runInNewInstanceAndApp = false;
            bool runInNewDispatcher = false;

            // Cleared before the dialog is built, so the check box always starts unchecked and a
            // value set through CheckBoxValue beforehand never reaches the dialog.
            m_CheckBoxValue = false;

            if (owner == null)
            {
                try
                {
                    // CheckAccess is true only on the thread that owns the application's
                    // dispatcher, so this branch runs when Show is called from the UI thread.
                    if ((Application.Current != null)
                        && (Application.Current.Dispatcher != null)
                        && (Application.Current.Dispatcher.CheckAccess()))
                    {
                        // The main window becomes the owner only if it is a visible BKMainWindow;
                        // otherwise the dialog opens unowned on this thread. For example, during
                        // startup before MainWindow is shown, IsVisible is false and the unowned
                        // path is taken.
                        if ((Application.Current.MainWindow != null)
                        && (Application.Current.MainWindow is BKMainWindow)
                        && (Application.Current.MainWindow.IsVisible))
                        {
                            owner = Application.Current.MainWindow;
                            isOwnerANotNullBKWindow = true;
                        }
                        else
                        {
                            runInNewInstanceAndApp = true;
                        }
                    }
                    else if ((Application.Current != null)
                        && (Application.Current.Dispatcher != null))
                    {
                        // Called from a background thread while an application exists, so the call
                        // is marshalled to the UI thread below.
                        runInNewDispatcher = true;
                    }
                }
                catch (Exception exc)
                {
                    // Rethrows the same exception with its original stack trace kept.
                    ExceptionDispatchInfo.Capture(exc).Throw();
                }
            }
            else if (Application.Current != null)
            {
                // A caller-supplied owner is used only when it is shown, loaded and belongs to
                // this thread. Otherwise the dialog is shown unowned on the calling thread.
                if (owner.IsVisible && owner.IsLoaded && owner.Dispatcher.CheckAccess())
                {
                    isOwnerANotNullBKWindow = true;
                }
                else
                {
                    runInNewInstanceAndApp = true;
                }
            }
            try
            {
                if (isOwnerANotNullBKWindow)
                {
                    // Setting Owner lets CenterOwner place the dialog over that window. WPF
                    // requires the owner to live on the dialog's thread, and the checks above keep
                    // this call on the UI thread.
                    MessageBoxDialog _cMessageDialog = new MessageBoxDialog
                                                       {
                                                           ShowExtraCheckBox = showExtraCheckBox,
                                                           ExtraCheckBoxContent = extraCheckBoxContent,
                                                           ExtraCheckBoxValue = m_CheckBoxValue,
                                                           Owner = owner,
                                                           IntendedOwner = owner,
                                                           WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                                           MessageText = messageBoxText,
                                                           Title = title,
                                                           MessageBoxButton = button,
                                                           Image = image
                                                       };
                    if (defaultButton != MessageBoxResult.OK || defaultButton != MessageBoxResult.Yes)
                    {
                        _cMessageDialog.MessageBoxResult = defaultButton;
                    }
                    // ShowDialog blocks until the dialog closes; the result and check box state
                    // are read from the dialog afterwards.
                    _cMessageDialog.ShowDialog();
                    m_CheckBoxValue = _cMessageDialog.ExtraCheckBoxValue;
                    return _cMessageDialog.MessageBoxResult;
                }

                if (runInNewInstanceAndApp)
                {
                    // Same dialog without Owner or centering, used when no suitable visible owner
                    // exists on this thread.
                    MessageBoxDialog _cMessageDialog = new MessageBoxDialog
                                                       {
                                                           ShowExtraCheckBox = showExtraCheckBox,
                                                           ExtraCheckBoxContent = extraCheckBoxContent,
                                                           ExtraCheckBoxValue = m_CheckBoxValue,
                                                           MessageText = messageBoxText,
                                                           Title = title,
                                                           MessageBoxButton = button,
                                                           Image = image
                                                       };
                    if (defaultButton != MessageBoxResult.OK || defaultButton != MessageBoxResult.Yes)
                    {
                        _cMessageDialog.MessageBoxResult = defaultButton;
                    }
                    _cMessageDialog.ShowDialog();
                    m_CheckBoxValue = _cMessageDialog.ExtraCheckBoxValue;
                    return _cMessageDialog.MessageBoxResult;
                }

                if (runInNewDispatcher)
                {
                    MessageBoxResult result = MessageBoxResult.None;
                    if (image != null)
                    {
                        // A frozen image can be read from the UI thread, while an unfrozen one
                        // stays tied to the calling thread. If the image can't be frozen, Freeze
                        // throws InvalidOperationException, which the catch below rethrows.
                        image.Freeze();
                    }
                    // Invoke waits for the dialog's answer. The re-posted call has no owner, so it goes down
                    // the owner == null branch again on the UI thread.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        result = Show(owner, messageBoxText, title, button, image, defaultButton, showExtraCheckBox, extraCheckBoxContent);
                    }));
                    return result;
                }
                else
                {
                    MessageBoxResult result = MessageBoxResult.None;
                    // Creating an Application makes it Application.Current on this thread. The
                    // nested call then finds a dispatcher it can access and, with a null owner,
                    // shows an unowned dialog.
                    Application newApplication = new Application();
                    // Invoke called from the dispatcher's own thread runs the delegate directly
                    // and returns once the dialog has closed.
                    newApplication.Dispatcher.Invoke(new Action(() =>
                    {
                        result = Show(owner, messageBoxText, title, button, image, defaultButton, showExtraCheckBox, extraCheckBoxContent);
                    }));
                    // Shuts the temporary application down once the answer has been captured in
                    // result.
                    newApplication.Shutdown();
                    return result;
                }
            }
            catch (InvalidOperationException exc)
            {
                // Rethrows with the original stack trace preserved; exceptions of other types pass
                // through uncaught.
                ExceptionDispatchInfo.Capture(exc).Throw();
                throw;
            }
        }

        /// <summary>
        /// Exposes the check box state from the last Show. Read it after Show returns, since the
        /// next Show clears it.
        /// </summary>
        public static bool CheckBoxValue
        {
            get
            {
                return m_CheckBoxValue;
            }

            set
            {
                m_CheckBoxValue = value;
            }
        }
        #endregion
    }
}
