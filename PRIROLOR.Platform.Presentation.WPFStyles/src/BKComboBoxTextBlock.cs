using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	// <summary>
	// Implements the combobox text block.
	// </summary>
	public class BKComboBoxTextBlock : BKTextBlock
	{
		static BKComboBoxTextBlock()
		{
			// This makes WPF use the theme style keyed by this type rather than the base style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BKComboBoxTextBlock), new FrameworkPropertyMetadata(typeof(BKComboBoxTextBlock)));
		}

	}
}
