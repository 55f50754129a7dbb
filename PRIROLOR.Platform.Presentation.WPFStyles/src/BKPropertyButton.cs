/*
 * Button variant that reports itself as an editable test target and takes a default style keyed to
 * its own type.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPropertyButton : BKButton, IBKEditable
    {
        public bool IsEditableTestTarget
        {
            get { return true; }
        }

        public BKPropertyButton()
        { }

        static BKPropertyButton()
        {
            // Without this override, theme style lookup would use the inherited default style key
            // instead of this type.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(BKPropertyButton),
                new FrameworkPropertyMetadata(typeof(BKPropertyButton)));
        }
    }
}
