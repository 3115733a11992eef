using System;
using System.IO;
using System.IO.Packaging;

namespace ELRITRA
{
    /// <summary>
    /// Copies every part whose content type starts with "image/" out of a .vsdx package into a
    /// folder, keeping each part's own file name. Two parts with the same name overwrite each
    /// other.
    /// </summary>
    public class ImageExtractor
    {
        /// <summary>
        /// Reads from the stream's current position to the end.
        /// </summary>
        public static byte[] ReadAllBytesFromStream(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Opening with FileShare.ReadWrite lets this read a drawing that another program still
        /// holds open for writing.
        /// </summary>
        public static void ExtractMediaFromVisio(string vsdxFilePath, string destinationFolder)
        {
            // Open the .vsdx file with shared read/write access
            using (var vsdxFileStream = File.Open(vsdxFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Package package = Package.Open(vsdxFileStream))
            {
                // Iterate through parts in the package
                foreach (var part in package.GetParts())
                {
                    // Check if the part is an image
                    if (part.ContentType.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                    {
                        // Extract image file name
                        string imageFileName = Path.GetFileName(part.Uri.ToString());

                        // Read binary content of the image
                        byte[] imageBytes;
                        using (Stream partStream = part.GetStream())
                        {
                            imageBytes = ReadAllBytesFromStream(partStream);
                        }

                        // Save image to the destination folder
                        File.WriteAllBytes(Path.Combine(destinationFolder, imageFileName), imageBytes);
                    }
                }
            }
        }
    }
}
