/*
 * Draws a progress bar only when Visible is set. The outer container holds a fill whose CSS width
 * is Percentage, and the fill shows the number followed by a percent sign. Below the bar, a
 * separate block shows Label in muted italic text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace TelveLor.Components
{
    public class ProgBar : ComponentBase
    {
        [Parameter]
        public bool Visible { get; set; }

        [Parameter]
        public int Percentage { get; set; }

        [Parameter]
        public string Label { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning before any element is opened leaves the render tree empty, so a hidden bar
            // produces no markup at all.
            if (!Visible)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "place-holder");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "fill");
            // Percentage goes into the style unchanged; for example, 40 yields "width: 40%".
            builder.AddAttribute(4, "style", $"width: {Percentage}%");

            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "fw-bold");
            builder.AddContent(7, Percentage);
            builder.AddContent(8, "%");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The label block is a sibling placed after the bar container, not a child of it.
            builder.OpenElement(9, "div");

            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "class", "text-secondary fs-italic");
            builder.AddContent(12, Label);
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
