/*
 * An Image subclass whose static constructor redirects the default style key, so images of this
 * type pick up the theme's own style.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKListBoxIcon : Image
    {
        #region Constructors

        public BKListBoxIcon()
        {
        }

        static BKListBoxIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKListBoxIcon), new FrameworkPropertyMetadata(typeof(BKListBoxIcon)));
        }

        #endregion // Constructors
    }
}
