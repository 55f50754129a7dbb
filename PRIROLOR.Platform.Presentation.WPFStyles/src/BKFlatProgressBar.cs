/*
 * Progress bar type that only overrides the default style key, so WPF looks up a theme style keyed
 * to this type.
 */
using System.Windows;
using System.Windows.Controls;
using PRIROLOR.Platform.Presentation.WPFStyles;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public class BKFlatProgressBar : BKProgressBar
	{
		public BKFlatProgressBar()
		{
		}

		static BKFlatProgressBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKFlatProgressBar), new FrameworkPropertyMetadata(typeof(BKFlatProgressBar)));
        }
	}
}
