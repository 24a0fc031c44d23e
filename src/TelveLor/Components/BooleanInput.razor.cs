/*
 * Renders a Bootstrap-styled checkbox that joins Blazor form binding through InputBase<bool>.
 * Clicks reach GetValue, which writes the event's bool into CurrentValue so InputBase updates the
 * bound value and the edit context. TryParseValueFromString serves InputBase's string path with
 * bool.TryParse, which accepts "true" or "false" in any letter case.
 */
using static TelveLor.Components.GenericEnum;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using AlrivelSchooling.Interfaces;

namespace TelveLor.Components
{
    public class BooleanInput : InputBase<bool>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "input");
            builder.AddAttribute(1, "type", "checkbox");
            builder.AddAttribute(2, "class", "form-check");
            builder.AddAttribute(3, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, GetValue));
            builder.AddAttribute(4, "checked", CurrentValue);
            builder.CloseElement();
        }

        void GetValue(ChangeEventArgs e)
        {
            if (e is not null && e.Value is not null)
            {
                // Blazor delivers a checkbox change as a bool, so the cast holds; a value of any
                // other type would throw here.
                CurrentValue = (bool)e.Value;
            }
        }

        protected override bool TryParseValueFromString(string value, [MaybeNullWhen(false)] out bool result, [NotNullWhen(false)] out string validationErrorMessage)
        {
            if (bool.TryParse(value, out result))
            {
                validationErrorMessage = null;
                return true;
            }

            // For a field named IsActive this gives "The IsActive field is not valid."
            validationErrorMessage = $"The {FieldIdentifier.FieldName} field is not valid.";
            return false;
        }
    }
}
