/*
 * A ToggleButton for the large toolbar that holds an off and an on version of both its icon and
 * its label, plus a mode value and a toggled background for its style. There are only dependency
 * properties and a default style key override. The class never reads any of these values, so a
 * style or binding has to choose between the off and on values. Unlike the other toolbar buttons
 * here, no HasIcon flag is kept in step with the icons.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    /// Checking works the same as in the base ToggleButton, because OnToggle is not overridden.
    /// </summary>
    public class BKLargeToolBarSliderButton : ToggleButton
    {
        #region Constructors

        static BKLargeToolBarSliderButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKLargeToolBarSliderButton), new FrameworkPropertyMetadata(typeof(BKLargeToolBarSliderButton)));
        }

        #endregion // Constructors

        #region Dependency Properties

        ///
        /// Size Dependency Property
        ///
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(BKToolBarButtonSize), typeof(BKLargeToolBarSliderButton),
                new PropertyMetadata(BKToolBarButtonSize.Large));

        /// <summary>
        /// Defaults to BKToolBarButtonSize.Large.
        /// </summary>
        public BKToolBarButtonSize Size
        {
            get { return (BKToolBarButtonSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        ///
        /// OffStateIcon Dependency Property
        ///
        public static readonly DependencyProperty OffStateIconProperty =
            DependencyProperty.Register("OffStateIcon", typeof(ImageSource), typeof(BKLargeToolBarSliderButton),
                new PropertyMetadata(null));

        /// <summary>
        /// Defaults to null. There is no change callback, so setting it updates nothing else.
        /// </summary>
        public ImageSource OffStateIcon
        {
            get { return (ImageSource)GetValue(OffStateIconProperty); }
            set { SetValue(OffStateIconProperty, value); }
        }

        ///
        /// OnStateIcon Dependency Property
        ///
        public static readonly DependencyProperty OnStateIconProperty =
            DependencyProperty.Register("OnStateIcon", typeof(ImageSource), typeof(BKLargeToolBarSliderButton),
                new PropertyMetadata(null));

        /// <summary>
        /// Defaults to null and has no change callback. It is independent of OffStateIcon, so
        /// either icon or both can be left unset.
        /// </summary>
        public ImageSource OnStateIcon
        {
            get { return (ImageSource)GetValue(OnStateIconProperty); }
            set { SetValue(OnStateIconProperty, value); }
        }

        ///
        /// OffStateLabel Dependency Property
        ///
        public static readonly DependencyProperty OffStateLabelProperty =
            DependencyProperty.Register("OffStateLabel", typeof(string), typeof(BKLargeToolBarSliderButton),
                new PropertyMetadata(""));

        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        public string OffStateLabel
        {
            get { return (string)GetValue(OffStateLabelProperty); }
            set { SetValue(OffStateLabelProperty, value); }
        }

        ///
        /// OnStateLabel Dependency Property
        ///
        public static readonly DependencyProperty OnStateLabelProperty =
            DependencyProperty.Register("OnStateLabel", typeof(string), typeof(BKLargeToolBarSliderButton),
                new PropertyMetadata(""));

        /// <summary>
        /// Defaults to an empty string. It is kept separately from OffStateLabel, so both labels
        /// must be set for both states to show text.
        /// </summary>
        public string OnStateLabel
        {
            get { return (string)GetValue(OnStateLabelProperty); }
            set { SetValue(OnStateLabelProperty, value); }
        }

        ///
        /// SliderButtonMode Dependency Property
        ///
        public static readonly DependencyProperty SliderButtonModeProperty =
            DependencyProperty.Register("SliderButtonMode", typeof(SliderButtonMode), typeof(BKLargeToolBarSliderButton),
                new PropertyMetadata(SliderButtonMode.Label));

        /// <summary>
        /// Defaults to SliderButtonMode.Label. The property has the same name as its enum type, so
        /// inside this class the name SliderButtonMode can refer to either one depending on
        /// context.
        /// </summary>
        public SliderButtonMode SliderButtonMode
        {
            get { return (SliderButtonMode)GetValue(SliderButtonModeProperty); }
            set { SetValue(SliderButtonModeProperty, value); }
        }

        ///
        /// ToggledBackground Dependency Property
        ///
        public static readonly DependencyProperty ToggledBackgroundProperty =
            DependencyProperty.Register("ToggledBackground", typeof(Brush), typeof(BKLargeToolBarSliderButton),
                new PropertyMetadata(BKBrushes.ScrollThumbBackground));

        /// <summary>
        /// The default is BKBrushes.ScrollThumbBackground, not the ToggledButtonBackground brush
        /// that the radio button uses. This one object is shared by every instance that leaves the
        /// property unset.
        /// </summary>
        public Brush ToggledBackground
        {
            get { return (Brush)GetValue(ToggledBackgroundProperty); }
            set { SetValue(ToggledBackgroundProperty, value); }
        }
        #endregion // Dependency Properties
    }
}
