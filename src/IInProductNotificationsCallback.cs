/*
 * Callbacks for message count updates, popup closing and show-more clicks.
 */
namespace InProductNotifications
{
    public interface IInProductNotificationsCallback
    {
        void OnMessagesUpdated(int newMessageCount);
        void OnPopupClosed();
        void OnClickShowMoreBtn();
    }
}
