/*
 * Pairs a path string with raw bytes; both stay null until assigned.
 */
namespace TeachersApp
{
    public class PhotoFile
    {
        public string Path { get; set; }
        public byte[] Bytes { get; set; }
    }
}
