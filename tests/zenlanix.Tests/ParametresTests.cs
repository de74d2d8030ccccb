/*
 * Checks the settings page. It opens a settings file through the file input, types the default
 * anticipation, and downloads the settings. A valid file sets Infomasque.avancepardefaut and
 * Ligne.defaultcolors, while any other text leaves them as Contexte set them. xUnit builds a new
 * instance for each test, so the page is rendered afresh each time.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Text;
using zenlanix.composantsrazor;
using zenlanix.modeles;

namespace zenlanix.Tests;

public class ParametresTests : Contexte
{
    IRenderedComponent<zenlanix.Pages.Parametres> page;

    public ParametresTests()
    {
        page = Render<zenlanix.Pages.Parametres>();
    }

    void ouvrir(string contenu)
    {
        // The page's first button triggers the hidden file input through triggerClick.
        page.Find("Button").Click();
        JSInterop.VerifyInvoke("triggerClick");
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(contenu, "parametres.txt"));
    }

    [Fact]
    public void un_fichier_de_parametres_donne_les_valeurs_par_defaut()
    {
        ouvrir("{\"anticipationpardefaut\": 0.75, \"couleurs\": [\"#111111\", \"blue\", \"green\", \"white\"]}");

        page.WaitForAssertion(() => Assert.Equal(0.75, Infomasque.avancepardefaut));
        Assert.Equal(new List<string> { "#111111", "blue", "green", "white" }, Ligne.defaultcolors);
        // With color set 0 still chosen, fond now reads from the new defaults.
        Assert.Equal("#111111", Ligne.colorof(Ligne.colored.fond));
        // The field shows the loaded value as well, so the page rerenders after reading the file.
        Assert.Equal("0.75", page.Find("input[type=number]").GetAttribute("value"));
    }

    [Fact]
    public void un_fichier_qui_n_en_est_pas_un_ne_change_rien()
    {
        var couleurs = Ligne.defaultcolors;
        ouvrir("ceci n'est pas un fichier de paramètres");

        // Nothing should change here, so the test waits on render count instead of on a value.
        page.WaitForState(() => page.RenderCount >= 3);
        Assert.Equal(0.3, Infomasque.avancepardefaut);
        // Same instance: the list is not even replaced.
        Assert.Same(couleurs, Ligne.defaultcolors);
        Assert.Equal("#B6B6B6", Ligne.colorof(Ligne.colored.fond));
    }

    [Fact]
    public void le_champ_change_l_anticipation_par_defaut()
    {
        page.Find("input[type=number]").Change("0.8");
        Assert.Equal(0.8, Infomasque.avancepardefaut);
    }

    [Fact]
    public void enregistrer_telecharge_l_anticipation_et_les_couleurs()
    {
        // The value set directly is the one written out.
        Infomasque.avancepardefaut = 0.45;
        page.FindAll("button").Last().Click();

        var appel = JSInterop.VerifyInvoke("downloadFileFromStream");
        Assert.Equal(" zenlanix.txt", appel.Arguments[0]);
        var json = Encoding.UTF8.GetString(((MemoryStream)((DotNetStreamReference)appel.Arguments[1]!).Stream).ToArray());
        Assert.Contains("\"anticipationpardefaut\": 0.45", json);
        Assert.Contains("\"#B6B6B6\"", json);
    }
}
