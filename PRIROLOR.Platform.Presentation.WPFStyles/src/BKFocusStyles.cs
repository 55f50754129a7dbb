/*
 * Exposes keys for focus visual styles: a default, an error variant, and ones for buttons, radio
 * buttons, check boxes and tabs. Each getter builds a new ComponentResourceKey from BKFocusStyles
 * and its id. Keys with an equal type and id compare equal, so lookups succeed across separate
 * instances.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKFocusStyles
    {
        public static ComponentResourceKey FocusVisualStyle
        {
            get { return new ComponentResourceKey(typeof(BKFocusStyles), "BKFocusVisualStyle"); }
        }

        /// <summary>
        /// Its distinct id makes it resolve to a different resource than FocusVisualStyle.
        /// </summary>
        public static ComponentResourceKey FocusVisualStyleError
        {
            get { return new ComponentResourceKey(typeof(BKFocusStyles), "BKFocusVisualStyleError"); }
        }

        public static ComponentResourceKey ButtonFocusVisualStyle
        {
            get { return new ComponentResourceKey(typeof(BKFocusStyles), "BKButtonFocusVisualStyle"); }
        }

        public static ComponentResourceKey RadioButtonFocusVisualStyle
        {
            get { return new ComponentResourceKey(typeof(BKFocusStyles), "BKRadioButtonFocusVisualStyle"); }
        }

        public static ComponentResourceKey CheckBoxFocusVisualStyle
        {
            get { return new ComponentResourceKey(typeof(BKFocusStyles), "BKCheckBoxFocusVisualStyle"); }
        }

        public static ComponentResourceKey TabFocusVisualStyle
        {
            get { return new ComponentResourceKey(typeof(BKFocusStyles), "BKTabFocusVisualStyle"); }
        }
    }
}
