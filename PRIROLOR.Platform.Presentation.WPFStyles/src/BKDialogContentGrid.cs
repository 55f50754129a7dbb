/*
 * Plain Grid subclass with no added behavior, so styles can target its type.
 */
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKDialogContentGrid : Grid
    {

        public BKDialogContentGrid()
        {

        }
    }
}
