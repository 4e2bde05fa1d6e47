using System;
using InProductNotifications.Behaviors;

namespace InProductNotifications
{
    /// <summary>
    /// Settings of the notifications button: where the feed is, how often it is read, where the
    /// popup opens and whom "show more" reaches.
    /// </summary>
    public class InProductNotificationsConfig
    {
        /// <summary>
        /// The address of the message feed.
        /// </summary>
        public string Url { get; set; }

        public TimeSpan UpdateInterval { get; set; } = TimeSpan.FromHours(1);

        public PopupLocationState PopupLocation { get; set; } = PopupLocationState.Below;

        public INotificationClientCallback Callback { get; set; }
    }
}
