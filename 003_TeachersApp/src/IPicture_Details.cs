using System.IO;

namespace TeachersApp
{
    public interface IPicture_Details
    {
        /// <summary>
        /// Returns the local path of the file in the folder for fileType, or "" when it is not there.
        /// </summary>
        string FileExistsToDisk(string fileType, string fileName);

        Stream GetFileStream(string fileType, string fileName);

        /// <summary>
        /// Saves the bytes in the folder for fileType and returns the local path.
        /// </summary>
        string SaveFileToDisk(byte[] data, string extension, string fileType, string fileName);
    }
}
