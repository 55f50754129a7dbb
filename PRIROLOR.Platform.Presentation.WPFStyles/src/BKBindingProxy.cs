/*
 * Keeps any object in a Data dependency property on a Freezable; CreateInstanceCore supplies the
 * new empty proxy that Freezable needs when it clones one.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	public class BKBindingProxy : Freezable
	{
		protected override Freezable CreateInstanceCore()
		{
			return new BKBindingProxy();
		}

		public object Data
		{
			get
			{
				return GetValue(DataProperty);
			}
			set
			{
				SetValue(DataProperty, value);
			}
		}

		public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BKBindingProxy));
	}
}
