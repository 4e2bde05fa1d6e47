/*
 * Two list states: empty or holding items.
 */
namespace InProductNotifications
{
    public enum ListState
    {
        Empty,
        NotEmpty
    }
}
