/*
 * Declares an empty class with only a parameterless constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKPasswordBox 
    {
        public BKPasswordBox()
        {
        }
    }
}
