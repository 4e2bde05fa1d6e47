/*
 * Holds the button's state in dependency properties, so its XAML and outside bindings can read and
 * set them. ButtonState follows NewMessageCount: each change of the count recomputes the state in
 * a static callback, so a value written straight to ButtonState lasts only until the count next
 * changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace InProductNotifications
{
    /// <summary>
    /// A button that shows how many messages of the feed are new and opens them in a popup.
    /// </summary>
    public partial class NotificationButton : UserControl
    {
        /// <summary>
        /// Bound into NotificationBehavior.Config: a non-null Config starts reading the feed.
        /// </summary>
        public static readonly DependencyProperty ConfigProperty = DependencyProperty.Register(
         "Config", typeof(InProductNotificationsConfig), typeof(NotificationButton), new PropertyMetadata(null));

        /// <summary>
        /// The default of 0 matches ButtonState's default of NoNewMessages, which is needed because
        /// WPF does not run the changed callback for a default value.
        /// </summary>
        public static readonly DependencyProperty NewMessageCountProperty = DependencyProperty.Register(
         "NewMessageCount", typeof(int), typeof(NotificationButton), new PropertyMetadata(0, NewMessageCountPropertyChanged));

        public static readonly DependencyProperty ButtonStateProperty = DependencyProperty.Register(
         "ButtonState", typeof(ButtonState), typeof(NotificationButton), new PropertyMetadata(ButtonState.NoNewMessages));

        public NotificationButton()
        {
            InitializeComponent();
        }

        public InProductNotificationsConfig Config
        {
            get { return (InProductNotificationsConfig)GetValue(ConfigProperty); }
            set { SetValue(ConfigProperty, value); }
        }

        public int NewMessageCount
        {
            get { return (int)GetValue(NewMessageCountProperty); }
            set { SetValue(NewMessageCountProperty, value); }
        }

        public ButtonState ButtonState
        {
            get { return (ButtonState)GetValue(ButtonStateProperty); }
            set { SetValue(ButtonStateProperty, value); }
        }

        /// <summary>
        /// Metadata callbacks are static and shared by every button, so the button whose count
        /// changed arrives as dependencyObject.
        /// </summary>
        private static void NewMessageCountPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var button = (NotificationButton)dependencyObject;
            // A count of 3, or any other positive count, gives NewMessages, while 0 or a negative
            // count gives NoNewMessages.
            button.ButtonState = (int)dependencyPropertyChangedEventArgs.NewValue > 0 ? ButtonState.NewMessages : ButtonState.NoNewMessages;
        }
    }
}
