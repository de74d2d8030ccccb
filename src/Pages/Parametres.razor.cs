/*
 * Settings page at /parametres that reads and writes values held in static state on Infomasque and
 * Ligne rather than in the component. The number input edits the default anticipation directly, so
 * a change applies at once and not only on save. Saving copies the current anticipation and colors
 * into a Parametres object and downloads it. Loading parses a chosen JSON file and, only if
 * parsing succeeds, pushes its values back into that static state.
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using zenlanix.modeles;
using zenlanix.composantsrazor;
using fileio=zenlanix.Utils.fileio;
using zenlanix.helpers;
namespace zenlanix.Pages;
[Route("/parametres")]
public class Parametres : ComponentBase
{
    /// <summary>
    /// EditForm requires a Model, so this empty class supplies one with nothing to validate.
    /// </summary>
    class Formmodel
    {
    }
    Formmodel formmodel=new Formmodel();
    [Inject] private IJSRuntime js { get; set; }
    /// <summary>
    /// Set by the reference capture during rendering; ouvrir depends on it, so it is usable only
    /// after the first render.
    /// </summary>
    InputFile inputsettings;
    zenlanix.modeles.Parametres settings = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Paramètres</h3>\r\n\r\n");
        builder.OpenComponent<EditForm>(1);
        builder.AddAttribute(2, "Model", formmodel);
        builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => content =>
        {
            content.OpenElement(4, "Button");
            content.AddAttribute(5, "class", "btn btn-primary");
            // The InputFile below is hidden, so this button opens the file picker through
            // JavaScript instead.
            content.AddAttribute(6, "onclick", new Action(ouvrir));
            content.AddMarkupContent(7, " Ouvrir un fichier de paramètres");
            content.CloseElement();
            content.AddMarkupContent(8, "\r\n    <br>\r\n\r\n<br>\r\n\r\n");
            content.OpenComponent<InputFile>(9);
            content.AddAttribute(10, "hidden", true);
            content.AddAttribute(11, "class", "bg-black");
            content.AddAttribute(12, "id", "settingsio");
            content.AddAttribute(13, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, new Action<InputFileChangeEventArgs>(loadfile)));
            content.AddAttribute(14, "style", "display:none");
            content.AddComponentReferenceCapture(15, value => inputsettings = (InputFile)value);
            content.CloseComponent();
            content.AddMarkupContent(16, "\r\n");
            content.OpenElement(17, "label");
            content.AddMarkupContent(18, "Anticipation par défaut\r\n");
            content.OpenComponent<InputNumber<double>>(19);
            content.AddAttribute(20, "style", "width:5em");
            content.AddAttribute(21, "step", "0.05");
            // Value, ValueChanged and ValueExpression together act as a two-way binding through
            // bindavancepardefaut.
            content.AddAttribute(22, "Value", bindavancepardefaut);
            content.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<double>(this, new Action<double>(value => bindavancepardefaut = value)));
            content.AddAttribute(24, "ValueExpression", (Expression<Func<double>>)(() => bindavancepardefaut));
            content.CloseComponent();
            content.CloseElement();
            content.AddMarkupContent(25, "\r\n<br>\r\n\r\n");
            content.OpenElement(26, "button");
            content.AddAttribute(27, "class", "btn btn-primary");
            content.AddAttribute(28, "onclick", new Action(enregistrer));
            content.AddMarkupContent(29, " Enregistrer dans un fichier de paramètres");
            content.CloseElement();
            content.AddMarkupContent(30, "\r\n\r\n\r\n");
            content.AddMarkupContent(31, "<p>\r\n    les paramètres sont:\r\n    l'anticipation et les couleurs actuellement choisies.\r\n</p>");
        }));
        builder.CloseComponent();
    }

    async void enregistrer()
    {
        // Snapshots the current static values at click time, overwriting whatever a previous load
        // put in settings.
        settings.anticipationpardefaut = Infomasque.avancepardefaut;
        settings.couleurs = Ligne.dedicatedcolors;
        await fileio.downloadObject(js, settings, " zenlanix.txt");
    }
    async void loadfile(InputFileChangeEventArgs e)
    {
        using MemoryStream ms = new MemoryStream();
        try
        {
            // OpenReadStream throws if the chosen file is larger than 512000 bytes, so bigger
            // settings files are rejected here and change nothing.
            await using var fichier = e.File.OpenReadStream(512000);
            await fichier.CopyToAsync(ms);
        }
        catch (IOException)
        {
            // Only IOException is handled here, and it returns before StateHasChanged.
            return;
        }
        bool succeeded = true;
        try
        {
            // CopyToAsync leaves the position at the end, and the parser would see no data without
            // this rewind.
            ms.Position = 0;
            settings =Json.createfromjsonstream<zenlanix.modeles.Parametres>(ms);
        }
        catch (Exception)
        {
            // A parse failure leaves every static value as it was.
            succeeded = false;
        }
        if (succeeded) 
        { 
            Infomasque.avancepardefaut = settings.anticipationpardefaut;
            // The loaded color list goes both to defaultcolors and through setcolorlist.
            Ligne.defaultcolors = settings.couleurs;
            Ligne.setcolorlist(settings.couleurs);
        }
        // Runs after success or parse failure, so the number input re-reads the anticipation.
        StateHasChanged();
    }
    /// <summary>
    /// Fire-and-forget call to a page-level "triggerClick" function with the hidden input's
    /// element.
    /// </summary>
    void ouvrir() => js.InvokeVoidAsync("triggerClick", inputsettings.Element);
    /// <summary>
    /// Bridges the number input to Infomasque.avancepardefaut, so reads and writes bypass settings.
    /// </summary>
    double bindavancepardefaut
    {
        get => Infomasque.avancepardefaut;
            set => Infomasque.avancepardefaut=value;
        
    }

}
