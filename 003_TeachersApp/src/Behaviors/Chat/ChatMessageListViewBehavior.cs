/*
 * Keeps a chat list scrolled to its newest message. It watches the list's ItemsSource property
 * and, when the source raises collection notifications, its Add events. Either trigger scrolls the
 * nearest ancestor ScrollView to the list's end.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace TeachersApp.Behaviors.Chat
{
    public class ChatMessageListViewBehavior : Behavior<SfListView>
    {
        SfListView listView;
        /// <summary>
        /// The collection currently subscribed to, kept so that its handler can be removed when the
        /// source is replaced or the behavior detaches.
        /// </summary>
        INotifyCollectionChanged messages;

        protected override void OnAttachedTo(SfListView bindable)
        {
            base.OnAttachedTo(bindable);
            listView = bindable;
            listView.PropertyChanged += OnListViewPropertyChanged;
            WatchMessages();
        }

        protected override void OnDetachingFrom(SfListView bindable)
        {
            listView.PropertyChanged -= OnListViewPropertyChanged;
            if (messages != null)
            {
                messages.CollectionChanged -= OnMessagesChanged;
            }
            listView = null;
            base.OnDetachingFrom(bindable);
        }

        void OnListViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SfListView.ItemsSourceProperty.PropertyName)
            {
                WatchMessages();
                ScrollToLatestMessage();
            }
        }

        void WatchMessages()
        {
            // The old subscription is dropped first so a replaced collection no longer triggers
            // scrolling; a source without change notifications, such as a plain list, is simply
            // not watched.
            if (messages != null)
            {
                messages.CollectionChanged -= OnMessagesChanged;
            }
            messages = listView.ItemsSource as INotifyCollectionChanged;
            if (messages != null)
            {
                messages.CollectionChanged += OnMessagesChanged;
            }
        }

        void OnMessagesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions scroll; removals, moves and resets leave the position alone.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                ScrollToLatestMessage();
            }
        }

        void ScrollToLatestMessage()
        {
            // Walks up the parents to the first ScrollView and scrolls it on the main thread
            // without animation; with no such ancestor nothing happens.
            for (var parent = listView?.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is ScrollView scrollView)
                {
                    Device.BeginInvokeOnMainThread(async () => await scrollView.ScrollToAsync(listView, ScrollToPosition.End, false));
                    return;
                }
            }
        }
    }
}
