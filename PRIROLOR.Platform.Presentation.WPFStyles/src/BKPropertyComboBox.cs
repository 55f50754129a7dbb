/*
 * Combo box variant that reports itself, through IBKEditable, as an editable test target and takes
 * a default style keyed to its own type.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPropertyComboBox : BKComboBox, IBKEditable
    {
        public bool IsEditableTestTarget
        {
            get { return true; }
        }

        public BKPropertyComboBox()
        {
            
        }

        static BKPropertyComboBox()
        {
            // Keying the default style to this type lets it be styled apart from its base combo
            // box.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyComboBox),
                new FrameworkPropertyMetadata(typeof(BKPropertyComboBox)));
        }
    }
}
