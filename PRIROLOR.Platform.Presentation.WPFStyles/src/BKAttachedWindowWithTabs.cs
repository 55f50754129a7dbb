/*
 * An attached window that differs only in its default style key, so a style keyed to this type
 * applies to it.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    using System.Windows;

    public class BKAttachedWindowWithTabs : BKAttachedWindow
    {
        static BKAttachedWindowWithTabs()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKAttachedWindowWithTabs), new FrameworkPropertyMetadata(typeof(BKAttachedWindowWithTabs)));
        }
    }
}
