/*
 * Five file kinds; an unset FileType defaults to Word, value zero.
 */
namespace AlrivelSchooling.Models.Enums
{
    public enum FileType { Word, Pdf, Image, Video, Path }
}
