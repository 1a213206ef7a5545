// Stand-in for the Syncfusion chat control: a layout listing the bound messages with their authors, with an entry and a send button that raise SendMessage.
using System;
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.XForms.Chat
{
    public enum ShapeType
    {
        Rectangle
    }

    public class Author
    {
        public string Name { get; set; }
    }

    public class ChatTypingIndicator
    {
    }

    public class TextMessage
    {
        public Author Author { get; set; }
        public string Text { get; set; }
        public DateTime DateTime { get; set; }
    }

    public class SendMessageEventArgs : EventArgs
    {
        public TextMessage Message { get; set; }
    }

    public class SfChat : StackLayout
    {
        public static readonly BindableProperty MessagesProperty = BindableProperty.Create(nameof(Messages), typeof(IEnumerable), typeof(SfChat), null,
            propertyChanged: (b, o, n) => ((SfChat)b).OnMessagesChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty CurrentUserProperty = BindableProperty.Create(nameof(CurrentUser), typeof(object), typeof(SfChat), null);
        /// <summary>
        /// TypingIndicator and ShowTypingIndicator are only stored; no typing indicator appears
        /// here, unlike Syncfusion's SfChat.
        /// </summary>
        public static readonly BindableProperty TypingIndicatorProperty = BindableProperty.Create(nameof(TypingIndicator), typeof(object), typeof(SfChat), null);
        public static readonly BindableProperty ShowTypingIndicatorProperty = BindableProperty.Create(nameof(ShowTypingIndicator), typeof(bool), typeof(SfChat), false);
        public static readonly BindableProperty ShowMessageInputViewProperty = BindableProperty.Create(nameof(ShowMessageInputView), typeof(bool), typeof(SfChat), true,
            propertyChanged: (b, o, n) => ((SfChat)b).inputView.IsVisible = (bool)n);

        readonly StackLayout messagesView = new StackLayout();
        readonly StackLayout inputView = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly Entry messageEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };

        public SfChat()
        {
            var sendButton = new Button { Text = "Send" };
            sendButton.Clicked += (s, e) => Send();
            messageEntry.Completed += (s, e) => Send();
            inputView.Children.Add(messageEntry);
            inputView.Children.Add(sendButton);
            Children.Add(messagesView);
            Children.Add(inputView);
        }

        public IEnumerable Messages { get => (IEnumerable)GetValue(MessagesProperty); set => SetValue(MessagesProperty, value); }
        public object CurrentUser { get => GetValue(CurrentUserProperty); set => SetValue(CurrentUserProperty, value); }
        public object TypingIndicator { get => GetValue(TypingIndicatorProperty); set => SetValue(TypingIndicatorProperty, value); }
        public bool ShowTypingIndicator { get => (bool)GetValue(ShowTypingIndicatorProperty); set => SetValue(ShowTypingIndicatorProperty, value); }
        public bool ShowMessageInputView { get => (bool)GetValue(ShowMessageInputViewProperty); set => SetValue(ShowMessageInputViewProperty, value); }
        /// <summary>
        /// These formats and flags, through MessageShape, are only stored. Messages show as a plain
        /// author label and text label, with no timestamps, avatars, time breaks or bubble shapes
        /// as in Syncfusion's SfChat.
        /// </summary>
        public string IncomingMessageTimestampFormat { get; set; }
        public string OutgoingMessageTimestampFormat { get; set; }
        public bool ShowIncomingMessageAvatar { get; set; }
        public bool ShowOutgoingMessageAvatar { get; set; }
        public bool ShowTimeBreak { get; set; }
        public bool StickyTimeBreak { get; set; }
        public ShapeType MessageShape { get; set; }

        public event EventHandler<SendMessageEventArgs> SendMessage;

        void Send()
        {
            if (string.IsNullOrEmpty(messageEntry.Text))
            {
                return;
            }
            // The message gets no Author or DateTime and is not added to Messages here.
            // Syncfusion's SfChat stamps it with CurrentUser and the time and adds it to Messages
            // itself.
            var message = new TextMessage { Text = messageEntry.Text };
            messageEntry.Text = string.Empty;
            SendMessage?.Invoke(this, new SendMessageEventArgs { Message = message });
        }

        void OnMessagesChanged(INotifyCollectionChanged oldMessages, INotifyCollectionChanged newMessages)
        {
            if (oldMessages != null)
            {
                oldMessages.CollectionChanged -= OnCollectionChanged;
            }
            if (newMessages != null)
            {
                newMessages.CollectionChanged += OnCollectionChanged;
            }
            ShowMessages();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ShowMessages();

        void ShowMessages()
        {
            messagesView.Children.Clear();
            if (Messages == null)
            {
                return;
            }
            foreach (var message in Messages)
            {
                var author = new Label();
                author.SetBinding(Label.TextProperty, "Author.Name");
                var text = new Label();
                text.SetBinding(Label.TextProperty, nameof(TextMessage.Text));
                messagesView.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, BindingContext = message, Children = { author, text } });
            }
        }
    }
}
