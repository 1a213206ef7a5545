/*
 * Declares one method accepting any number of image paths as a params array.
 */
namespace TeachersApp
{
    public interface INativePages
    {
        void StartPhotoViewerAndroid(params string[] imagePaths);
    }
}
