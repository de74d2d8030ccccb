/*
 * Drives PlayPage's editing panel. It makes masks with "nouveau", picks, retimes and deletes them
 * through the Instant list and "supprimer", and loads a .jwk file. It also adds lines to a mask
 * and changes their top, content, size and opacity. Each test starts from ContextePlay's rendered
 * page with fixed player and window sizes. Results are read from the Instant options, the
 * overlay's SVG rects and lines, and bUnit's recorded JS invocations.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using zenlanix.composantsrazor;

namespace zenlanix.Tests;

public class EditionTests : ContextePlay
{
    [Fact]
    public void nouveau_ajoute_un_masque_au_dixieme_et_y_va()
    {
        // At 12.37 the new mask gets 12.3, not 12.4, so the time is cut down to the tenth, and the
        // player is sent to that same time.
        masques(0, 12.37);
        Assert.Equal(12.3, JSInterop.Invocations["playersetcurrenttime"].Last().Arguments[0]);
        // Each option reads "index -> time".
        Assert.Equal(new[] { "0 -> 0", "1 -> 12.3" }, instants());
        Assert.Equal("1", selection());
    }

    [Fact]
    public void instant_choisit_un_masque_dont_le_temps_change()
    {
        masques(0, 5);
        // Mask 0 sends the player back to 0, and its time is shown as not editable.
        play.Find("#idcombomasque").Change("0");
        Assert.Equal(0.0, JSInterop.Invocations["playersetcurrenttime"].Last().Arguments[0]);
        Assert.Contains("non modifiable", play.Markup);

        play.Find("#idcombomasque").Change("1");
        Assert.Equal(5.0, JSInterop.Invocations["playersetcurrenttime"].Last().Arguments[0]);
        // The 0.1-step field edits the selected mask's time, so 5 becomes 6.5 and the list
        // follows.
        play.Find("input[step='0.1']").Change("6.5");
        Assert.Equal(new[] { "0 -> 0", "1 -> 6.5" }, instants());
    }

    [Fact]
    public void supprimer_retire_le_masque_et_choisit_le_precedent()
    {
        masques(0, 5, 8);
        // With the last of three masks selected, deleting leaves two and selects index 1, the one
        // before it.
        clic("supprimer");
        Assert.Equal(new[] { "0 -> 0", "1 -> 5" }, instants());
        Assert.Equal("1", selection());
    }

    [Fact]
    public void charger_un_jwk_rend_les_masques_et_les_reglages()
    {
        videochargee();
        // The last "charger" is taken because the first one opens a video instead, through
        // clickinputfile.
        play.FindAll("button").Where(b => b.TextContent.Trim() == "charger").Last().Click();
        JSInterop.VerifyInvoke("triggerClick");
        // The masks arrive as 7 then 2. They come back sorted with the first selected, and the
        // file's font size, color set and background colors replace the current ones.
        play.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(
            "{\"fontsizepc\": 14, \"jeudecouleurs\": 1, \"backgroundcolors\": [\"#010203\", \"blue\", \"green\", \"white\"]," +
            " \"masquelist\": [{\"attime\": 7}, {\"attime\": 2, \"Infolignes\": [{\"pctop\": 10, \"pcheight\": 10, \"contenu\": \"a\"}]}]}",
            "clip.jwk"));

        play.WaitForAssertion(() => Assert.Equal(new[] { "0 -> 2", "1 -> 7" }, instants()));
        Assert.Equal("0", selection());
        Assert.Equal(14, Ligne.fontsizepc);
        Assert.Equal(1, Ligne.jeudecouleurs);
        // The mask at 2 holds the only line, and its rect is filled with the file's first
        // background color.
        Assert.Contains("fill:#010203", play.Find(".masque svg svg rect").GetAttribute("style"));
    }

    [Fact]
    public void masques_opaques_ou_transparents()
    {
        masques(0, 5);
        // "nouvelle" adds a line to the selected mask, drawn as a rect in the overlay's inner svg.
        clic("nouvelle");
        // The second radio gives opacity 0.5 and the first gives 1.
        play.FindAll("input[type=radio]")[1].Change("1");
        Assert.Contains("opacity:0.5", play.Find(".masque svg svg rect").GetAttribute("style"));
        play.FindAll("input[type=radio]")[0].Change("0");
        Assert.Contains("opacity:1", play.Find(".masque svg svg rect").GetAttribute("style"));
    }

    [Fact]
    public void anticipation_dediee_quand_par_defaut_est_decoche()
    {
        masques(0, 5);
        // A new mask starts with the default anticipation, 0.3 as Contexte sets it.
        Assert.Contains("Anticipation : 0.30", play.Markup);
        // Unchecking the default box lets the 0.05-step field set this mask's own anticipation.
        play.Find("input[type=checkbox]").Change(false);
        play.Find("input[step='0.05']").Change("1.5");
        Assert.Contains("Anticipation : 1.50", play.Markup);
    }

    [Fact]
    public void lignes_ajoutees_choisies_modifiees_et_supprimees()
    {
        masques(0, 5);
        clic("nouvelle");
        play.Find("#idbindtopligne").Change("40");
        play.Find("#idbindcontenuligne").Change("deux mots");
        // 40 % of the overlay's 500 px.
        Assert.Equal("200", play.Find(".masque svg svg rect").GetAttribute("y"));

        // Clicking the line's rect deselects it and hides its fields, and a second click selects
        // it again.
        play.Find(".masque svg svg rect").Click();
        Assert.Empty(play.FindAll("#idbindtopligne"));
        play.Find(".masque svg svg rect").Click();
        Assert.NotEmpty(play.FindAll("#idbindtopligne"));

        // The first "supprimer" button then leaves no line drawn on the overlay.
        clic("supprimer");
        Assert.Empty(play.FindAll(".masque svg svg rect"));
    }

    [Fact]
    public void la_taille_change_l_epaisseur_des_traits()
    {
        masques(0, 5);
        clic("nouvelle");
        play.Find("#idfontsizepc").Change("20");
        // 20 % of 500 px is 100 px, and the stroke a tenth of it.
        Assert.Equal("10", play.Find(".masque svg svg svg line").GetAttribute("stroke-width"));
    }
}
