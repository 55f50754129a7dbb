/*
 * A ComboBoxItem subclass whose static constructor makes WPF resolve its default theme style under
 * the BKComboBoxItem key.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public class BKComboBoxItem : ComboBoxItem
	{
		static BKComboBoxItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BKComboBoxItem), new FrameworkPropertyMetadata(typeof(BKComboBoxItem)));
		}
	}
}
