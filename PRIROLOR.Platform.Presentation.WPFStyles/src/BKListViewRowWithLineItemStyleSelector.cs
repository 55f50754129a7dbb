/*
 * Builds a new ListViewItem style for each container, based on the ListViewItemWithLines resource.
 * The style gives a 2-unit bottom border to every row except the last one, which gets no border.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{

    public class BKListViewRowWithLineItemStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // With a null item or container there is no style, and a container that isn't inside a
            // ListView returns null as well.
            if (item == null || container == null)
                return null;

            var newStyle = new Style();
            newStyle.TargetType = typeof(ListViewItem);
            // FindResource throws if the application has no resource under this key, so the
            // resource has to be loaded before rows are generated.
            newStyle.BasedOn = (Style)Application.Current.FindResource(BKListStyles.ListViewItemWithLines);

            var newSetter = new Setter();
            newSetter.Property = Control.BorderThicknessProperty;

            ListView myListView = ItemsControl.ItemsControlFromItemContainer(container) as ListView;
            if (myListView == null)
                return null;
            int index = myListView.ItemContainerGenerator.IndexFromContainer(container);
            int count = myListView.Items.Count;

            // Example with 3 items: index 2 gets a zero border, while 0 and 1 get a bottom border
            // of 2. An unknown container has index -1, which still gets the bottom border unless
            // the list is empty.
            if (index == count - 1)
            {
                newSetter.Value = new Thickness(0, 0, 0, 0);
            }

            else
            {
                newSetter.Value = new Thickness(0, 0, 0, 2);
            }

            newStyle.Setters.Add(newSetter);

            return newStyle;
        }
    }
}
