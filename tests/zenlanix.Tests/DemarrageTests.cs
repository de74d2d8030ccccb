/*
 * Renders the whole App and moves its NavigationManager between routes to check which page the
 * router shows and whether the sidebar layout surrounds it. The sidebar with its three links is
 * present at the root and on the settings page, and gone on the play page.
 */
using Bunit;
using Microsoft.AspNetCore.Components;

namespace zenlanix.Tests;

public class DemarrageTests : Contexte
{
    [Fact]
    public void le_router_montre_play_et_parametres_dans_le_layout()
    {
        var app = Render<App>();
        var nav = Services.GetRequiredService<NavigationManager>();

        nav.NavigateTo("/parametres");
        // WaitForAssertion retries the check until the rerender after navigation satisfies it or
        // it times out.
        app.WaitForAssertion(() => Assert.Contains("Paramètres", app.Find("h3").TextContent));
        Assert.NotEmpty(app.FindAll(".sidebar"));

        nav.NavigateTo("/play");
        app.WaitForAssertion(() => Assert.NotNull(app.Find("#videoplayer")));
    }

    [Fact]
    public void play_cache_le_menu_et_accueil_le_rend()
    {
        var app = Render<App>();
        var nav = Services.GetRequiredService<NavigationManager>();
        Assert.Equal(3, app.FindAll(".sidebar nav a").Count);

        nav.NavigateTo("/play");
        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".sidebar")));

        nav.NavigateTo("/");
        app.WaitForAssertion(() => Assert.Equal(3, app.FindAll(".sidebar nav a").Count));
    }
}
