/*
 * Publishes resource keys for the window styles: plain window, dialog, tabbed dialog, main window,
 * attached window with and without tabs, and chromeless window. Each getter returns a new
 * ComponentResourceKey from this type and a fixed ID. That key equals any other key made the same
 * way, so repeated reads resolve to one resource.
 */
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKWindowStyles
    {
        #region Components

        public static ComponentResourceKey Window
        {
            get { return new ComponentResourceKey(typeof(BKWindowStyles), "BKWindow"); }
        }
        public static ComponentResourceKey Dialog
        {
            get { return new ComponentResourceKey(typeof(BKWindowStyles), "BKDialog"); }
        }
        public static ComponentResourceKey TabbedDialog
        {
            get { return new ComponentResourceKey(typeof(BKWindowStyles), "BKTabbedDialog"); }
        }
        public static ComponentResourceKey MainWindow
        {
            get { return new ComponentResourceKey(typeof(BKWindowStyles), "BKMainWindow"); }
        }
        public static ComponentResourceKey AttachedWindow
        {
            get { return new ComponentResourceKey(typeof(BKWindowStyles), "BKAttachedWindow"); }
        }
        public static ComponentResourceKey AttachedWindowWithTabs
        {
            get { return new ComponentResourceKey(typeof(BKWindowStyles), "BKAttachedWindowWithTabs"); }
        }
        /// <summary>
        /// As with the other keys, the ID must match the resource definition exactly, since lookup
        /// compares this type and the ID string.
        /// </summary>
        public static ComponentResourceKey ChromelessWindow
        {
            get { return new ComponentResourceKey(typeof(BKWindowStyles), "BKChromelessWindow"); }
        }

        #endregion
    }
}
