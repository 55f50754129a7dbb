/*
 * Toggle button type whose only addition is its own default style key, so WPF resolves a theme
 * style keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public class BKFavoriteToggleButton : BKToggleButton
	{
		static BKFavoriteToggleButton()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BKFavoriteToggleButton), new FrameworkPropertyMetadata(typeof(BKFavoriteToggleButton)));
		}

		public BKFavoriteToggleButton()
		{
		}
	}
}
