/*
 * Exposes one observable collection of message view models. Assigning a new collection calls
 * RaisePropertyChanged, while adds and removes notify through the collection itself.
 */
using System.Collections.ObjectModel;

namespace TeachersApp
{
    public class MainPageViewModel : BaseViewModel
    {
        ObservableCollection<MessageViewModel> messages = new ObservableCollection<MessageViewModel>();

        public ObservableCollection<MessageViewModel> Messages
        {
            get { return messages; }
            set { messages = value; RaisePropertyChanged(); }
        }
    }
}
