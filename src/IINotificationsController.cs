/*
 * Start and stop operations for a notifications controller.
 */
namespace InProductNotifications
{
    public interface IINotificationsController
    {
        void Startup();
        void Shutdown();
    }
}
