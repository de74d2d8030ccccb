using Bunit;
using zenlanix.composantsrazor;
using zenlanix.modeles;
using zenlanix.Services;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zenlanix.Tests;

/// <summary>
/// The program's services as Program.cs registers them, JavaScript answered loosely by bUnit,
/// and the static state of the components put back as the program starts with it.
/// </summary>
public abstract class Contexte : BunitContext
{
    protected Contexte()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddSingleton<Commun>();
        Ligne.selectedLigne = null;
        Ligne.newligne = null;
        Ligne.modecreation = true;
        Ligne.modevisu = 0;
        Ligne.fontsizepc = 9;
        Ligne.jeudecouleurs = 0;
        Ligne.setcolorlist(new List<string> { "#B6B6B6", "red", "black", "black" });
        Ligne.defaultcolors = Ligne.getcolorlist();
        Ligne.dedicatedcolors = Ligne.getcolorlist();
        Infomasque.avancepardefaut = 0.3;
    }
}

/// <summary>
/// PlayPage as the Router shows it, the player answering with a 640x360 video in a 1000x600 window.
/// </summary>
public abstract class ContextePlay : Contexte
{
    protected IRenderedComponent<zenlanix.Pages.PlayPage> play = null!;

    protected ContextePlay()
    {
        JSInterop.Setup<int>("videowidth").SetResult(640);
        JSInterop.Setup<int>("videoheight").SetResult(360);
        JSInterop.Setup<int>("getinnerWidth").SetResult(1000);
        JSInterop.Setup<int>("getinnerHeight").SetResult(600);
        JSInterop.Setup<int>("getoffsetheight", "tablecreation").SetResult(100);
        JSInterop.Setup<int>("playerclientwidth").SetResult(880);
        JSInterop.Setup<int>("playerclientheight").SetResult(500);
        play = Render<zenlanix.Pages.PlayPage>();
    }

    protected void clic(string texte) =>
        play.FindAll("button").First(b => b.TextContent.Trim() == texte).Click();

    /// <summary>The "Instant" list as it shows the masks, and its selected index.</summary>
    protected List<string> instants() => play.FindAll("#idcombomasque option").Select(o => o.TextContent).ToList();

    protected string selection() => play.Find("#idcombomasque").GetAttribute("value")!;

    protected void videochargee() => play.Find("#videoplayer").TriggerEvent("onloadeddata", EventArgs.Empty);

    protected void temps(double secondes) => play.InvokeAsync(() => zenlanix.Pages.PlayPage.statictimechanged(secondes));

    /// <summary>Masks made through "nouveau" at each time, the last one left selected.</summary>
    protected void masques(params double[] instants)
    {
        videochargee();
        foreach (var t in instants)
        {
            temps(t);
            clic("nouveau");
        }
    }
}
