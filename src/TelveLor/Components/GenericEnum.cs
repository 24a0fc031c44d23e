/*
 * Nests the display option enums (alignment, contact detail kinds, file categories, font style and
 * weight, grid style and layout, orientation) in one class, so a single using static imports them
 * all.
 */
using AlrivelSchooling.Dtos;
using AlrivelSchooling.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using static TelveLor.Components.GenericEnum;

namespace TelveLor.Components
{
    public class GenericEnum
    {
        /// <summary>
        /// Members number from zero in declaration order, so inserting one renumbers every member
        /// after it.
        /// </summary>
        public enum Alignment { Left, Centre, Right }
        public enum DetailType { Text, Email, Tel }
        public enum FileType { Word, Pdf, Pic, Text, Excel, PowerPoint, Unknown, Video }
        public enum FontStyle { Normal, Italic }
        public enum FontWeight { Normal, Bold }
        public enum GridStyle { Bordered, Borderless, Striped, BorderedStriped, BorderlessStriped }
        public enum GridType { Table, Thumbnail }
        public enum Orientation { Horizontal, Vertical }
    }
}
