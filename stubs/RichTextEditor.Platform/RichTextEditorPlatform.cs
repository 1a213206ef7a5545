// Stand-in for the editor's webview platform side: registers its services and gives each editor view in the app its native document.
using System.Globalization;
using Syncfusion.XForms.RichTextEditor;
using Xamarin.Forms;

namespace RichTextEditor.Platform
{
    public static class RichTextEditorPlatform
    {
        static Application watched;

        public static void Init()
        {
            DependencyService.Register<IFormatter, HtmlFormatter>();
            DependencyService.Register<IResource, DeviceResource>();
            var app = Application.Current;
            if (app != null && app != watched)
            {
                watched = app;
                app.DescendantAdded += (s, e) => Attach(e.Element);
                app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) Attach(app); };
                Attach(app);
            }
        }

        static void Attach(Element element)
        {
            if (element is SfRichTextEditorView view && view.NativeObject == null && view.SfRichTextEditor != null)
            {
                var editor = view.SfRichTextEditor;
                view.NativeObject = new HtmlDocument(editor) { IsReadOnly = editor.ReadOnly };
                var content = editor.HtmlText ?? editor.Text;
                if (content != null)
                {
                    editor.LoadData(content);
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Attach(child);
            }
        }

        class DeviceResource : IResource
        {
            public CultureInfo GetCulture() => CultureInfo.CurrentUICulture;
        }
    }
}
