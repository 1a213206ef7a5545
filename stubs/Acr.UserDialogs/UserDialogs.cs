// Stand-in for the Acr user dialogs plugin: the types the app calls; the device (stubs/Host) supplies Instance.
using System;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        None,
        Clear,
        Black
    }

    public interface IUserDialogs
    {
        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();

        void Alert(string message, string title = null, string okText = null);

        IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; }
    }
}
