/*
 * Window subclass that overrides the default style key to its own type, so a theme can give it a
 * template of its own.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKDialogWithTabs : BKWindow
    {
        public BKDialogWithTabs()
        {

        }

        static BKDialogWithTabs()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKDialogWithTabs), new FrameworkPropertyMetadata(typeof(BKDialogWithTabs)));
        }
    }
}
