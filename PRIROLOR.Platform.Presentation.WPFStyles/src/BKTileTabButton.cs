using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     Represents a RadioButton used in task Tabs - ribbon toolbar (BKTileTabToolbar)
    /// </summary>
    public class BKTileTabButton : RadioButton
    {
        #region Dependency properties

        /// <summary>
        ///     Identifies the <see cref="Icon" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon",
            typeof(ImageSource),
            typeof(BKTileTabButton),
            new PropertyMetadata(null, OnIconPropertyChanged));

        /// <summary>
        ///     Gets or sets the image as the Icon of the Radio Button.
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                return (ImageSource)this.GetValue(IconProperty);
            }

            set
            {
                this.SetValue(IconProperty, value);
            }
        }

        /// <summary>
        ///     Identifies the <see cref="HasIcon" /> dependency property
        /// </summary>
        public static readonly DependencyProperty HasIconProperty = DependencyProperty.Register(
            "HasIcon",
            typeof(bool),
            typeof(BKTileTabButton),
            new PropertyMetadata(false));

        /// <summary>
        ///     Gets a bool value if the Button has an icon in property <see cref="Icon" />.
        /// </summary>
        public bool HasIcon
        {
            get
            {
                return (bool)this.GetValue(HasIconProperty);
            }

            set
            {
                this.SetValue(HasIconProperty, value);
            }
        }

        /// <summary>
        ///     Identifies the <see cref="IconPlacement" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IconPlacementProperty = DependencyProperty.Register(
            "IconPlacement",
            typeof(Dock),
            typeof(BKTileTabButton),
            new PropertyMetadata(Dock.Left));

        /// <summary>
        ///     Gets or sets the IconPlacement dependency property
        /// </summary>
        public Dock IconPlacement
        {
            get
            {
                return (Dock)this.GetValue(IconPlacementProperty);
            }

            set
            {
                this.SetValue(IconPlacementProperty, value);
            }
        }

        /// <summary>
        ///     Identifies the <see cref="IsAdministrationTask" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IsAdministrationTaskProperty = DependencyProperty.Register(
            "IsAdministrationTask",
            typeof(bool),
            typeof(BKTileTabButton),
            new PropertyMetadata(false));

        /// <summary>
        ///     Gets or sets the IsAdministrationTask dependency property
        /// </summary>
        public bool IsAdministrationTask
        {
            get
            {
                return (bool)this.GetValue(IsAdministrationTaskProperty);
            }

            set
            {
                this.SetValue(IsAdministrationTaskProperty, value);
            }
        }

        /// <summary>
        ///     Identifies the <see cref="IsCritical" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IsCriticalProperty = DependencyProperty.Register(
            "IsCritical",
            typeof(bool),
            typeof(BKTileTabButton),
            new PropertyMetadata(false));

        /// <summary>
        ///     Gets or sets a value indicating if the task handel heavy data or is system related.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                return (bool)this.GetValue(IsCriticalProperty);
            }

            set
            {
                this.SetValue(IsCriticalProperty, value);
            }
        }
        #endregion

        #region private

        static BKTileTabButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTileTabButton), new FrameworkPropertyMetadata(typeof(BKTileTabButton)));
        }

        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKTileTabButton control = d as BKTileTabButton;
            if (control != null)
            {
                // Setting Icon to null turns HasIcon off.
                control.HasIcon = e.NewValue != null;
            }
        }
        #endregion
    }
}
