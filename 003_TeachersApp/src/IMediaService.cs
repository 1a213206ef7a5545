using System.Threading.Tasks;

namespace TeachersApp
{
    public interface IMediaService
    {
        /// <summary>
        /// Opens the device gallery. The picked photos arrive as the "ImagesSelected" message sent
        /// by App.
        /// </summary>
        Task OpenGallery();
    }
}
