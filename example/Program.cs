using System;
using System.IO;
using System.Windows;
using InProductNotifications;

namespace Example
{
    /// <summary>
    /// Shows a window holding a NotificationButton that reads the feed named by the first argument.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var app = new Application();
            // The window is made once the dispatcher runs, so the feed's reads come back on the UI thread.
            app.Startup += (sender, e) => new Window
            {
                Title = "InProductNotifications example",
                Width = 400,
                Height = 300,
                Content = new NotificationButton
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    Config = new InProductNotificationsConfig
                    {
                        Url = Path.GetFullPath(args[0]),
                        Callback = new ShowMoreCallback()
                    }
                }
            }.Show();
            app.Run();
        }
    }

    /// <summary>
    /// Answers the popup's "Show more" button with a message box.
    /// </summary>
    public class ShowMoreCallback : INotificationClientCallback
    {
        public void ShowMoreLinkClicked()
        {
            MessageBox.Show("Show more was clicked.");
        }
    }
}
