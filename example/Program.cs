/*
 * Hosts Razor components with interactive server rendering and registers one State instance per
 * scope, shared within a circuit.
 */
using Example.Components;
using TelveLor;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddScoped<State>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
