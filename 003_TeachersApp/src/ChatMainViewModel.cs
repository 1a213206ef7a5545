/*
 * Holds the chat screen's state: the observable message list, the current user as an author, a
 * typing indicator and a connection flag. The indicator and connection properties raise change
 * notifications.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.XForms.Chat;

namespace TeachersApp
{
    public class ChatMainViewModel : BaseViewModel
    {
        bool isConnected = true;
        bool showTypingIndicator;

        public ChatMainViewModel()
        {
            // With no signed-in user info, the current author's name is null.
            CurrentUser = new Author { Name = Constants.UserInfo?.StudentName };
        }

        public ObservableCollection<object> Messages { get; } = new ObservableCollection<object>();

        public Author CurrentUser { get; }

        public ChatTypingIndicator TypingIndicator { get; } = new ChatTypingIndicator();

        public bool ShowTypingIndicator
        {
            get { return showTypingIndicator; }
            set { showTypingIndicator = value; RaisePropertyChanged(); }
        }

        public bool IsConnected
        {
            get { return isConnected; }
            set { isConnected = value; RaisePropertyChanged(); }
        }

        public void SendRoomMessage(string userName, string message)
        {
            // After Disconnect, every send is dropped without notice.
            if (!IsConnected)
            {
                return;
            }
            // A matching name reuses the CurrentUser instance; any other name gets a fresh Author
            // for each message.
            var author = userName == CurrentUser.Name ? CurrentUser : new Author { Name = userName };
            Messages.Add(new TextMessage { Author = author, Text = message, DateTime = DateTime.Now });
        }

        public void Disconnect()
        {
            IsConnected = false;
        }
    }
}
