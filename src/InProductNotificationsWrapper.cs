using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using InProductNotifications.Behaviors;
using ObsaDex.Utilities;

namespace InProductNotifications
{
    /// <summary>
    /// Reads the message feed on a timer, reports how many messages are new and shows them in the
    /// popup, whose DataContext it is.
    /// </summary>
    public class InProductNotificationsWrapper : ObservableObject
    {
        private readonly InProductNotificationsConfig _config;
        private readonly IInProductNotificationsCallback _callback;
        private readonly NotificationsPopup _popup;
        private readonly DispatcherTimer _timer;
        private readonly HashSet<string> _shownTexts = new HashSet<string>();
        private ListState _listState = ListState.Empty;

        public InProductNotificationsWrapper(InProductNotificationsConfig config, UIElement target, IInProductNotificationsCallback callback)
        {
            _config = config;
            _callback = callback;
            Messages = new ObservableCollection<MessageData>();
            OpenLinkCommand = new RelayCommand<string>(url => Process.Start(url));
            ShowMoreCommand = new RelayCommand(ShowMore);

            _popup = new NotificationsPopup
            {
                DataContext = this,
                PlacementTarget = target,
                Placement = config.PopupLocation == PopupLocationState.Above ? PlacementMode.Top : PlacementMode.Bottom
            };
            _popup.Closed += (sender, e) => _callback.OnPopupClosed();

            _timer = new DispatcherTimer { Interval = config.UpdateInterval };
            _timer.Tick += (sender, e) => UpdateMessages();
        }

        public ObservableCollection<MessageData> Messages { get; private set; }

        public ListState ListState
        {
            get { return _listState; }
            private set { Set(ref _listState, value); }
        }

        /// <summary>
        /// Opens the URL string it is given.
        /// </summary>
        public ICommand OpenLinkCommand { get; private set; }

        public ICommand ShowMoreCommand { get; private set; }

        /// <summary>
        /// Reads the feed at once, then on every tick of the timer.
        /// </summary>
        public void Startup()
        {
            UpdateMessages();
            _timer.Start();
        }

        public void Shutdown()
        {
            _timer.Stop();
            _popup.IsOpen = false;
        }

        /// <summary>
        /// Opens the popup and counts every current message as shown.
        /// </summary>
        public void ShowPopup()
        {
            _popup.IsOpen = true;
            _shownTexts.UnionWith(Messages.Select(message => message.Text));
            _callback.OnMessagesUpdated(0);
        }

        /// <summary>
        /// Downloads the feed off the UI thread and replaces the messages with it. A failed
        /// download keeps the current messages.
        /// </summary>
        private async void UpdateMessages()
        {
            byte[] feed;
            try
            {
                using (var client = new WebClient())
                {
                    feed = await client.DownloadDataTaskAsync(_config.Url);
                }
            }
            catch (WebException)
            {
                return;
            }

            var messages = (List<MessageData>)new XmlSerializer(typeof(List<MessageData>)).Deserialize(new MemoryStream(feed));
            Messages.Clear();
            foreach (var message in messages)
                Messages.Add(message);
            ListState = Messages.Count == 0 ? ListState.Empty : ListState.NotEmpty;
            _callback.OnMessagesUpdated(Messages.Count(message => !_shownTexts.Contains(message.Text)));
        }

        private void ShowMore()
        {
            _popup.IsOpen = false;
            _callback.OnClickShowMoreBtn();
        }
    }
}
