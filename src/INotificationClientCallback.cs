/*
 * Client callback raised when a show-more link is clicked.
 */
namespace InProductNotifications
{
    public interface INotificationClientCallback
    {
        void ShowMoreLinkClicked();
    }
}
