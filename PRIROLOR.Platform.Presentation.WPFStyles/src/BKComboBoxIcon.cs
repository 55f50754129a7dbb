/*
 * An Image subclass whose only behaviour is pointing WPF's default theme style lookup at
 * BKComboBoxIcon instead of Image.
 */
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public class BKComboBoxIcon : Image
	{
		static BKComboBoxIcon()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BKComboBoxIcon), new System.Windows.FrameworkPropertyMetadata(typeof(BKComboBoxIcon)));
		}

	}
}
