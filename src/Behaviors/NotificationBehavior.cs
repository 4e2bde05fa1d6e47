/*
 * Ties a Button to an InProductNotificationsWrapper: setting Config to a non-null value starts the
 * wrapper, and setting it to null shuts it down. The behavior passes itself to the wrapper as the
 * callback, so the wrapper reports message counts into NewMessageCount, signals when the popup
 * closes and forwards show-more clicks. A click shows the popup and disables the button until
 * OnPopupClosed enables it again; detaching unhooks the click and shuts the wrapper down.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFCommonControls.ExtensionMethods;

namespace InProductNotifications.Behaviors
{
    internal class NotificationBehavior : Behavior<Button>, IInProductNotificationsCallback, IINotificationsController
    {
        /// <summary>
        /// WPF does not raise the change callback for the default value, so the wrapper starts only
        /// when Config is set explicitly.
        /// </summary>
        public static readonly DependencyProperty ConfigProperty = DependencyProperty.Register(
         "Config", typeof(InProductNotificationsConfig), typeof(NotificationBehavior), new PropertyMetadata(new InProductNotificationsConfig(), ConfigPropertyChanged));

        public static readonly DependencyProperty NewMessageCountProperty = DependencyProperty.Register(
         "NewMessageCount", typeof(int), typeof(NotificationBehavior), new PropertyMetadata(0));
        
        /// <summary>
        /// Null until Startup runs; this null check gates ButtonClick and keeps repeated Startup or
        /// Shutdown calls from having an effect.
        /// </summary>
        private InProductNotificationsWrapper _wrapper;

        protected override void OnAttached()
        {
            AssociatedObject.Click += ButtonClick;
        }

        /// <summary>
        /// Unhooks the button and shuts the wrapper down when the behavior is removed.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Click -= ButtonClick;
            Shutdown();
        }

        public InProductNotificationsConfig Config
        {
            get { return (InProductNotificationsConfig)GetValue(ConfigProperty); }
            set { SetValue(ConfigProperty, value); }
        }

        private static void ConfigPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var newConfig = dependencyPropertyChangedEventArgs.NewValue as InProductNotificationsConfig;
            var controller = dependencyObject as IINotificationsController;
            if (controller == null)
            {
                // Try to handle gracefully
                return;
            }
            
            if (newConfig != null)
            {
                controller.Startup();
            }
            else
            {
                controller.Shutdown();
            }

        }

        public int NewMessageCount
        {
            get { return (int)GetValue(NewMessageCountProperty); }
            set { SetValue(NewMessageCountProperty, value); }
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            if (_wrapper != null)
            {
                // Disabled so the popup cannot be requested again while it is open; clicks before
                // Startup do nothing.
                AssociatedObject.IsEnabled = false;
                _wrapper.ShowPopup();
            }
        }

        public void Startup()
        {
            if (_wrapper == null)
            {
                // The wrapper gets this behavior's button and the behavior itself as its callback.
                _wrapper = new InProductNotificationsWrapper(Config, AssociatedObject, this);
                _wrapper.Startup();
            }
         }

        /// <summary>
        /// _wrapper is dropped after shutting it down, so a later Startup creates a new wrapper.
        /// </summary>
        public void Shutdown()
        {
            if (_wrapper != null)
            {
                _wrapper.Shutdown();               
                _wrapper = null;
            }
        }

        public void OnMessagesUpdated(int newMessageCount)
        {
            NewMessageCount = newMessageCount;
        }

        public void OnPopupClosed()
        {
            AssociatedObject.IsEnabled = true;
        }

        /// <summary>
        /// Forwards to the client callback held by the current Config.
        /// </summary>
        public void OnClickShowMoreBtn()
        {
            Config.Callback.ShowMoreLinkClicked();
        }
    }
}
