/*
 * Provides three attached string properties, Header, Description and DisabledReason, and builds an
 * element's tooltip from their combined values. Each change callback reads the other two values
 * from the same element and rebuilds the tooltip. If the header or the disabled reason is
 * non-empty, the callback assigns a new BKToolTipContent that carries all three values; otherwise
 * it assigns the description string alone. Header and Description changes also set a 500 ms
 * initial delay and a 20 s show duration on the element. The last change therefore decides the
 * tooltip from all three current values.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKToolTip : ToolTip
    {
        /// <summary>
        /// An attached string that defaults to empty. The change callback runs only when the value
        /// differs, so setting the empty string on a fresh element does nothing.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.RegisterAttached("Header",
                                                    typeof(string),
                                                    typeof(BKToolTip),
                                                    new FrameworkPropertyMetadata("",
                                                                FrameworkPropertyMetadataOptions.AffectsRender,
                                                                new PropertyChangedCallback(OnHeaderPropertyChanged)));

        /// <summary>
        /// Example: Header "Save" with Description "Writes the file" and no reason gives content
        /// whose Header is "Save" and whose Content is "Writes the file". Clearing Header to empty
        /// then falls back to the plain description string. A null new value counts as an empty
        /// header.
        /// </summary>
        private static void OnHeaderPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string header = "";
            if (e.NewValue != null)
                header = e.NewValue.ToString();
            FrameworkElement fe = d as FrameworkElement;
            // The tooltip calls need a FrameworkElement. On any other object the value is stored,
            // but no tooltip is built.
            if( fe != null)
            {
                // use a short delay, to show the tooltip quickly, and leave it visible for a while
                ToolTipService.SetInitialShowDelay(fe, 500);
                ToolTipService.SetShowDuration(fe, 20000);

                // construct some content when there is a header or a DisabledReason
                string description = GetDescription(fe);
                string disabledReason = GetDisabledReason(fe);
                if (!string.IsNullOrEmpty(disabledReason) || !string.IsNullOrEmpty(header))
                {
                    var content = new BKToolTipContent();
                    content.Header = header;
                    content.Content = description;
                    content.Reason = disabledReason;
                    fe.ToolTip = content;
                }
                else
                    fe.ToolTip = GetDescription(fe);
            }
        }

        /// <summary>
        /// Takes any UIElement, but the callback builds a tooltip only for FrameworkElement
        /// targets.
        /// </summary>
        public static void SetHeader(UIElement element, string value)
        {
            element.SetValue(HeaderProperty, value);
        }

        public static string GetHeader(UIElement element)
        {
            return (string)element.GetValue(HeaderProperty);
        }


        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.RegisterAttached("Description",
                                                    typeof(string),
                                                    typeof(BKToolTip),
                                                    new FrameworkPropertyMetadata("",
                                                                FrameworkPropertyMetadataOptions.AffectsRender,
                                                                new PropertyChangedCallback(OnDescriptionPropertyChanged)));

        /// <summary>
        /// Does the same rebuild as the Header callback, using the new description as Content and
        /// reading the stored Header and DisabledReason from the element.
        /// </summary>
        private static void OnDescriptionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string description = "";
            if (e.NewValue != null)
                description = e.NewValue.ToString();
            FrameworkElement fe = d as FrameworkElement;
            if (fe != null)
            {
                // use a short delay, to show the tooltip quickly, and leave it visible for a while
                ToolTipService.SetInitialShowDelay(fe, 500);
                ToolTipService.SetShowDuration(fe, 20000);

                // construct some content when there is a header or a DisabledReason
                string header = GetHeader(fe);
                string disabledReason = GetDisabledReason(fe);
                // A description alone never produces the structured content; a header or a reason
                // must be present beside it.
                if (!string.IsNullOrEmpty(disabledReason) || !string.IsNullOrEmpty(header))
                {
                    var content = new BKToolTipContent();
                    content.Header = header;
                    content.Content = description;
                    content.Reason = disabledReason;
                    fe.ToolTip = content;
                }
                else
                    fe.ToolTip = GetDescription(fe);
            }
        }

        public static void SetDescription(UIElement element, string value)
        {
            element.SetValue(DescriptionProperty, value);
        }

        public static string GetDescription(UIElement element)
        {
            return (string)element.GetValue(DescriptionProperty);
        }


        public static readonly DependencyProperty DisabledReasonProperty =
            DependencyProperty.RegisterAttached("DisabledReason",
                                                    typeof(string),
                                                    typeof(BKToolTip),
                                                    new FrameworkPropertyMetadata("",
                                                                FrameworkPropertyMetadataOptions.AffectsRender,
                                                                new PropertyChangedCallback(OnDisabledReasonPropertyChanged)));

        /// <summary>
        /// Rebuilds the tooltip like the other two callbacks but does not touch the show delay or
        /// duration. An element given only a DisabledReason keeps whatever timing it already had.
        /// </summary>
        private static void OnDisabledReasonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            string disabledReason = "";
            if (e.NewValue != null)
                disabledReason = e.NewValue.ToString();
            FrameworkElement fe = d as FrameworkElement;
            if (fe != null)
            {
                // construct some content when there is a header or a DisabledReason
                string header = GetHeader(fe);
                string description = GetDescription(fe);
                // Example: the reason "No file open" with an empty Header and Description still
                // produces content, with only Reason filled in.
                if (!string.IsNullOrEmpty(disabledReason) || !string.IsNullOrEmpty(header))
                {
                    var content = new BKToolTipContent();
                    content.Header = header;
                    content.Content = description;
                    content.Reason = disabledReason;
                    fe.ToolTip = content;
                }
                else
                    fe.ToolTip = GetDescription(fe);
            }
        }

        public static void SetDisabledReason(UIElement element, string value)
        {
            element.SetValue(DisabledReasonProperty, value);
        }

        public static string GetDisabledReason(UIElement element)
        {
            return (string)element.GetValue(DisabledReasonProperty);
        }
    }
}
