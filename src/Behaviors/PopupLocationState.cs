/*
 * Two placement states for a popup: below or above.
 */
namespace InProductNotifications.Behaviors
{
    public enum PopupLocationState
    {
        Below,
        Above,
    }
}
