/*
 * Declares a single method taking a file path, a title and a MIME type.
 */
namespace TeachersApp
{
    public interface IDocumentView
    {
        void DocumentView(string filePath, string title, string mimeType);
    }
}
