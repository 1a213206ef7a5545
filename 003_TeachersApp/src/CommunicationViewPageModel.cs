/*
 * Keeps a handler on whichever collection Messages currently holds, and each time items are added
 * it sends "ScrollToBottom" from the page through MessagingCenter. WatchMessages runs once in the
 * constructor and again whenever Messages raises PropertyChanged. It detaches from the old
 * collection before attaching to the new one, so only one collection is watched at a time and no
 * handler is added twice.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace TeachersApp
{
    public class CommunicationViewPageModel : MainPageViewModel
    {
        readonly CommunicationViewPage page;
        ObservableCollection<MessageViewModel> watchedMessages;

        public CommunicationViewPageModel(CommunicationViewPage page)
        {
            this.page = page;
            WatchMessages();
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Messages))
                {
                    WatchMessages();
                }
            };
        }

        void WatchMessages()
        {
            if (watchedMessages != null)
            {
                watchedMessages.CollectionChanged -= OnMessagesChanged;
            }
            watchedMessages = Messages;
            if (watchedMessages != null)
            {
                watchedMessages.CollectionChanged += OnMessagesChanged;
            }
        }

        void OnMessagesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                MessagingCenter.Send(page, "ScrollToBottom");
            }
        }
    }
}
