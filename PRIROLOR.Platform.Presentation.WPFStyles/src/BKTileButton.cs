using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    /// <summary>
    ///     Represents a clickable tile (TilePanel).
    /// </summary>
    public class BKTileButton : BKButton
    {
        /// <summary>
        ///     Initializes static members of the <see cref="BKTileButton" /> class.
        /// </summary>
        static BKTileButton()
        {
            // Makes the control use its own theme style keyed by this type instead of the BKButton
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKTileButton), new FrameworkPropertyMetadata(typeof(BKTileButton)));
        }

        /// <summary>
        ///     Identifies the <see cref="TileSpacing" /> dependency property
        /// </summary>
        public static readonly DependencyProperty TileSpacingProperty = DependencyProperty.Register(
            "TileSpacing",
            typeof(TileSpacing),
            typeof(BKTileButton),
            new PropertyMetadata(TileSpacing.Spaced));

        /// <summary>
        ///     Identifies the <see cref="TileStyle" /> dependency property
        /// </summary>
        public static readonly DependencyProperty TileStyleProperty = DependencyProperty.Register(
            "TileStyle",
            typeof(TileStyle),
            typeof(BKTileButton),
            new PropertyMetadata(TileStyle.NeutralMetro));

        /// <summary>
        ///     Identifies the <see cref="TileMode" /> dependency property
        /// </summary>
        public static readonly DependencyProperty TileModeProperty = DependencyProperty.Register(
            "TileMode",
            typeof(TileMode),
            typeof(BKTileButton),
            new PropertyMetadata(TileMode.Neutral));

        /// <summary>
        ///     Identifies the <see cref="TileIconSize" /> dependency property
        /// </summary>
        public static readonly DependencyProperty TileIconSizeProperty = DependencyProperty.Register(
            "TileIconSize",
            typeof(TileIconSize),
            typeof(BKTileButton),
            new PropertyMetadata(TileIconSize.Auto));

        /// <summary>
        ///     Gets or sets the spacing of the empty space to the majorcontrol Elements.
        /// </summary>
        public TileSpacing TileSpacing
        {
            get { return (TileSpacing)this.GetValue(TileSpacingProperty); }
            set { this.SetValue(TileSpacingProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the style of the tile
        /// </summary>
        /// <value>
        ///     The tile style.
        /// </value>
        public TileStyle TileStyle
        {
            get { return (TileStyle)this.GetValue(TileStyleProperty); }
            set { this.SetValue(TileStyleProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the mode of the tile
        /// </summary>
        /// <value>
        ///     The TileMode.
        /// </value>
        public TileMode TileMode
        {
            get { return (TileMode)this.GetValue(TileModeProperty); }
            set { this.SetValue(TileModeProperty, value); }
        }

        /// <summary>
        ///     Gets or sets the size of the image inside the tile
        /// </summary>
        /// <value>
        ///     The @TileIconSize.
        /// </value>
        public TileIconSize TileIconSize
        {
            get { return (TileIconSize)this.GetValue(TileIconSizeProperty); }
            set { this.SetValue(TileIconSizeProperty, value); }
        }
    }
}
