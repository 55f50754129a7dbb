/*
 * A Menu subclass whose static constructor keys WPF's default theme style lookup to BKContextMenu
 * rather than Menu.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public class BKContextMenu : Menu
	{
		static BKContextMenu()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BKContextMenu), new FrameworkPropertyMetadata(typeof(BKContextMenu)));
		}

	}
}
