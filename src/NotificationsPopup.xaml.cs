using System.Windows.Controls.Primitives;

namespace InProductNotifications
{
    /// <summary>
    /// The popup that lists the messages of its InProductNotificationsWrapper.
    /// </summary>
    public partial class NotificationsPopup : Popup
    {
        public NotificationsPopup()
        {
            InitializeComponent();
        }
    }
}
