/*
 * Extends the WPF Popup so that it follows its placement target when the hosting window moves or
 * the target's layout changes, and exposes the placement and alignments it ends up using. Opening
 * the popup copies the requested Placement and alignments into read-only Actual properties. It
 * then finds the window above the target in the visual tree and attaches handlers to that window
 * and to the target. A window move or a layout pass of the target calls MovePopupWithTarget, which
 * acts only when the target's screen position has changed: it nudges the offset so the popup
 * repositions, then recomputes the actual placement against the target's monitor. The
 * subscribedToOwnerMove flag records whether those handlers are attached, and most attach and
 * detach paths check it first.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace PRIROLOR.Platform.Presentation.WPFStyles 
{
    /// <summary>
    /// Introduces new features for the popup window.
    /// </summary>
    public class BKPopup : Popup
    {
        /// <summary>
        /// True while Closing and LocationChanged are attached on Owner and LayoutUpdated and
        /// IsVisibleChanged are attached on PlacementTarget. Detach code checks it so it only
        /// removes handlers it added, and attach code checks it to avoid adding them twice.
        /// </summary>
        private bool subscribedToOwnerMove;
        /// <summary>
        /// Screen position of the target's top-left corner seen by the last MovePopupWithTarget.
        /// Because it starts at (0,0), a target whose corner is first seen exactly at the screen
        /// origin causes no repositioning until it moves.
        /// </summary>
        private Point bufferedTargetPosition = new Point(0, 0);

        /// <summary>
        /// Each read-only property is registered through a key that is kept internal, so only code
        /// in this assembly can set it, while the public DependencyProperty still allows reading
        /// and binding.
        /// </summary>
        static BKPopup()
        {
            // Determine whether the popup should follow the position of the popup placement target.
            FollowPlacementTargetProperty = DependencyProperty.Register(name: nameof(FollowPlacementTarget), propertyType: typeof(Boolean), ownerType: typeof(BKPopup),
                typeMetadata: new PropertyMetadata(defaultValue: true));

            // Owner Property que indica la ventana sobre la cual se debe ejecutar el placemente del Popup.
            OwnerProperty = DependencyProperty.Register(name: nameof(Owner), propertyType: typeof(Window), ownerType: typeof(BKPopup),
                typeMetadata: new PropertyMetadata(propertyChangedCallback: null));

            // The defaults of Left, Top and Right apply only until the popup first opens, when
            // OnPropertyChanged overwrites all three with the requested values.
            ActualPlacementPropertyKey = DependencyProperty.RegisterReadOnly(name: nameof(ActualPlacement), propertyType: typeof(PlacementMode), ownerType: typeof(BKPopup),
                typeMetadata: new PropertyMetadata(PlacementMode.Left));
            ActualPlacementProperty = ActualPlacementPropertyKey.DependencyProperty;

            ActualVerticalAlignmentPropertyKey = DependencyProperty.RegisterReadOnly(name: nameof(ActualVerticalAlignment), propertyType: typeof(VerticalAlignment),
                ownerType: typeof(BKPopup),
                typeMetadata: new PropertyMetadata(VerticalAlignment.Top));
            ActualVerticalAlignmentProperty = ActualVerticalAlignmentPropertyKey.DependencyProperty;

            ActualHorizontalAlignmentPropertyKey = DependencyProperty.RegisterReadOnly(name: nameof(ActualHorizontalAlignment), propertyType: typeof(HorizontalAlignment),
                ownerType: typeof(BKPopup), typeMetadata: new PropertyMetadata(HorizontalAlignment.Right));
            ActualHorizontalAlignmentProperty = ActualHorizontalAlignmentPropertyKey.DependencyProperty;

            // Points the default style lookup at BKPopup, so a theme style keyed by this type is
            // applied instead of the Popup style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BKPopup), new FrameworkPropertyMetadata(typeof(BKPopup)));
        }
        public BKPopup()
        {
        }

        /// <summary>
        /// Detaches all four handlers and then clears PlacementTarget. That assignment re-enters
        /// OnPropertyChanged while the flag is still true, so the same handlers are removed again,
        /// which has no effect because removing a handler that is not attached does nothing, and
        /// the flag is cleared there.
        /// </summary>
        private void Unsubscribe()
        {
            if (subscribedToOwnerMove)
            {
                Owner.Closing -= new System.ComponentModel.CancelEventHandler(Owner_Closing);
                Owner.LocationChanged -= new EventHandler(Owner_LocationChanged);
                PlacementTarget.LayoutUpdated -= new EventHandler(Owner_LocationChanged);
                PlacementTarget.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(PlacementTarget_Disappearing);

                PlacementTarget = null;
                subscribedToOwnerMove = false;
            }
        }

        ~BKPopup()
        {
            this.Unsubscribe();
        }
        #region FollowPlacementTarget Dependency Property
        /// <summary>
        /// Determines whether the popup should follow the position of the popup placement target.
        /// </summary>
        public bool FollowPlacementTarget
        {
            get { return (bool)GetValue(FollowPlacementTargetProperty); }
            set { SetValue(FollowPlacementTargetProperty, value); }
        }
        public static readonly DependencyProperty FollowPlacementTargetProperty;
        #endregion FollowPlacementTarget Dependency Property


        #region Owner Dependency Property
        /// <summary>
        /// Get or Set the owner window for a Popup.
        /// </summary>
        public Window Owner
        {
            get { return (Window)GetValue(OwnerProperty); }
            set { SetValue(OwnerProperty, value); }
        }
        public static readonly DependencyProperty OwnerProperty;
        #endregion Owner Dependency Property

        #region ActualPlacement Dependency Property

        /// <summary>
        /// Obtiene el valor efectivo del orden de colocacion del Popup en relacion a su target object.
        /// </summary>
        public PlacementMode ActualPlacement
        {
            get { return (PlacementMode)GetValue(ActualPlacementProperty); }
        }
        internal static readonly DependencyPropertyKey ActualPlacementPropertyKey;
        public static readonly DependencyProperty ActualPlacementProperty;

        #endregion ActualPlacement Dependency Property

        #region ActualVerticalAlignment Dependency Property

        /// <summary>
        /// Obtiene la alineacion vertical efectiva del Popup en relacion a su target object.
        /// </summary>
        public VerticalAlignment ActualVerticalAlignment
        {
            get { return (VerticalAlignment)GetValue(ActualVerticalAlignmentProperty); }
        }
        internal static readonly DependencyPropertyKey ActualVerticalAlignmentPropertyKey;
        public static readonly DependencyProperty ActualVerticalAlignmentProperty;
        #endregion ActualVerticalAlignment Dependency Property

        #region ActualHorizontalAlignment Dependency Property

        /// <summary>
        /// Obtiene la alineacion horizontal efectiva del Popup en relacion a su target object.
        /// </summary>
        public HorizontalAlignment ActualHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ActualHorizontalAlignmentProperty); }
        }
        internal static readonly DependencyPropertyKey ActualHorizontalAlignmentPropertyKey;
        public static readonly DependencyProperty ActualHorizontalAlignmentProperty;
        #endregion ActualHorizontalAlignment Dependency Property

        /// <summary>
        /// Only two property changes get extra work: opening the popup, and a change of placement
        /// target while handlers are attached.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == Popup.IsOpenProperty)
            {
                // Only the transition to open does anything. Closing leaves any attached handlers
                // in place.
                if ((bool)e.NewValue)
                {
                    // Resets the actual values to the requested ones on each open, so a flip
                    // chosen earlier by DetermineActualPlacement does not carry over before the
                    // next recomputation.
                    this.SetValue(ActualPlacementPropertyKey, this.Placement);
                    this.SetValue(ActualHorizontalAlignmentPropertyKey, this.HorizontalAlignment);
                    this.SetValue(ActualVerticalAlignmentPropertyKey, this.VerticalAlignment);

                    // Attaches tracking handlers on each open. When the same window is already
                    // Owner and the handlers are attached, the call does nothing.
                    FindAndUpdateOwner();
                }
            }
            else if (e.Property == Popup.PlacementTargetProperty && subscribedToOwnerMove)
            {
                // The handlers sit on the old target, so they are taken off it here; the next open
                // attaches them to the new target.
                UIElement oldTarget = (UIElement)e.OldValue;
                Owner.Closing -= new System.ComponentModel.CancelEventHandler(Owner_Closing);
                Owner.LocationChanged -= new EventHandler(Owner_LocationChanged);
                oldTarget.LayoutUpdated -= new EventHandler(Owner_LocationChanged);
                oldTarget.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(PlacementTarget_Disappearing);
                // Clearing the flag lets the next FindAndUpdateOwner, with the same Owner, take
                // the branch that re-attaches the handlers to the new target.
                subscribedToOwnerMove = false;
            }
        }

        /// <summary>
        /// Finds the nearest Window ancestor of PlacementTarget and makes it Owner, with Closing
        /// and LocationChanged attached on the window and LayoutUpdated and IsVisibleChanged on the
        /// target. When there is no Window ancestor, Owner and the handlers are left as they are.
        /// </summary>
        private void FindAndUpdateOwner()
        {
            if (this.PlacementTarget == null)
            {
                if (subscribedToOwnerMove)
                {
                    Owner.LocationChanged -= new EventHandler(Owner_LocationChanged);
                    PlacementTarget.LayoutUpdated -= new EventHandler(Owner_LocationChanged);
                    PlacementTarget.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(PlacementTarget_Disappearing);

                    Owner = null;
                    subscribedToOwnerMove = false;
                }
            }
            else
            {
                // Walks up the visual tree one parent at a time. The loop stops at the first
                // Window, or when a parent is null at the root.
                DependencyObject foundPO = System.Windows.Media.VisualTreeHelper.GetParent(PlacementTarget);
                while (!(foundPO is Window) && foundPO != null)
                {
                    foundPO = System.Windows.Media.VisualTreeHelper.GetParent(foundPO);
                }

                if (foundPO != null)
                {
                    if (Owner != null)
                    {
                        // The target now sits in a different window, so the handlers move from the
                        // old owner to the new one.
                        if (Owner != foundPO as Window)
                        {
                            if (subscribedToOwnerMove)
                            {
                                Owner.Closing -= new System.ComponentModel.CancelEventHandler(Owner_Closing);
                                Owner.LocationChanged -= new EventHandler(Owner_LocationChanged);
                                PlacementTarget.LayoutUpdated -= new EventHandler(Owner_LocationChanged);
                                PlacementTarget.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(PlacementTarget_Disappearing);
                            }

                            Owner = foundPO as Window;

                            Owner.Closing += new System.ComponentModel.CancelEventHandler(Owner_Closing);
                            Owner.LocationChanged += new EventHandler(Owner_LocationChanged);
                            PlacementTarget.LayoutUpdated += new EventHandler(Owner_LocationChanged);
                            PlacementTarget.IsVisibleChanged += new DependencyPropertyChangedEventHandler(PlacementTarget_Disappearing);
                            subscribedToOwnerMove = true;
                        }
                        else
                        {
                            // Same window as before: handlers are attached only if a change of
                            // PlacementTarget has cleared the flag.
                            if (!subscribedToOwnerMove)
                            {
                                Owner.Closing += new System.ComponentModel.CancelEventHandler(Owner_Closing);
                                Owner.LocationChanged += new EventHandler(Owner_LocationChanged);
                                PlacementTarget.LayoutUpdated += new EventHandler(Owner_LocationChanged);
                                PlacementTarget.IsVisibleChanged += new DependencyPropertyChangedEventHandler(PlacementTarget_Disappearing);
                                subscribedToOwnerMove = true;
                            }
                        }

                        // Returns so that the attach block below, which is reached only for a
                        // first owner, does not add a second set of handlers.
                        return;
                    }
                    else
                    {
                        // A window is found for the first time: it is recorded here and the code
                        // falls through to attach the handlers.
                        Owner = foundPO as Window;
                    }

                    #region Apply & Subscribe Events

                    Owner.Closing += new System.ComponentModel.CancelEventHandler(Owner_Closing);
                    Owner.LocationChanged += new EventHandler(Owner_LocationChanged);
                    PlacementTarget.LayoutUpdated += new EventHandler(Owner_LocationChanged);
                    PlacementTarget.IsVisibleChanged += new DependencyPropertyChangedEventHandler(PlacementTarget_Disappearing);
                    subscribedToOwnerMove = true;

                    #endregion
                }
            }
        }

        /// <summary>
        /// Shared by the window's LocationChanged and the target's LayoutUpdated, so both a window
        /// move and any layout pass of the target lead here. Nothing happens while the owner is
        /// minimized.
        /// </summary>
        private void Owner_LocationChanged(object sender, EventArgs e)
        {
            if (Owner.WindowState != System.Windows.WindowState.Minimized)
            {
                MovePopupWithTarget();
            }
        }

        /// <summary>
        /// Detaches everything and clears PlacementTarget when the owner window starts closing. The
        /// close itself is not cancelled.
        /// </summary>
        private void Owner_Closing(object sender, EventArgs e)
        {
            this.Unsubscribe();
        }

        /// <summary>
        /// Hides the popup when the target becomes hidden and shows it again when the target
        /// becomes visible.
        /// </summary>
        private void PlacementTarget_Disappearing(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool targetIsVisible = (bool)e.NewValue;
            this.Visibility = targetIsVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Repositions only when the target has actually moved on screen, because LayoutUpdated
        /// fires for layout passes anywhere in the tree, not only when the target moves.
        /// </summary>
        private void MovePopupWithTarget()
        {
            if (this.IsLoaded && this.PlacementTarget != null && this.PlacementTarget.IsVisible && this.Owner != null && this.FollowPlacementTarget)
            {
                try
                {
                    var elem = this.PlacementTarget as FrameworkElement;
                    // Only FrameworkElement targets are tracked. Other targets return without
                    // moving the popup.
                    if (elem == null)
                    {
                        return;
                    }

                    // Screen coordinates, in device pixels, of the target's top-left corner.
                    var pointNow = elem.PointToScreen(new System.Windows.Point(0, 0));

                    // With the buffer at (400,300) and the target still there after an unrelated
                    // layout pass, nothing happens. After a window move to (450,300), the buffer
                    // is updated and the popup is repositioned.
                    if (pointNow != bufferedTargetPosition)
                    {
                        bufferedTargetPosition = pointNow;
                        //Necesario para reposicionar el Popup tras haber sido movido en relacion a su target.
                        this.HorizontalOffset += 1;
                        // Returns the offset to its original value, so the visible result is a
                        // recomputed position with no net shift.
                        this.HorizontalOffset += -1;
                        // Recomputes the actual placement from the target's new position.
                        DetermineActualPlacement();
                    }
                }
                catch (InvalidOperationException iex)
                {
                    // PointToScreen throws InvalidOperationException when the visual is not
                    // connected to a presentation source. The message is kept in Tag, and tracking
                    // stops by detaching the handlers and clearing the target.
                    this.Tag = iex.Message;
                    Unsubscribe();
                    PlacementTarget = null;
                }
                catch (Exception exc)
                {
                    // Any other failure is handled the same way, so no exception escapes from the
                    // event handlers that call this method.
                    this.Tag = exc.Message;
                    Unsubscribe();
                    PlacementTarget = null;
                }
            }
        }

        /// <summary>
        /// Chooses ActualPlacement by comparing the room around the target on its own monitor with
        /// the child's rendered size, then sets the alignment on the other axis. It returns without
        /// changes when the target is missing, hidden or not a FrameworkElement, or when the popup
        /// is not loaded or has no owner.
        /// </summary>
        private void DetermineActualPlacement()
        {
            if (this.PlacementTarget == null || !this.PlacementTarget.IsVisible || !this.IsLoaded || this.Owner == null)
            {
                return;
            }

            var target = this.PlacementTarget as FrameworkElement;
            if (target == null)
            {
                return;
            }

            var xy = target.PointToScreen(new System.Windows.Point(0, 0));
            // The popup's own screen position, used below to tell which side of the target the
            // popup currently sits on.
            var xyPopup = PointToScreen(new System.Windows.Point(0, 0));
            // Truncated to integers because Screen.FromPoint takes a System.Drawing.Point; for
            // example, (1919.6, 40.2) becomes (1919, 40).
            var pointNow = new System.Drawing.Point((int)xy.X, (int)xy.Y);
            // ActualWidth and ActualHeight are the element's rendered size, so they are defined
            // even when no explicit Width or Height is set.
            var targetWidth = target.ActualWidth;
            var targetHeight = target.ActualHeight;

            // Picks the monitor that contains the target's corner, so on a multi-monitor desktop
            // the limits are that monitor's bounds rather than the whole virtual screen.
            var targetMonitor = System.Windows.Forms.Screen.FromPoint(pointNow);
            var targetMonitorBounds = targetMonitor.Bounds;
            var screenWidth = targetMonitorBounds.Width;
            var screenHeight = targetMonitorBounds.Height;
            var screenBeginLeft = targetMonitorBounds.Left;
            var screenBeginTop = targetMonitorBounds.Top;

            // Shifts both points into that monitor's coordinates: on a monitor whose bounds start
            // at Left 1920, a target at screen X 2020 gets an xy.X of 100.
            xy.X -= screenBeginLeft;
            xy.Y -= screenBeginTop;

            xyPopup.X -= screenBeginLeft;
            xyPopup.Y -= screenBeginTop;

            // Flips happen only along the axis of the requested Placement. When no rule matches,
            // ActualPlacement keeps its previous value.
            switch (this.Placement)
            {
                case PlacementMode.Left:
                    // Not enough room left of the target for the child, so it is shown on the
                    // right. For example, a target at xy.X 100 with a 300-wide child gives 100 <
                    // 300, so Right.
                    if (xy.X < this.Child.RenderSize.Width)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Right);
                    }
                    else if ((screenWidth - (xy.X + targetWidth) <= this.Child.RenderSize.Width))
                    {
                        // The room on the right is no larger than the child, so it stays Left. For
                        // example, on a 1920-wide screen a target at 1500 that is 200 wide leaves
                        // 220, and 220 <= 300 keeps Left.
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Left);
                    }
                    else if (xy.X >= this.Child.RenderSize.Width && xy.X < xyPopup.X)
                    {
                        // There is room on both sides, but the target's corner lies left of the
                        // popup's corner, meaning the popup currently sits to the right, so Right
                        // is reported.
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Right);
                    }
                    break;
                case PlacementMode.Right:
                    // Right applies the same three tests in a different order: room to the right
                    // first, then room to the left, then which side the popup is on.
                    if (screenWidth - (xy.X + targetWidth) <= this.Child.RenderSize.Width)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Left);
                    }
                    else if (xy.X < this.Child.RenderSize.Width)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Right);
                    }
                    else if (xy.X > this.Child.RenderSize.Width && xy.X > xyPopup.X)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Left);
                    }
                    break;
                case PlacementMode.Top:
                    // Top and Bottom apply the same three tests vertically, using ActualHeight and
                    // the child's height.
                    if (xy.Y < this.Child.RenderSize.Height)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Bottom);
                    }
                    else if ((screenHeight - (xy.Y + targetHeight) <= this.Child.RenderSize.Height))
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Top);
                    }
                    else if (xy.Y >= this.Child.RenderSize.Height && xy.Y < xyPopup.Y)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Bottom);
                    }
                    break;
                case PlacementMode.Bottom:
                    if (screenHeight - (xy.Y + targetHeight) <= this.Child.RenderSize.Height)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Top);
                    }
                    else if (xy.Y < this.Child.RenderSize.Height)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Bottom);
                    }
                    else if (xy.Y > this.Child.RenderSize.Height && xy.Y > xyPopup.Y)
                    {
                        this.SetValue(ActualPlacementPropertyKey, PlacementMode.Top);
                    }
                    break;
                default:
                    // Modes other than the four sides, such as Center or Mouse, are reported as
                    // Custom.
                    this.SetValue(ActualPlacementPropertyKey, PlacementMode.Custom);
                    break;
            }

            // Uses the requested Placement, not the result above, and sets only the cross-axis
            // alignment.
            switch (this.Placement)
            {
                case PlacementMode.Left:
                case PlacementMode.Right:
                    // Measured from the target's top edge: a screen height of 1080, an xy.Y of 900
                    // and a 300-high child leave 180 < 300, so Bottom.
                    if (screenHeight - xy.Y < this.Child.RenderSize.Height)
                    {
                        this.SetValue(ActualVerticalAlignmentPropertyKey, VerticalAlignment.Bottom);
                    }
                    else
                    {
                        this.SetValue(ActualVerticalAlignmentPropertyKey, VerticalAlignment.Top);
                    }
                    break;
                case PlacementMode.Bottom:
                case PlacementMode.Top:
                    // The same test, horizontally from the target's left edge: a screen width of
                    // 1920, an xy.X of 1800 and a 300-wide child leave 120 < 300, so Right;
                    // otherwise Left.
                    if (screenWidth - xy.X < this.Child.RenderSize.Width)
                    {
                        this.SetValue(ActualHorizontalAlignmentPropertyKey, HorizontalAlignment.Right);
                    }
                    else
                    {
                        this.SetValue(ActualHorizontalAlignmentPropertyKey, HorizontalAlignment.Left);
                    }
                    break;
                // Other modes leave both alignments as they were set when the popup opened.
                default:
                    break;
            }
        }
    }
}
