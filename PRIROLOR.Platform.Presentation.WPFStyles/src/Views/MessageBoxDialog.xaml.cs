/*
 * Builds a WPF message box window whose buttons are labelled in the thread's UI language, shows
 * the button set chosen through MessageBoxButton and records in MessageBoxResult which answer
 * closed it. Dependency-property callbacks react as values are set: MessageBoxButton reveals
 * buttons and makes OK or Yes the default, MessageBoxResult can move the default and focus to No
 * or Cancel, and Image reveals the large picture. When the window loads, it measures the message
 * and checkbox text to set a minimum width. Each button click stores its result and closes the
 * window, and closing any other way with no result stores Cancel. Ctrl+C copies the title, message
 * and button labels to the clipboard.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Views
{
    /// <summary>
    /// <para>Message box dialog with buttons localized for the current UI culture.</para>
    /// </summary>
    public partial class MessageBoxDialog : BKDialog
    {
        #region Fields (6) 

        /// <summary>
        /// Button labels, four per language, picked by LocalizeButtons. The leading underscore
        /// marks the next letter as the button's access key in WPF, so the English Cancel label can
        /// be triggered with Alt+C.
        /// </summary>
        private readonly string en_OK = "_OK";
        private readonly string en_Cancel = "_Cancel";
        private readonly string en_Yes = "_Yes";
        private readonly string en_No = "_No";

        private readonly string de_OK = "_OK";
        private readonly string de_Cancel = "_Abbrechen";
        private readonly string de_Yes = "_Ja";
        private readonly string de_No = "_Nein";

        private readonly string fr_OK = "_OK";
        private readonly string fr_Cancel = "_Annuler";
        private readonly string fr_Yes = "_Oui";
        private readonly string fr_No = "_Non";

        private readonly string it_OK = "_OK";
        private readonly string it_Cancel = "_Annulla";
        private readonly string it_Yes = "_Sì";
        private readonly string it_No = "_No";

        private readonly string es_OK = "_Aceptar";
        private readonly string es_Cancel = "_Cancelar";
        private readonly string es_Yes = "_Sí";
        private readonly string es_No = "_No";

        private readonly string cs_OK = "_OK";
        private readonly string cs_Cancel = "_Zrušit";
        private readonly string cs_Yes = "_Ano";
        private readonly string cs_No = "_Ne";

        private readonly string da_OK = "_OK";
        private readonly string da_Cancel = "_Cancel";
        private readonly string da_Yes = "_Ja";
        private readonly string da_No = "_Nej";

        private readonly string ru_OK = "_OK";
        private readonly string ru_Cancel = "_Отменить";
        private readonly string ru_Yes = "_Да";
        private readonly string ru_No = "_Нет";

        /// <summary>
        /// Only the Japanese OK label carries an underscore, so the other three Japanese buttons
        /// get no access key.
        /// </summary>
        private readonly string ja_OK = "_OK";
        private readonly string ja_Cancel = "キャンセル";
        private readonly string ja_Yes = "はい";
        private readonly string ja_No = "いいえ";

        private readonly string zh_OK = "确定";
        private readonly string zh_Cancel = "取消";
        private readonly string zh_Yes = "是";
        private readonly string zh_No = "否";
        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxDialog"/> class.
        /// </summary>
        public MessageBoxDialog()
        {
            // The buttons are created by InitializeComponent, so LocalizeButtons must run after it
            // or btnOK and the others would still be null.
            InitializeComponent();
            // The language is read once here, so a UI culture changed after construction does not
            // relabel the buttons.
            LocalizeButtons();
        }

        #endregion Constructors 

        #region  OnClosing()

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // None is still the value only if no button handler ran, as with the title-bar close
            // button or Alt+F4, so those closes are reported to the caller as Cancel.
            if (MessageBoxResult == System.Windows.MessageBoxResult.None)
            {
                MessageBoxResult = System.Windows.MessageBoxResult.Cancel;
            }
            // The result is set before the base call so that handlers of the Closing event already
            // see the final value.
            base.OnClosing(e);
        }

        #endregion Methods (4) 

        #region Properties (5) 

        /// <summary>
        /// Extra Checkbox Content.
        /// </summary>
        public static readonly DependencyProperty ExtraCheckBoxContentProperty = DependencyProperty.Register("ExtraCheckBoxContent", typeof(string),
              typeof(MessageBoxDialog), new PropertyMetadata("Don't show again"));

        /// <summary>
        /// Extra Checkbox Value.
        /// </summary>
        public static readonly DependencyProperty ExtraCheckBoxValueProperty = DependencyProperty.Register("ExtraCheckBoxValue", typeof(bool),
              typeof(MessageBoxDialog), new PropertyMetadata(false));

        /// <summary>
        /// Image Property.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource),
              typeof(MessageBoxDialog), new PropertyMetadata(null, OnImagePropertyChange));

        /// <summary>
        /// MessageBoxButton Property.
        /// </summary>
        public static readonly DependencyProperty MessageBoxButtonProperty = DependencyProperty.Register("MessageBoxButton", typeof(System.Windows.MessageBoxButton),
              typeof(MessageBoxDialog), new PropertyMetadata(System.Windows.MessageBoxButton.OK, OnMessageBoxButtonPropertyChanged));

        /// <summary>
        /// MessageBoxResult Property.
        /// </summary>
        public static readonly DependencyProperty MessageBoxResultProperty = DependencyProperty.Register("MessageBoxResult", typeof(System.Windows.MessageBoxResult),
              typeof(MessageBoxDialog), new PropertyMetadata(System.Windows.MessageBoxResult.None, OnMessageBoxResultPropertyChanged));

        /// <summary>
        /// Message Text Property.
        /// </summary>
        public static readonly DependencyProperty MessageTextProperty = DependencyProperty.Register("MessageText", typeof(string),
              typeof(MessageBoxDialog), new PropertyMetadata(string.Empty));

        /// <summary>
        /// ShowExtraCheckBox Property.
        /// </summary>
        public static readonly DependencyProperty ShowExtraCheckBoxProperty = DependencyProperty.Register("ShowExtraCheckBox", typeof(bool),
              typeof(MessageBoxDialog), new PropertyMetadata(false));
        #endregion Properties 

        #region Methods (12) 
        // Public Methods (1) 

        /// <summary>
        /// Extra Check Box Content.
        /// </summary>
        public string ExtraCheckBoxContent
        {
            get { return (string)GetValue(ExtraCheckBoxContentProperty); }
            set { SetValue(ExtraCheckBoxContentProperty, value); }
        }

        /// <summary>
        /// Extra Check Box Value.
        /// </summary>
        public bool ExtraCheckBoxValue
        {
            get { return (bool)GetValue(ExtraCheckBoxValueProperty); }
            set { SetValue(ExtraCheckBoxValueProperty, value); }
        }

        /// <summary>
        /// Image Change.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnImagePropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every dialog, so the dialog being changed is
            // taken from d.
            var target = d as MessageBoxDialog;
            var newValue = e.NewValue as ImageSource;

            // A null image is ignored, so clearing Image leaves imgLarge visible with its last
            // source.
            if (target != null && newValue != null)
            {
                target.imgLarge.Visibility = Visibility.Visible;
                target.imgLarge.Source = newValue;
            }
        }

        /// <summary>
        /// Get or set the image.
        /// </summary>
        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// MessageBoxButton Change.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnMessageBoxButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The switch only shows the buttons its case names and collapses OK for the Yes/No
            // sets. The default button, the one pressed by Enter, is OK for the OK sets and Yes
            // for the Yes/No sets.
            MessageBoxDialog dlg = d as MessageBoxDialog;

            switch ((System.Windows.MessageBoxButton)e.NewValue)
            {
                case System.Windows.MessageBoxButton.OK:
                    dlg.btnOK.Visibility = Visibility.Visible;
                    dlg.btnOK.IsDefault = true;
                    // The focus call is queued on the dispatcher instead of run at once, so it
                    // runs after the current property change has finished and the dispatcher
                    // reaches Render-priority work.
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnOK); }), DispatcherPriority.Render);
                    break;

                case System.Windows.MessageBoxButton.OKCancel:
                    dlg.btnCancel.Visibility = Visibility.Visible;
                    dlg.btnOK.Visibility = Visibility.Visible;
                    dlg.btnOK.IsDefault = true;
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnOK); }), DispatcherPriority.Render);
                    break;

                case System.Windows.MessageBoxButton.YesNo:
                    dlg.btnOK.Visibility = Visibility.Collapsed;
                    dlg.btnOK.IsDefault = false;
                    dlg.btnNo.Visibility = Visibility.Visible;
                    dlg.btnYes.Visibility = Visibility.Visible;
                    dlg.btnYes.IsDefault = true;
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnYes); }), DispatcherPriority.Render);
                    break;

                case System.Windows.MessageBoxButton.YesNoCancel:
                    dlg.btnOK.Visibility = Visibility.Collapsed;
                    dlg.btnOK.IsDefault = false;
                    dlg.btnCancel.Visibility = Visibility.Visible;
                    dlg.btnNo.Visibility = Visibility.Visible;
                    dlg.btnYes.Visibility = Visibility.Visible;
                    dlg.btnYes.IsDefault = true;
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnYes); }), DispatcherPriority.Render);
                    // Three buttons need more room than the other sets, so this set also fixes the
                    // width at 440, on top of the MinWidth that Resize computes later.
                    dlg.Width = 440;
                    break;
            }
        }

        /// <summary>
        /// Set/Get the button type.
        /// </summary>
        public System.Windows.MessageBoxButton MessageBoxButton
        {
            get { return (System.Windows.MessageBoxButton)GetValue(MessageBoxButtonProperty); }
            set { SetValue(MessageBoxButtonProperty, value); }
        }

        /// <summary>
        /// MessageBoxResult Change.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnMessageBoxResultPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
             // Setting MessageBoxResult to Cancel or No preselects that answer by moving the
             // default flag and focus to its button. Other results change nothing here.
             MessageBoxDialog dlg = d as MessageBoxDialog;

            // The button set is read at the moment the result changes, so a caller that wants to
            // preselect an answer must set MessageBoxButton first. Otherwise the type checks below
            // see the default OK and do nothing.
            System.Windows.MessageBoxButton type = dlg.MessageBoxButton;
            System.Windows.MessageBoxResult result = (System.Windows.MessageBoxResult)e.NewValue;

            // The click handlers also set MessageBoxResult, so clicking Cancel or No runs this
            // branch too, just before the window closes.
            if (result == System.Windows.MessageBoxResult.Cancel)
            {
                if (type == System.Windows.MessageBoxButton.OKCancel)
                {
                    dlg.btnOK.IsDefault = false;
                    dlg.btnCancel.IsDefault = true;
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnCancel); }), DispatcherPriority.Render);
                }
                else if (type == System.Windows.MessageBoxButton.YesNoCancel)
                {
                    dlg.btnYes.IsDefault = false;
                    dlg.btnNo.IsDefault = false;
                    dlg.btnCancel.IsDefault = true;
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnCancel); }), DispatcherPriority.Render);
                }
            }
            else if (result == System.Windows.MessageBoxResult.No)
            {
                // No is only meaningful when a No button exists. With OK or OKCancel, a No result
                // changes neither default nor focus.
                if (type == System.Windows.MessageBoxButton.YesNo)
                {
                    dlg.btnYes.IsDefault = false;
                    dlg.btnNo.IsDefault = true;
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnNo); }), DispatcherPriority.Render);
                }
                else if (type == System.Windows.MessageBoxButton.YesNoCancel)
                {
                    dlg.btnYes.IsDefault = false;
                    dlg.btnNo.IsDefault = true;
                    dlg.btnCancel.IsDefault = false;
                    dlg.Dispatcher.BeginInvoke(new Action(() => { Keyboard.Focus(dlg.btnNo); }), DispatcherPriority.Render);
                }
            }
        }

        /// <summary>
        /// Get or set the message box result.
        /// </summary>
        public System.Windows.MessageBoxResult MessageBoxResult
        {
            get { return (System.Windows.MessageBoxResult)GetValue(MessageBoxResultProperty); }
            set { SetValue(MessageBoxResultProperty, value); }
        }

        /// <summary>
        /// Get or set the message.
        /// </summary>
        public string MessageText
        {
            get { return (string)GetValue(MessageTextProperty); }
            set { SetValue(MessageTextProperty, value); }
        }

        /// <summary>
        /// Show Extra Check Box.
        /// </summary>
        public bool ShowExtraCheckBox
        {
            get { return (bool)GetValue(ShowExtraCheckBoxProperty); }
            set { SetValue(ShowExtraCheckBoxProperty, value); }
        }

        /// <summary>
        /// LocalizeButtons
        /// </summary>
        private void LocalizeButtons()
        {
            // Only the language part of the culture counts, so de-AT and de-CH both map to de. Any
            // language without a case falls to the English labels in default.
            switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "cs":
                    btnOK.Content = cs_OK;
                    btnCancel.Content = cs_Cancel;
                    btnYes.Content = cs_Yes;
                    btnNo.Content = cs_No;
                    break;

                case "da":
                    btnOK.Content = da_OK;
                    btnCancel.Content = da_Cancel;
                    btnYes.Content = da_Yes;
                    btnNo.Content = da_No;
                    break;

                case "de":
                    btnOK.Content = de_OK;
                    btnCancel.Content = de_Cancel;
                    btnYes.Content = de_Yes;
                    btnNo.Content = de_No;
                    break;

                 case "en":
                    btnOK.Content = en_OK;
                    btnCancel.Content = en_Cancel;
                    btnYes.Content = en_Yes;
                    btnNo.Content = en_No;
                    break;
                   
                case "es":
                    btnOK.Content = es_OK;
                    btnCancel.Content = es_Cancel;
                    btnYes.Content = es_Yes;
                    btnNo.Content = es_No;
                    break;

                case "fr":
                    btnOK.Content = fr_OK;
                    btnCancel.Content = fr_Cancel;
                    btnYes.Content = fr_Yes;
                    btnNo.Content = fr_No;
                    break;

                case "it":
                    btnOK.Content = it_OK;
                    btnCancel.Content = it_Cancel;
                    btnYes.Content = it_Yes;
                    btnNo.Content = it_No;
                    break;

                case "ja":
                    btnOK.Content = ja_OK;
                    btnCancel.Content = ja_Cancel;
                    btnYes.Content = ja_Yes;
                    btnNo.Content = ja_No;
                    break;

                case "ru":
                    btnOK.Content = ru_OK;
                    btnCancel.Content = ru_Cancel;
                    btnYes.Content = ru_Yes;
                    btnNo.Content = ru_No;
                    break;

                case "zh":
                    btnOK.Content = zh_OK;
                    btnCancel.Content = zh_Cancel;
                    btnYes.Content = zh_Yes;
                    btnNo.Content = zh_No;
                    break;

                // Unlisted languages, including the invariant culture, get the English labels.
                default:
                    btnOK.Content = en_OK;
                    btnCancel.Content = en_Cancel;
                    btnYes.Content = en_Yes;
                    btnNo.Content = en_No;
                    break;
            }
        }

        /// <summary>
        /// Measure String
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        private Size MeasureString(string candidate)
        {
            // PixelsPerDip carries the monitor's DPI scale into FormattedText so the measured
            // width matches what will be drawn.
            double dpi = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            // The text is measured with txtMessage's font family, style, weight, stretch and size,
            // so the result matches the message as displayed. With no maximum width set, lines
            // break only at explicit newlines, so the width is that of the longest line.
            FormattedText formattedText = new FormattedText(candidate, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight
                                    , new Typeface(this.txtMessage.FontFamily, this.txtMessage.FontStyle, this.txtMessage.FontWeight, this.txtMessage.FontStretch)
                                    , this.txtMessage.FontSize, Brushes.Black, dpi);

            // The width and height are in device-independent units, the same units as the window's
            // MinWidth.
            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// Resize the dialog.
        /// </summary>
        private void Resize()
        {
            // Every amount in Resize is in device-independent units. img is the horizontal room
            // reserved for the large image.
            double img = 0.0;
            double messageLength;
            double extraCheckboxLength = 0.0;
            double minimumWidth;

            // The image takes 76 units only when Image is set, whether or not the callback has
            // made imgLarge visible.
            if (Image != null)
            {
                img = 76.0;
            }

            // Measures the message as one line per explicit line break. Only its width is used.
            messageLength = MeasureString(MessageText).Width;

            // Long messages are clamped to fixed widths, leaving the text block to wrap. A width
            // of 500 becomes 372, a width above 7000 becomes 680, and a width of 300 is kept as
            // is.
            if (messageLength > 7000)
            {
                messageLength = 680;
            }
            else if (messageLength > 352)
            {
                messageLength = 372;
            }

            // The checkbox width is its text width plus 26 for the box itself, so a label
            // measuring 100 gives 126. It is computed whenever the text is non-empty but only used
            // when ShowExtraCheckBox is true.
            if (ExtraCheckBoxContent != String.Empty)
            {
                extraCheckboxLength = MeasureString(ExtraCheckBoxContent).Width + 26.0;
            }

            // Each button set has a base width for its buttons. With the checkbox shown, that base
            // is a smaller amount plus the checkbox width, for example 230 + 126 = 356 for
            // OKCancel. Without it, the fixed width is 320, or 360 for YesNoCancel. YesNo uses the
            // final else.
            if (MessageBoxButton == System.Windows.MessageBoxButton.OKCancel)
            {
                minimumWidth = ShowExtraCheckBox ? 230.0 + extraCheckboxLength : 320.0;
            }
            else if (MessageBoxButton == System.Windows.MessageBoxButton.OK)
            {
                minimumWidth = ShowExtraCheckBox ? 120.0 + extraCheckboxLength : 320.0;
            }
            else if (MessageBoxButton == System.Windows.MessageBoxButton.YesNoCancel)
            {
                minimumWidth = ShowExtraCheckBox ? 340.0 + extraCheckboxLength : 360.0;
            }
            else
            {
                minimumWidth = ShowExtraCheckBox ? 230.0 + extraCheckboxLength : 320.0;
            }

            // MinWidth is the larger of the button row and image-plus-message, plus 32 of margin.
            // With OK, no checkbox, an image and a 200-wide message, 320 beats 276 and MinWidth is
            // 352. With OKCancel, a 356 button row, an image and a 500-wide message clamped to
            // 372, the sum 448 wins and MinWidth is 480.
            if (minimumWidth > (img + messageLength))
            {
                this.MinWidth = minimumWidth + 32.0;   // 32.0 is the margin
            }
            else
            {
                this.MinWidth = img + messageLength + 32.0;   // 32.0 is the margin
            }

        }

        #endregion Methods 

        #region EventHandler

        /// <summary>
        /// BtnYes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            // Each click handler sets the result before Close, so OnClosing finds a value other
            // than None and keeps it.
            MessageBoxResult = System.Windows.MessageBoxResult.Yes;
            this.Close();
        }

        /// <summary>
        /// BtnNo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = System.Windows.MessageBoxResult.No;
            this.Close();
        }

        /// <summary>
        /// BtnOk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = System.Windows.MessageBoxResult.OK;
            this.Close();
        }

        /// <summary>
        /// BtnCancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // This records Cancel and closes the dialog.
            MessageBoxResult = System.Windows.MessageBoxResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Dlg Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageBoxDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Switching Topmost on and straight off lifts the window to the front of the z-order
            // without leaving it pinned above other windows.
            this.Topmost = true;
            this.Topmost = false;

            // Resize runs once, on Loaded, using the properties as they are then. Text, image or
            // button changes made afterwards do not change MinWidth.
            Resize();
        }

        /// <summary>
        /// DlgKeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageBoxDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles Ctrl+C with either Ctrl key, checking the modifier state with
            // Keyboard.IsKeyDown while C is the key being pressed.
            if (e.Key == Key.C)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    // The copied text is the title, a dashed line, the message, another dashed
                    // line, then one line naming the buttons. For German YesNo that line reads
                    // "Yes (Ja) + No (Nein)".
                    StringBuilder messageText = new StringBuilder();
                    messageText.AppendLine(this.Title);
                    messageText.AppendLine("------------------------------------------------------");
                    messageText.AppendLine(this.MessageText);
                    messageText.AppendLine("------------------------------------------------------");
                    
                    switch (MessageBoxButton)
                    {
                        case System.Windows.MessageBoxButton.OK:
                            messageText.AppendLine($"OK ({this.btnOK.Content})");
                            break;

                        case System.Windows.MessageBoxButton.OKCancel:
                            // Underscores are removed from the labels in these cases so access-key
                            // markers do not appear in the copied text. The OK case above inserts
                            // the label as it is.
                            messageText.AppendLine($"OK ({this.btnOK.Content.ToString().Replace("_", "")}) + Cancel ({this.btnCancel.Content.ToString().Replace("_", "")})");
                            break;

                        case System.Windows.MessageBoxButton.YesNo:
                            messageText.AppendLine($"Yes ({this.btnYes.Content.ToString().Replace("_", "")}) + No ({this.btnNo.Content.ToString().Replace("_", "")})");
                            break;

                        case System.Windows.MessageBoxButton.YesNoCancel:
                            messageText.AppendLine($"Yes ({this.btnYes.Content.ToString().Replace("_", "")}) + No ({this.btnNo.Content.ToString().Replace("_", "")}) + Cancel ({this.btnCancel.Content.ToString().Replace("_", "")})");
                            break;

                        default:
                            messageText.AppendLine("Buttons: confused !");
                            break;
                    }

                    // SetText replaces whatever the clipboard held with this plain-text summary.
                    Clipboard.SetText(messageText.ToString());
                }
            }
        }
        #endregion EventHandler
    }
}
