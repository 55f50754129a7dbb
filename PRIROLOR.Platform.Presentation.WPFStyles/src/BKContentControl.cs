/*
 * Adds a ContentChanged event to ContentControl by overriding the Content property metadata with a
 * static callback that forwards each content change, with its old and new values, to this
 * control's subscribers.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public class BKContentControl : ContentControl
    {
        static BKContentControl()
        {
            ContentProperty.OverrideMetadata(
                typeof(BKContentControl), new FrameworkPropertyMetadata(OnContentChanged));
        }

        private static void OnContentChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BKContentControl contentControl = d as BKContentControl;

            if (contentControl.ContentChanged != null)
            {
                // A fresh args object for ContentProperty is built from the same old and new
                // values before the event is raised.
                DependencyPropertyChangedEventArgs args =
                    new DependencyPropertyChangedEventArgs(ContentProperty, e.OldValue, e.NewValue);
                
                contentControl.ContentChanged(contentControl, args);
            }
        }

        public event DependencyPropertyChangedEventHandler ContentChanged;
    }
}
