/*
 * Lets subclasses raise a property change by explicit name through the base RaisePropertyChanged.
 */
namespace TeachersApp
{
    public class PageViewModel : BaseViewModel
    {
        protected void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
