using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using AlrivelSchooling.Dtos;
using AlrivelSchooling.Interfaces;
using TelveLor;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using static TelveLor.Components.GenericEnum;
#pragma warning disable BL0006
#pragma warning disable CS8618
#pragma warning disable GCop238
#pragma warning disable GCop001
#pragma warning disable GCop115
#pragma warning disable GCop143
#pragma warning disable GCop159
#pragma warning disable GCop318
#pragma warning disable GCop238
#pragma warning disable GCop239
