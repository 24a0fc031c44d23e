/*
 * Shows its child content only when the injected State reports a logged-in user; anyone else sees
 * an info alert linking to /login. When the component first initializes without a login, it copies
 * the current URI into State.Url.
 */
using AlrivelSchooling.Dtos;
using AlrivelSchooling.Interfaces;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Concurrent;
using static TelveLor.Components.GenericEnum;

namespace TelveLor.Components
{
    public class Authenticate : ComponentBase
    {
        [Inject] State State { get; set; }
        [Inject] NavigationManager nav { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void OnInitialized()
        {
            if (!State.IsUserLoggedIn)
            {
                State.Url = nav.Uri;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This check runs on every render, unlike the Url capture, so a later login shows the
            // content once this component renders again.
            if (State.IsUserLoggedIn)
            {
                builder.AddContent(0, ChildContent);
            }
            else
            {
                builder.AddMarkupContent(1, "<div class=\"alert alert-info text-center\">\r\n        You are not logged in. You need to <a class=\"text-danger text-decoration-underline\" href=\"/login\">log in</a> to work.\r\n    </div>");
            }
        }
    }
}
