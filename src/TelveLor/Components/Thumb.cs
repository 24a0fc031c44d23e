/*
 * Shows one icon for a file name. Each time parameters are set, the file's type is worked out from
 * the name's extension through the AlrivelFile helpers and mapped to an icon CSS class.
 * BuildRenderTree then writes that class onto a single 36px div. OnParametersSet runs before each
 * render, so iconClass already matches the current FileName when it is read.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace TelveLor.Components
{
    public class Thumb : ComponentBase
    {
        [Parameter]
        public string FileName { get; set; } = string.Empty;

        private string iconClass = string.Empty;

        /// <summary>
        /// This is recomputed from FileName on every access, and only OnParametersSet reads it.
        /// </summary>
        private AlrivelSchooling.Models.Enums.FileType fileType
            => AlrivelSchooling.Models.AlrivelFile.GetType(AlrivelSchooling.Models.AlrivelFile.GetExtension(FileName));

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "font-size: 36px; margin-bottom:0");
            builder.AddAttribute(2, "class", iconClass);
            builder.CloseElement();
        }

        protected override void OnParametersSet()
        {
            // Any file type not listed here falls back to the question-mark icon.
            this.iconClass = this.fileType switch
            {
                AlrivelSchooling.Models.Enums.FileType.Word     => "fi-page-doc",
                AlrivelSchooling.Models.Enums.FileType.Pdf      => "fi-page-pdf",
                AlrivelSchooling.Models.Enums.FileType.Image    => "fi-photo",
                AlrivelSchooling.Models.Enums.FileType.Video    => "fi-video",
                AlrivelSchooling.Models.Enums.FileType.Path     => "fi-page",
                _                                           => "oi oi-question-mark"
            };
        }
    }
}
