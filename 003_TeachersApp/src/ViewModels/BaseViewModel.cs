/*
 * View models here derive from TeachersApp.BaseViewModel unchanged.
 */
namespace TeachersApp.ViewModels
{
    public class BaseViewModel : TeachersApp.BaseViewModel
    {
    }
}
