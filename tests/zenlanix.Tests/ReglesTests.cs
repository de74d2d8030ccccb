/*
 * Checks PlayPage's rules. It covers which mask the overlay shows given the anticipation, keeping
 * masks sorted by time with mask 0 fixed, and resizing a line around its centre. It also covers
 * default versus dedicated colors, what a loaded file may replace, and the three drawing modes of
 * a line. A line's drawn top, its y, tells which mask is on screen. Ligne's settings are static
 * and Contexte resets them before each test, which is why parallel runs are disabled.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using zenlanix.composantsrazor;
using zenlanix.modeles;

namespace zenlanix.Tests;

public class ReglesTests : ContextePlay
{
    /// <summary>The top of the line drawn on the overlay, which tells which mask is shown.</summary>
    string? ligneaffichee() => play.FindAll(".masque svg svg rect").FirstOrDefault()?.GetAttribute("y");

    void ligne(int pctop)
    {
        clic("nouvelle");
        play.Find("#idbindtopligne").Change(pctop.ToString());
    }

    void charger(string contenu) =>
        play.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(contenu, "masques.jwk"));

    [Fact]
    public void le_masque_montre_suit_l_anticipation()
    {
        // Masks are made at 2 and 5. The line with top 10 goes to mask 5, the selected one, so a y
        // of 50 (10% of 500) marks it.
        masques(2, 5);
        ligne(10);

        // With the default 0.3, mask 5 shows from 4.7: not at 4.65, but at 4.75.
        temps(4.65);
        Assert.Null(ligneaffichee());
        temps(4.75);
        Assert.Equal("50", ligneaffichee());

        play.Find("input[type=checkbox]").Change(false);
        // An anticipation of 2 moves that to 3: not at 2.9, when mask 2 with no line shows, but at
        // 3.05.
        play.Find("input[step='0.05']").Change("2");
        temps(2.9);
        Assert.Null(ligneaffichee());
        temps(3.05);
        Assert.Equal("50", ligneaffichee());
        // Before every mask the overlay keeps what it shows.
        temps(1);
        Assert.Equal("50", ligneaffichee());
    }

    [Fact]
    public void les_masques_restent_dans_l_ordre_et_le_premier_reste()
    {
        // The mask made at 3 is placed between 0 and 5 and stays selected.
        masques(0, 5, 3);
        Assert.Equal(new[] { "0 -> 0", "1 -> 3", "2 -> 5" }, instants());
        Assert.Equal("1", selection());
        Assert.Equal("3", play.Find("input[step='0.1']").GetAttribute("value"));
        // Retiming it to 6 moves it last, and the selection follows it to index 2.
        play.Find("input[step='0.1']").Change("6");
        Assert.Equal(new[] { "0 -> 0", "1 -> 5", "2 -> 6" }, instants());
        Assert.Equal("2", selection());

        // Mask 0 cannot be deleted, so the count stays at 3.
        play.Find("#idcombomasque").Change("0");
        clic("supprimer");
        Assert.Equal(3, instants().Count);
    }

    [Fact]
    public void la_hauteur_change_autour_du_centre()
    {
        masques(0, 5);
        ligne(40);
        // The new top of 35 keeps the centre at 45 (35 + 20/2), the same as 40 + 10/2 before.
        play.Find("#idbindhauteurligne").Change("20");
        Assert.Equal("35", play.Find("#idbindtopligne").GetAttribute("value"));
    }

    [Fact]
    public void le_jeu_par_defaut_garde_les_couleurs_dediees_pour_le_retour()
    {
        // Setting a color under set 1 writes the dedicated colors. Set 0 reads the defaults, and
        // switching back finds the dedicated value kept.
        Ligne.jeudecouleurs = 1;
        Ligne.setcolor(Ligne.colored.fond, "#123456");
        Ligne.jeudecouleurs = 0;
        Assert.Equal("#B6B6B6", Ligne.colorof(Ligne.colored.fond));
        Ligne.jeudecouleurs = 1;
        Assert.Equal("#123456", Ligne.colorof(Ligne.colored.fond));
    }

    [Fact]
    public void une_liste_seule_garde_les_reglages()
    {
        // A bare JSON array is read as masks only, so the font size of 12 set before survives.
        videochargee();
        Ligne.fontsizepc = 12;
        charger("[{\"attime\": 4}, {\"attime\": 1}]");
        play.WaitForAssertion(() => Assert.Equal(new[] { "0 -> 1", "1 -> 4" }, instants()));
        Assert.Equal(12, Ligne.fontsizepc);
    }

    [Fact]
    public void un_fichier_ni_jwk_ni_liste_ne_change_rien()
    {
        masques(0, 5);
        // Renders are counted because a rejected file changes nothing else to wait for.
        int rendus = play.RenderCount;
        charger("pas des masques");
        play.WaitForState(() => play.RenderCount >= rendus + 2);
        Assert.Equal(new[] { "0 -> 0", "1 -> 5" }, instants());
        Assert.Equal("1", selection());
        Assert.Equal(9, Ligne.fontsizepc);

        // A settings file is not a mask file either.
        charger("{\"anticipationpardefaut\": 0.75, \"couleurs\": [\"#111111\"]}");
        play.WaitForState(() => play.RenderCount >= rendus + 4);
        Assert.Equal(new[] { "0 -> 0", "1 -> 5" }, instants());
        Assert.Equal(9, Ligne.fontsizepc);
    }

    /// <summary>
    /// Three words give three dashes in mot mode and five letters give five in lettre mode, each
    /// plus the centre line. Initiales writes the capitalised first letters, BLM.
    /// </summary>
    [Theory]
    [InlineData("mot", "un deux trois", 4, "")]
    [InlineData("lettre", "abc de", 6, "")]
    [InlineData("initiales", "bonjour le monde", 15, "BLM")]
    public void le_menu_du_masque_donne_le_mode_de_la_ligne(string mode, string texte, int traits, string initiales)
    {
        masques(0, 5);
        clic("nouvelle");
        play.Find("#idbindcontenuligne").Change(texte);
        // The mode is a radio inside the overlay, found by its value.
        play.Find($".masque input[value={mode}]").Change(mode);
        // The red centre line of editing is counted with the dashes.
        Assert.Equal(traits, play.FindAll(".masque svg svg line").Count);
        Assert.Equal(initiales, string.Concat(play.FindAll(".masque svg svg text").Select(t => t.TextContent)));
    }
}
