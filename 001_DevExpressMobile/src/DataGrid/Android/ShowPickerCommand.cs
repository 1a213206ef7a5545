/*
 * Opens an Android date picker dialog from a command, starting at the date editor's current date,
 * and writes the chosen date back to that editor.
 */
using System;
using System.Windows.Input;
using Android.App;
using Android.Content;

namespace DevExpress.Mobile.DataGrid.Android {
    public class ShowPickerCommand : ICommand {
        DXDateEditor editor;
        AlertDialog dialog;
        Context context;
        public event EventHandler CanExecuteChanged;
        public ShowPickerCommand(DXDateEditor editor, Context context) {
            this.editor = editor;
            this.context = context;
            if (CanExecuteChanged != null) {
                CanExecuteChanged.Invoke(this, null);
            }
        }
        public bool CanExecute(object parameter) {
            return true;
        }
        public void Execute(object parameter) {
            // When the editor holds no date, the picker starts on today's date at midnight.
            DateTime dateTime = editor.Date.HasValue ? editor.Date.Value : DateTime.Now.Date;
            dialog = new DatePickerDialog(context, (o, e) => {
                editor.Date = e.Date;
                dialog = null;
            }, dateTime.Year, dateTime.Month - 1, dateTime.Day);
            dialog.Show();
        }
    }
}
