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
