/*
 * Maps a file name to a FileType: GetExtension takes the dotted extension, and GetType lower-cases
 * it and matches it against fixed lists, with FileType.Path as the fallback.
 */
using AlrivelSchooling.Models.Enums;

namespace AlrivelSchooling.Models
{
    /// <summary>
    /// Tells a file's type from its name; extensions count in any letter case.
    /// </summary>
    public class AlrivelFile
    {
        public static string GetExtension(string fileName)
        {
            return System.IO.Path.GetExtension(fileName) ?? string.Empty;
        }

        public static FileType GetType(string extension)
        {
            // A null extension, or one without its leading dot such as "pdf", matches no case and
            // yields FileType.Path.
            return extension?.ToLowerInvariant() switch
            {
                ".doc" or ".docx" => FileType.Word,
                ".pdf" => FileType.Pdf,
                ".jpg" or ".jpeg" or ".png" or ".gif" or ".bmp" => FileType.Image,
                ".mp4" or ".avi" or ".mov" or ".mkv" or ".wmv" => FileType.Video,
                _ => FileType.Path
            };
        }
    }
}
