/*
 * Starts the WebAssembly app: App is mounted on #app, HeadOutlet after the head, and one Commun
 * instance is shared.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using zenlanix;
using zenlanix.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

builder.Services.AddSingleton<Commun>();

await builder.Build().RunAsync();
