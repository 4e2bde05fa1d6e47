/*
 * Two button states: with or without new messages.
 */
namespace InProductNotifications
{
    public enum ButtonState
    {
        NoNewMessages,
        NewMessages
    }
}
