/*
 * Adds a busy flag to PageViewModel that only this class can set.
 */
namespace TeachersApp.Models
{
    public class SimpleOverlayViewModel : PageViewModel
    {
        private bool _IsBusy;
        public bool IsBusy
        {
            get { return _IsBusy; }
            private set
            {
                // Calls the inherited OnPropertyChanged only when the value actually changes, so
                // setting the same value twice notifies once.
                if (_IsBusy != value)
                {
                    _IsBusy = value;
                    OnPropertyChanged(nameof(IsBusy));
                }
            }
        }

       
    }
}
