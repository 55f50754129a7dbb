using System.Windows;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Window with the BK look, base of the dialogs and main windows. It knows whether it is shown
    /// modal, and its template's close button raises CloseButtonClick before the window closes.
    /// </summary>
    public class BKWindow : BKWindowBase
    {
        public static readonly RoutedEvent CloseButtonClickEvent = EventManager.RegisterRoutedEvent("CloseButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BKWindow));

        private ButtonBase part_CloseButton;

        static BKWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKWindow), new FrameworkPropertyMetadata(typeof(BKWindow)));
        }

        /// <summary>
        /// Raised when the close button of the window's title bar is clicked. A handler that sets
        /// Handled keeps the window open.
        /// </summary>
        public event RoutedEventHandler CloseButtonClick
        {
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }
        }

        /// <summary>
        /// True while the window is shown through ShowDialog.
        /// </summary>
        public bool IsModal { get; private set; }

        public new bool? ShowDialog()
        {
            IsModal = true;
            try
            {
                return base.ShowDialog();
            }
            finally
            {
                IsModal = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (part_CloseButton != null)
            {
                part_CloseButton.Click -= Part_CloseButton_Click;
            }
            part_CloseButton = GetTemplateChild("PART_CloseButton") as ButtonBase;
            if (part_CloseButton != null)
            {
                part_CloseButton.Click += Part_CloseButton_Click;
            }
        }

        private void Part_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(CloseButtonClickEvent, this);
            RaiseEvent(args);
            if (!args.Handled)
            {
                Close();
            }
        }
    }
}
