using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
	/// <summary>
	/// ComboBox with extra template properties. HasIcon is kept in step with Icon by the Icon
	/// change callback.
	/// </summary>
	public class BKComboBox : ComboBox
	{
		/// <summary>
		/// Dependency property: Icon property.
		/// Holds the icon image for the combobox.
		/// </summary>
		public static readonly DependencyProperty IconProperty =
			DependencyProperty.Register("Icon", typeof(ImageSource), typeof(BKComboBox),
				new PropertyMetadata(default(ImageSource), OnIconPropertyChanged));

		/// <summary>
		/// Dependency property: HasIcon property.
		/// When expression is used, will update this dependency property.
		/// </summary>
		public static readonly DependencyProperty HasIconProperty =
			DependencyProperty.Register("HasIcon", typeof(bool), typeof(BKComboBox), new PropertyMetadata(false));

		/// <summary>
		/// Dependency property: ShowDropDown property.
		/// When expression is used, will update this dependency property.
		/// </summary>
		public static readonly DependencyProperty ShowDropDownProperty =
			DependencyProperty.Register("ShowDropDown", typeof(bool), typeof(BKComboBox), new PropertyMetadata(true));

		/// <summary>
		/// Dependency property: EditMode property.
		/// When expression is used, will update this dependency property.
		/// </summary>
		public static readonly DependencyProperty EditModeProperty =
			DependencyProperty.Register("EditMode", typeof(BKComboBoxEditMode), typeof(BKComboBox), new PropertyMetadata(BKComboBoxEditMode.Default));

		/// <summary>
		/// Dependency property: OverwriteText property.
		/// When expression is used, will update this dependency property.
		/// </summary>
		public static readonly DependencyProperty OverwriteTextProperty =
			DependencyProperty.Register("OverwriteText", typeof(string), typeof(BKComboBox),
				new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));



		/// <summary>
		/// Registers the default style of the combobox.
		/// </summary>
		static BKComboBox()
		{
			// This makes WPF look up the theme style keyed by this type instead of the ComboBox
			// style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BKComboBox), new FrameworkPropertyMetadata(typeof(BKComboBox)));
		}

		/// <summary>
		/// Icon image displayed in the combobox.
		/// </summary>
		public ImageSource Icon
		{
			get { return (ImageSource)GetValue(IconProperty); }
			set { SetValue(IconProperty, value); }
		}

		/// <summary>
		/// The IconProperty property has changed, we need to update HasIcon property.
		/// </summary>
		private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BKComboBox combobox = (BKComboBox)d;
			if (combobox != null)
				combobox.HasIcon = e.NewValue != null;
		}

		/// <summary>
		/// We have icon, render horizontal icon left spacer.
		/// </summary>
		public bool HasIcon
		{
			// HasIcon is recomputed on every Icon change, so a value set directly on it lasts only
			// until Icon next changes.
			get { return (bool)GetValue(HasIconProperty); }
			set { SetValue(HasIconProperty, value); }
		}

		/// <summary>
		/// Replacement for the attached visibility property DP.
		/// </summary>
		public bool ShowDropDown
		{
			// The default is true. It is stored separately from the base IsDropDownOpen and
			// IsEditable properties.
			get { return (bool)GetValue(ShowDropDownProperty); }
			set { SetValue(ShowDropDownProperty, value); }
		}

		/// <summary>
		/// Edit mode could be editable or noneditable (in line with desktop/backoffice)
		/// or it can be determined by the parent back office control automatically.
		/// </summary>
		public BKComboBoxEditMode EditMode
		{
			// This is plain storage with no callback, so this class does not change the base
			// IsEditable from it.
			get { return (BKComboBoxEditMode)GetValue(EditModeProperty); }
			set { SetValue(EditModeProperty, value); }
		}

		/// <summary>
		/// Holds the text which needs to be rendered as the user has tapped the drop down
		/// caret accessor.
		/// </summary>
		public string OverwriteText
		{
			// It binds two-way by default, so a binding without an explicit Mode still writes back
			// to its source.
			get { return (string)GetValue(OverwriteTextProperty); }
			set { SetValue(OverwriteTextProperty, value); }
		}
	}
}
