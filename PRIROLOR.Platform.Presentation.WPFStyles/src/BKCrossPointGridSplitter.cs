/*
 * Implements a draggable handle that reports pointer drags through three bubbling routed events
 * and moves nothing itself. A left press captures the mouse and records the start position. Moves
 * with the left button held raise DragStarted on the first movement past a one-unit threshold and
 * DragDelta on each later one. Releasing the left button raises DragCompleted and releases the
 * capture. The fields initialMousePosition, previousMousePosition and isDragging carry this state
 * between the handlers, and the events carry no position data, only the source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    internal class BKCrossPointGridSplitter : Control
    {
        /// <summary>
        /// Pointer position, relative to this control, at the most recent press of any mouse
        /// button.
        /// </summary>
        private Point initialMousePosition;
        /// <summary>
        /// Position at the last press or at the last move that passed the threshold; each new move
        /// is compared against this point, not against the press point.
        /// </summary>
        private Point previousMousePosition;
        /// <summary>
        /// True from the first qualifying move until the left-button release; it decides whether a
        /// move raises DragStarted or DragDelta.
        /// </summary>
        private bool isDragging;

        public BKCrossPointGridSplitter()
        {
        }
               
        public static readonly DependencyProperty FadeOutProperty = DependencyProperty.Register(
            "FadeOut", typeof(bool), typeof(BKCrossPointGridSplitter), new PropertyMetadata(false));

        public bool FadeOut
        {
            get { return (bool)GetValue(FadeOutProperty); }
            set { SetValue(FadeOutProperty, value); }
        }

        public static readonly DependencyProperty ShowsPreviewProperty =
            DependencyProperty.Register("ShowsPreview", typeof(bool), typeof(BKCrossPointGridSplitter), new PropertyMetadata(false));

        public bool ShowsPreview
        {
            get { return (bool)GetValue(ShowsPreviewProperty); }
            set { SetValue(ShowsPreviewProperty, value); }
        }

        /// <summary>
        /// All three events bubble, so an ancestor can handle them for every splitter inside it by
        /// adding a handler for these routed events.
        /// </summary>
        public static readonly RoutedEvent DragStartedEvent = EventManager.RegisterRoutedEvent(
            "DragStarted",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(BKCrossPointGridSplitter)
            );

        public static readonly RoutedEvent DragDeltaEvent = EventManager.RegisterRoutedEvent(
            "DragDelta",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(BKCrossPointGridSplitter)
            );

        public static readonly RoutedEvent DragCompletedEvent = EventManager.RegisterRoutedEvent(
            "DragCompleted",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(BKCrossPointGridSplitter));

        public event RoutedEventHandler DragStarted
        {
            add { AddHandler(DragStartedEvent, value); }
            remove { RemoveHandler(DragStartedEvent, value); }
        }

        public event RoutedEventHandler DragDelta
        {
            add { AddHandler(DragDeltaEvent, value); }
            remove { RemoveHandler(DragDeltaEvent, value); }
        }

        public event RoutedEventHandler DragCompleted
        {
            add { AddHandler(DragCompletedEvent, value); }
            remove { RemoveHandler(DragCompletedEvent, value); }
        }

        static BKCrossPointGridSplitter()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKCrossPointGridSplitter), new FrameworkPropertyMetadata(typeof(BKCrossPointGridSplitter)));
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            // Both positions are reset on every press, so each drag's threshold is measured from
            // where that press happened.
            initialMousePosition = Mouse.GetPosition(this);
            previousMousePosition = initialMousePosition;
            // Capture starts only on the left button, which drives dragging and completion.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.CaptureMouse();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point currentPoint = Mouse.GetPosition(this);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A move counts only if it exceeds one unit on either axis: from X = 10, a move to
                // 11 fails both X tests and is ignored, while 11.5 passes and becomes the new
                // reference point.
                if (currentPoint.X > previousMousePosition.X + 1 ||
                    currentPoint.X < previousMousePosition.X - 1 ||
                    currentPoint.Y > previousMousePosition.Y + 1 ||
                    currentPoint.Y < previousMousePosition.Y - 1)
                {
                    previousMousePosition = currentPoint;
                    if (isDragging)
                    {
                        RaiseEvent(new RoutedEventArgs(DragDeltaEvent, this));
                    }
                    else
                    {
                        isDragging = true;
                        RaiseEvent(new RoutedEventArgs(DragStartedEvent, this));
                    }
                }
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // DragCompleted is raised on every left-button release this control receives,
            // including a click with no move past the threshold, so handlers can see it without a
            // prior DragStarted.
            isDragging = false;
            this.RaiseEvent(new RoutedEventArgs(DragCompletedEvent, this));
            this.ReleaseMouseCapture();
        }
    }
}
