/*
 * Overrides left mouse down on a list box item so that, after the normal item handling, any mouse
 * capture held by the owning selector is released.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKListBoxItem : ListBoxItem
    {
        private Selector ParentSelector
        {
            get
            {
                // Null when there is no owner or the owner is not a Selector; the ?. call below
                // then does nothing.
                return ItemsControl.ItemsControlFromItemContainer(this) as Selector;
            }
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.ParentSelector?.ReleaseMouseCapture();
        }
    }
}
