/*
 * Base view model that raises a property-change notification whenever Title or IsBusy is assigned,
 * so that bound views can refresh.
 */
using System.Runtime.CompilerServices;

namespace TeachersApp
{
    public class BaseViewModel : System.ComponentModel.INotifyPropertyChanged
    {

        string title;
        bool isBusy;

        public string Title
        {
            get { return title; }
            set
            {
                // Raises a notification on every assignment, even when the new value equals the
                // old one.
                title = value; RaisePropertyChanged();
            }   
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value; RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The property name is filled in automatically from the calling member, so setters pass
        /// nothing; when no handler is attached, nothing is raised.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
            
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
