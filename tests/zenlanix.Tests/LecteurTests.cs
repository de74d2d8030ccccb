/*
 * Checks PlayPage's player side. It chooses a video and fits it to the window, and shows the time
 * in tenths with the mask due at that time. It also recolors through the color input, toggles
 * editing and viewing from the overlay's top-left corner, follows window resizes, forwards
 * VideoPlayer calls to JavaScript, and saves masks as a .jwk download. The static PlayPage entry
 * points (inputvideochanged, statictimechanged, inputcolorchanged and resizevideo) are called
 * through InvokeAsync so that they run on the renderer's dispatcher.
 */
using Bunit;
using Microsoft.JSInterop;
using System.Text;
using zenlanix.composantsrazor;
using zenlanix.Pages;
using zenlanix.Utils;

namespace zenlanix.Tests;

public class LecteurTests : ContextePlay
{
    [Fact]
    public void une_video_choisie_est_jouee_et_dimensionnee()
    {
        // The first "charger" button opens the video file input through clickinputfile.
        clic("charger");
        JSInterop.VerifyInvoke("clickinputfile");

        // The blob URL goes to the player through changesource, and the file name is kept for the
        // save name.
        play.InvokeAsync(() => PlayPage.inputvideochanged("blob:video", "clip.final.mp4"));
        Assert.Equal("blob:video", JSInterop.VerifyInvoke("changesource").Arguments[0]);

        videochargee();
        // 640x360 in 1000 x (600 - 100): the free height decides, 0.992 * 500 * 16/9.
        Assert.Equal(881, JSInterop.VerifyInvoke("setwidth").Arguments[1]);
        // The overlay's width is playerclientwidth, 880, not the 881 set on the video.
        var svg = play.Find(".masque svg");
        Assert.Equal("880", svg.GetAttribute("width"));
        Assert.Equal("450", svg.GetAttribute("height"));
    }

    [Fact]
    public void le_temps_en_dixiemes_et_le_masque_venu()
    {
        masques(0, 5);
        clic("nouvelle");
        // At 0 only mask 0, which has no line, is due, so nothing is drawn.
        temps(0);
        Assert.Empty(play.FindAll(".masque svg svg rect"));

        // 12.37 is shown as 12.3, and the mask at 5 with its line is now due.
        temps(12.37);
        Assert.Contains("</label>: 12.3", play.Markup);
        Assert.Single(play.FindAll(".masque svg svg rect"));
    }

    [Fact]
    public void une_couleur_choisie_recolore_le_masque()
    {
        masques(0, 5);
        clic("nouvelle");
        // With the fourth radio set, "fond" asks inputcolorinit for the background color.
        play.FindAll("input[type=radio]")[3].Change("1");
        clic("fond");
        Assert.Equal(Ligne.colored.fond, JSInterop.VerifyInvoke("inputcolorinit").Arguments[0]);

        // The color input's answer for fond then fills the line's rect.
        play.InvokeAsync(() => PlayPage.inputcolorchanged("#00ff00", Ligne.colored.fond));
        Assert.Contains("fill:#00ff00", play.Find(".masque svg svg rect").GetAttribute("style"));
    }

    [Fact]
    public void le_coin_haut_gauche_bascule_edition_et_visualisation()
    {
        videochargee();
        // Without the panel the video has the whole window, 1000 x 600.
        JSInterop.Setup<int>("getoffsetheight", "tablecreation").SetResult(0);
        // The first rect of the overlay is the top-left corner. Clicking it hides the
        // #tablecreation panel and sizes the video to the full 1000 width, and a second click
        // brings the panel back.
        play.FindAll(".masque rect")[0].Click();
        play.WaitForAssertion(() => Assert.Empty(play.FindAll("#tablecreation")));
        play.WaitForAssertion(() => Assert.Equal(1000, JSInterop.Invocations["setwidth"].Last().Arguments[1]));

        play.FindAll(".masque rect")[0].Click();
        play.WaitForAssertion(() => Assert.NotEmpty(play.FindAll("#tablecreation")));
    }

    [Fact]
    public void la_video_suit_la_fenetre()
    {
        JSInterop.Setup<int>("getinnerWidth").SetResult(700);
        play.InvokeAsync(() => PlayPage.resizevideo());
        // 16/9 is wider than 700 / 500: the window's width is taken.
        Assert.Equal(700, JSInterop.VerifyInvoke("setwidth").Arguments[1]);
    }

    [Fact]
    public void les_appels_du_lecteur_arrivent_au_lecteur()
    {
        // VideoPlayer's static members reach JavaScript functions named play and pause, and
        // setting currenttime calls playersetcurrenttime with the value.
        VideoPlayer.play();
        VideoPlayer.pause();
        VideoPlayer.currenttime = 4.5;
        JSInterop.VerifyInvoke("play");
        JSInterop.VerifyInvoke("pause");
        Assert.Equal(4.5, JSInterop.VerifyInvoke("playersetcurrenttime").Arguments[0]);
    }

    [Fact]
    public void sauvegarder_telecharge_le_jwk()
    {
        // The video name is set first because the download is named after it.
        play.InvokeAsync(() => PlayPage.inputvideochanged("blob:video", "clip.final.mp4"));
        masques(0, 2.5);
        clic("sauvegarder");

        var appel = JSInterop.VerifyInvoke("downloadFileFromStream");
        // clip.final.mp4 gives clip.jwk, so everything from the first dot onward is replaced.
        Assert.Equal("clip.jwk", appel.Arguments[0]);
        var json = Encoding.UTF8.GetString(((MemoryStream)((DotNetStreamReference)appel.Arguments[1]!).Stream).ToArray());
        // The JSON is written with a space after each colon and carries the mask times, the font
        // size and the colors.
        Assert.Contains("\"attime\": 2.5", json);
        Assert.Contains("\"fontsizepc\": 9", json);
        Assert.Contains("\"#B6B6B6\"", json);
    }
}
