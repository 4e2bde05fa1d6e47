/*
 * Scrolls a popup's content back to the top each time the popup opens, using the first
 * ScrollViewer found in its logical tree at attach time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using WPFCommonControls.ExtensionMethods;

namespace InProductNotifications.Behaviors
{
    public class ScrollToTopOnPopupOpened : Behavior<Popup>
    {
        private ScrollViewer _childScrollViewer;

        protected override void OnAttached()
        {
            // Looked up only once; if none is found, PopupOnOpened does nothing.
            _childScrollViewer = AssociatedObject.FindChildInLogicalTree<ScrollViewer>();
            AssociatedObject.Opened += PopupOnOpened;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= PopupOnOpened;
        }

        private void PopupOnOpened(object sender, EventArgs eventArgs)
        {
            _childScrollViewer?.ScrollToTop();
        }
    }
}
