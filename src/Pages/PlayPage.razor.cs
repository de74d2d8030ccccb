/*
 * Lets a user load a local video, lay a series of timed masks made of text lines over it, edit
 * those masks and lines, and save or reload them as a JSON file. Rendering builds an edit form
 * that holds a creation toolbar, shown only while Ligne.modecreation is set, followed by the video
 * element and the Masque overlay, which are always built. Browser script calls the static
 * JS-invokable methods, and these reach the live page through the static pageinstance, which is
 * set after the first render. Playback time arrives through statictimechanged and decides which
 * mask the overlay shows. Much of the state lives in static members of Ligne and VideoPlayer, so
 * the bound properties read and write those rather than fields of the page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using zenlanix.composantsrazor;
using zenlanix.helpers;
using zenlanix.modeles;
using zenlanix.Services;
using zenlanix.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using static zenlanix.composantsrazor.Ligne;

namespace zenlanix.Pages
{
    [Route("/play")]
    public class PlayPage : ComponentBase
    {
        private int currentCount;
        /// <summary>
        /// The static JS entry points reach the page only through this field. OnAfterRenderAsync
        /// assigns it on the first render, and a later page instance replaces it.
        /// </summary>
        private static PlayPage pageinstance;
        private int _hauteurligne;
        /// <summary>
        /// Captured on each render of the toolbar. inputmasqueclick hands its underlying Element to
        /// the script, which opens the mask file picker.
        /// </summary>
        private InputFile inputmasque;
        /// <summary>
        /// Reference to the plain hidden file input with id "inputfile". Only the reference is kept
        /// here, because the chosen video is reported back through inputvideochanged.
        /// </summary>
        ElementReference inputfileref;
        /// <summary>
        /// The video element. resizing passes it to the script function "setwidth" to size the
        /// player.
        /// </summary>
        ElementReference htmlvideoref;
        /// <summary>
        /// Time display in the toolbar. timechanged writes the current playback time into it, and
        /// newmasque reads it to time a new mask.
        /// </summary>
        private Videotime timervideo;
        /// <summary>
        /// Assigned only through au, and written by ontimer.
        /// </summary>
        private Videotime timervideo2;


        /// <summary>
        /// Overlay component, captured when the page renders and null until then. Almost every
        /// handler checks it before use, because the overlay's current mask (infomasque) is the
        /// mask being edited.
        /// </summary>
        private Masque videomasque;

        /// <summary>
        /// Set from the player's client size by dimvideomasque. resizing declares locals with the
        /// same names, so it does not touch these fields.
        /// </summary>
        private int videowidth;
        private int videoheight;
        /// <summary>
        /// Backing index into karadata.masquelist for the Instant selector. Because the list is
        /// kept sorted by time, this index changes whenever masks are re-sorted.
        /// </summary>
        private int _combomasqueselected;
        private double _masqueattime;
        /// <summary>
        /// The last time that ontimer read from VideoPlayer.currenttime. It is compared with each
        /// new reading to detect a change.
        /// </summary>
        private double videoattime;

        [Inject] Commun com { get; set; }
        [Inject] IJSRuntime js { get; set; }
        /// <summary>
        /// EditForm needs a model object. The inputs bind to this page's properties instead, so the
        /// model has no members.
        /// </summary>
        Formmodel formmodel = new Formmodel();
        /// <summary>
        /// The edited document: the list of masks plus font size, colour-set choice and dedicated
        /// colours. loadjwk replaces it, videodataloaded empties its list, and savejwk downloads
        /// it.
        /// </summary>
        Karadata karadata = new Karadata();
        /// <summary>
        /// The file name that the script reports for the chosen video. savejwk uses it to name the
        /// saved file.
        /// </summary>
        private string videofilename = "";
        /// <summary>
        /// Static, like pageinstance, because the static entry point inputvideochanged sets it. The
        /// source element reads it on every render.
        /// </summary>
        private static string videourl = "";
        bool isOpened = false;

        /// <summary>
        /// The numeric first arguments are sequence numbers that Blazor's diffing uses to match
        /// frames between renders, so each one is fixed to its position in the code. Every Open
        /// call must be paired with a Close in the same branch. The creation table has a video cell
        /// and a mask cell. The line, font and colour cells are added only when a mask other than
        /// the first is selected, and the player with its overlay follows in every mode.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Web.PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.AddContent(2, "Play");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n\r\n");
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.EditForm>(4);
            __builder.AddAttribute(5, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(formmodel));
            __builder.AddAttribute(6, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder2) => {
                // Creation mode is flipped by onselectcmd, which the overlay raises. Outside
                // creation mode the toolbar is absent, so the video can use the whole window
                // height.
                if(Ligne.modecreation) {
                __builder2.OpenElement(7, "table");
                // resizing reads this table's offset height by this id to learn how much window
                // height is left for the video.
                __builder2.AddAttribute(8, "id", "tablecreation");
                __builder2.AddAttribute(9, "b-mdd9oraces");
                __builder2.OpenElement(10, "tr");
                __builder2.AddAttribute(11, "b-mdd9oraces");
                __builder2.OpenElement(12, "td");
                __builder2.AddAttribute(13, "style", "vertical-align:top");
                __builder2.AddAttribute(14, "class", "border-3 border-dark");
                __builder2.AddAttribute(15, "b-mdd9oraces");
                __builder2.OpenElement(16, "table");
                __builder2.AddAttribute(17, "b-mdd9oraces");
                __builder2.OpenElement(18, "tr");
                __builder2.AddAttribute(19, "b-mdd9oraces");
                __builder2.OpenElement(20, "td");
                __builder2.AddAttribute(21, "b-mdd9oraces");
                __builder2.OpenElement(22, "div");
                __builder2.AddAttribute(23, "class", "dropdown ");
                __builder2.AddAttribute(24, "b-mdd9oraces");
                __builder2.AddMarkupContent(25, "<button type=\"button\" class=\"btn btn-dark dropdown-toggle d-block\" data-bs-toggle=\"dropdown\" b-mdd9oraces>Vidéo </button>\r\n                                            ");
                __builder2.OpenElement(26, "div");
                __builder2.AddAttribute(27, "class", "dropdown-menu ");
                __builder2.AddAttribute(28, "b-mdd9oraces");
                __builder2.OpenElement(29, "button");
                __builder2.AddAttribute(30, "class", "dropdown-item");
                // Asks the script to click the hidden video input. The chosen file comes back
                // through inputvideochanged, not through this handler.
                __builder2.AddAttribute(31, "onclick", (System.Action)(() => inputvideoclick()));
                __builder2.AddAttribute(32, "b-mdd9oraces");
                __builder2.AddContent(33, " charger");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(34, "\r\n                               \r\n\r\n                                ");
                __builder2.OpenElement(35, "tr");
                __builder2.AddAttribute(36, "b-mdd9oraces");
                __builder2.OpenElement(37, "td");
                __builder2.AddAttribute(38, "b-mdd9oraces");
                __builder2.OpenComponent<global::zenlanix.composantsrazor.Videotime>(39);
                __builder2.AddAttribute(40, "time", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(0));
                // The captured instance becomes timervideo, and timechanged keeps its time current
                // after that.
                __builder2.AddComponentReferenceCapture(41, (__value) => {
timervideo = (global::zenlanix.composantsrazor.Videotime)__value; } 
);
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(49, "<tr b-mdd9oraces><td b-mdd9oraces><div hidden b-mdd9oraces><label for=\"videochoice\" class=\"btn btn-primary\" b-mdd9oraces>Choisir le masque</label></div></td></tr>\r\n                            ");
                __builder2.OpenElement(50, "tr");
                __builder2.AddAttribute(51, "b-mdd9oraces");
                __builder2.OpenElement(52, "td");
                __builder2.AddAttribute(53, "b-mdd9oraces");
                __builder2.OpenElement(54, "div");
                __builder2.AddAttribute(55, "hidden");
                __builder2.AddAttribute(56, "b-mdd9oraces");
                // Hidden mask file input. Choosing a file runs loadjwk, and the instance is
                // captured so that the "charger" entry in the mask menu can open it through the
                // script.
                __builder2.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.InputFile>(57);
                __builder2.AddAttribute(58, "class", "bg-black");
                __builder2.AddAttribute(59, "id", "masquechoice");
                __builder2.AddAttribute(60, "OnChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(loadjwk))));
                __builder2.AddAttribute(61, "style", "display:none");
                __builder2.AddComponentReferenceCapture(62, (__value) => {
inputmasque = (global::Microsoft.AspNetCore.Components.Forms.InputFile)__value; } 
);
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(63, "\r\n                            ");
                __builder2.AddMarkupContent(64, "<tr b-mdd9oraces><td b-mdd9oraces><div hidden b-mdd9oraces><label for=\"inputfile\" class=\"btn btn-primary\" b-mdd9oraces>Choisir la vidéo</label></div></td></tr>\r\n                            ");
                __builder2.OpenElement(65, "tr");
                __builder2.AddAttribute(66, "b-mdd9oraces");
                __builder2.OpenElement(67, "td");
                __builder2.AddAttribute(68, "b-mdd9oraces");
                __builder2.OpenElement(69, "div");
                __builder2.AddAttribute(70, "hidden");
                __builder2.AddAttribute(71, "b-mdd9oraces");
                __builder2.OpenElement(72, "input");
                __builder2.AddAttribute(73, "class", "bg-black");
                __builder2.AddAttribute(74, "type", "file");
                __builder2.AddAttribute(75, "id", "inputfile");
                __builder2.AddAttribute(76, "style", "display:none");
                __builder2.AddAttribute(77, "b-mdd9oraces");
                // Only the element reference is kept for the video input. It has no Blazor event
                // handler here.
                __builder2.AddElementReferenceCapture(78, (__value) => {
                    inputfileref = __value;
                } 
);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(79, " \r\n                        ");
                __builder2.OpenElement(80, "td");
                __builder2.AddAttribute(81, "style", "vertical-align:top");
                __builder2.AddAttribute(82, "align", "center");
                __builder2.AddAttribute(83, "class", "border-3 border-dark");
                __builder2.AddAttribute(84, "b-mdd9oraces");
                __builder2.OpenElement(85, "table");
                __builder2.AddAttribute(86, "b-mdd9oraces");
                __builder2.OpenElement(87, "tr");
                __builder2.AddAttribute(88, "b-mdd9oraces");
                __builder2.OpenElement(89, "td");
                __builder2.AddAttribute(90, "colspan", "4");
                __builder2.AddAttribute(91, "align", "center");
                __builder2.AddAttribute(92, "b-mdd9oraces");
                __builder2.OpenElement(93, "div");
                __builder2.AddAttribute(94, "class", "dropdown d-block");
                __builder2.AddAttribute(95, "b-mdd9oraces");
                __builder2.AddMarkupContent(96, "<button type=\"button\" class=\" btn btn-dark  dropdown-toggle d-block\" data-bs-toggle=\"dropdown\" b-mdd9oraces>Masque </button>\r\n\r\n                                            ");
                __builder2.OpenElement(97, "div");
                __builder2.AddAttribute(98, "class", "dropdown-menu  ");
                __builder2.AddAttribute(99, "b-mdd9oraces");
                __builder2.OpenElement(100, "button");
                __builder2.AddAttribute(101, "class", "dropdown-item");
                // Opens the mask file picker through inputmasqueclick. The file is read by
                // loadjwk.
                __builder2.AddAttribute(102, "onclick", (System.Action)(() => inputmasqueclick()));
                __builder2.AddAttribute(103, "b-mdd9oraces");
                __builder2.AddContent(104, "  charger");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(105, "\r\n                                                ");
                __builder2.OpenElement(106, "button");
                __builder2.AddAttribute(107, "class", "dropdown-item");
                // Downloads karadata as a .jwk file named after the video.
                __builder2.AddAttribute(108, "onclick", (System.Action)(() => savejwk()));
                __builder2.AddAttribute(109, "b-mdd9oraces");
                __builder2.AddContent(110, "sauvegarder ");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(111, "\r\n                                                <hr b-mdd9oraces>\r\n                                                ");
                __builder2.OpenElement(112, "button");
                __builder2.AddAttribute(113, "class", "dropdown-item");
                // Adds a mask at the current playback time and selects it.
                __builder2.AddAttribute(114, "onclick", (System.Action)(() => newmasque()));
                __builder2.AddAttribute(115, "b-mdd9oraces");
                __builder2.AddContent(116, " nouveau ");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(117, "\r\n                                                ");
                __builder2.OpenElement(118, "button");
                __builder2.AddAttribute(119, "class", "dropdown-item");
                // Removes the selected mask and selects the previous one. The first mask is never
                // removed.
                __builder2.AddAttribute(120, "onclick", (System.Action)(() => removemasque()));
                __builder2.AddAttribute(121, "b-mdd9oraces");
                __builder2.AddContent(122, " supprimer ");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(123, "\r\n\r\n                                                <hr b-mdd9oraces>\r\n                                                ");
                // Chooses between opaque (0) and transparent (1) masks through bindmodevisu.
                // Setting it re-renders the overlay.
                __builder2.OpenComponent<InputRadioGroup<int>>(124);
                __builder2.AddAttribute(125, "Value", RuntimeHelpers.TypeCheck<int>(bindmodevisu));
                __builder2.AddAttribute(126, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => bindmodevisu = __value, bindmodevisu))));
                __builder2.AddAttribute(127, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => bindmodevisu));
                __builder2.AddAttribute(128, "ChildContent", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<InputRadio<int>>(129);
                    __builder3.AddAttribute(130, "Value", RuntimeHelpers.TypeCheck<int>(0));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(131, "masques opaques<br b-mdd9oraces>\r\n                                                    ");
                    __builder3.OpenComponent<InputRadio<int>>(132);
                    __builder3.AddAttribute(133, "Value", RuntimeHelpers.TypeCheck<int>(1));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(134, "masques transparents\r\n                                                ");
                }
                ));
                __builder2.CloseComponent();
                // The anticipation value and its "default" checkbox both read
                // videomasque.infomasque, so they are built only once the overlay holds a mask.
                if (videomasque != null && videomasque.infomasque != null)
                {
                    __builder2.AddMarkupContent(135, "<hr b-mdd9oraces>\r\n                                                        ");
                    __builder2.OpenElement(136, "label");
                    __builder2.AddAttribute(137, "b-mdd9oraces");
                    __builder2.AddContent(138, "Anticipation : ");
                    // Two decimals are shown, so an anticipation of 1.5 reads "1.50". The decimal
                    // separator follows the current culture.
                    __builder2.AddContent(139, string.Format("{0:0.00}", videomasque.infomasque.avance));
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(140, "\r\n                                                        <br b-mdd9oraces>\r\n                                                    ");
                    __builder2.OpenElement(141, "label");
                    __builder2.AddAttribute(142, "b-mdd9oraces");
                    __builder2.OpenComponent<InputCheckbox>(143);
                    __builder2.AddAttribute(144, "Value", RuntimeHelpers.TypeCheck<bool>(bindavancepardefaut));
                    __builder2.AddAttribute(145, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<bool>>(EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => bindavancepardefaut = __value, bindavancepardefaut))));
                    __builder2.AddAttribute(146, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<bool>>>(() => bindavancepardefaut));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(147, " par defaut\r\n                                                            \r\n                                                     ");
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                // The Instant row needs the overlay and at least one mask. Each option shows
                // "index -> time", and choosing one sets comboselectmasque, which also seeks the
                // player.
                if (videomasque != null && karadata.masquelist != null && karadata.masquelist.Count> 0) 
                {
                    __builder2.OpenElement(164, "tr");
                    __builder2.AddAttribute(165, "b-mdd9oraces");
                    __builder2.AddMarkupContent(166, "<td b-mdd9oraces><label for=\"idcombomasque\" b-mdd9oraces>Instant</label></td>\r\n\r\n                                                ");
                    __builder2.OpenElement(167, "td");
                    __builder2.AddAttribute(168, "b-mdd9oraces");
                    __builder2.OpenComponent<InputSelect<int>>(169);
                    __builder2.AddAttribute(170, "id", "idcombomasque");
                    __builder2.AddAttribute(171, "Value", RuntimeHelpers.TypeCheck<int>(comboselectmasque));
                    __builder2.AddAttribute(172, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => comboselectmasque = __value, comboselectmasque))));
                    __builder2.AddAttribute(173, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => comboselectmasque));
                    __builder2.AddAttribute(174, "ChildContent", (RenderFragment)((__builder3) => {
                        for (int i = 0; i < karadata.masquelist.Count; i++)
                        {
                            Infomasque e = karadata.masquelist[i];
                            __builder3.OpenElement(175, "option");
                            // The option value is the list index, not the time. For that reason
                            // masqueattime and newmasque recompute the selected index after
                            // re-sorting.
                            __builder3.AddAttribute(176, "value", i);
                            __builder3.AddAttribute(177, "b-mdd9oraces");
                            __builder3.AddContent(178, i);
                            __builder3.AddMarkupContent(179, " -> ");
                            __builder3.AddContent(180, e.attime);
                            __builder3.CloseElement();
                        }
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(181, "\r\n                                                ");
                    __builder2.OpenElement(182, "td");
                    __builder2.AddAttribute(183, "b-mdd9oraces");
                    // Index 0 is the earliest mask in the sorted list, and its time is not
                    // editable here. Other masks get a 0.1 step time field bound to masqueattime.
                    if (comboselectmasque != 0)
                    {
                        __builder2.OpenComponent<InputNumber<double>>(184);
                        __builder2.AddAttribute(185, "style", "width:5em");
                        __builder2.AddAttribute(186, "step", "0.1");
                        __builder2.AddAttribute(187, "Value", RuntimeHelpers.TypeCheck<double>(masqueattime));
                        __builder2.AddAttribute(188, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<double>>(EventCallback.Factory.Create<double>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => masqueattime = __value, masqueattime))));
                        __builder2.AddAttribute(189, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<double>>>(() => masqueattime));
                        __builder2.CloseComponent();
                    }
                    else
                    {
                        __builder2.AddMarkupContent(190, "<label b-mdd9oraces> non modifiable</label>");
                    }
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(191, "\r\n                                                ");
                    __builder2.OpenElement(192, "td");
                    __builder2.AddAttribute(193, "b-mdd9oraces");
                    // The per-mask anticipation field appears only when the mask does not use the
                    // default. It writes straight into infomasque.avancedediee in steps of 0.05.
                    if (!videomasque.infomasque.utiliseavancepardefaut)
                    {
                        __builder2.OpenElement(198, "label");
                        __builder2.AddAttribute(199, "b-mdd9oraces");
                        __builder2.AddMarkupContent(200, "\r\n                                                    Anticipation :\r\n                                                    ");
                        __builder2.OpenComponent<InputNumber<double>>(201);
                        __builder2.AddAttribute(202, "style", "width:5em");
                        __builder2.AddAttribute(203, "step", "0.05");
                        __builder2.AddAttribute(204, "Value", RuntimeHelpers.TypeCheck<double>(videomasque.infomasque.avancedediee));
                        __builder2.AddAttribute(205, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<double>>(EventCallback.Factory.Create<double>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => videomasque.infomasque.avancedediee = __value, videomasque.infomasque.avancedediee))));
                        __builder2.AddAttribute(206, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<double>>>(() => videomasque.infomasque.avancedediee));
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                // The line, font and colour cells are built only when a mask other than the first
                // is selected in the Instant selector.
                if( comboselectmasque != 0)
                { 
                __builder2.OpenElement(207, "td");
                __builder2.AddAttribute(208, "style", "vertical-align:top");
                __builder2.AddAttribute(209, "class", "border-3 border-dark");
                __builder2.AddAttribute(210, "align", "center");
                __builder2.AddAttribute(211, "b-mdd9oraces");
                __builder2.OpenElement(212, "table");
                __builder2.AddAttribute(213, "b-mdd9oraces");
                __builder2.OpenElement(214, "tr");
                __builder2.AddAttribute(215, "b-mdd9oraces");
                __builder2.OpenElement(216, "td");
                __builder2.AddAttribute(217, "colspan", "6");
                __builder2.AddAttribute(218, "align", "center");
                __builder2.AddAttribute(219, "b-mdd9oraces");
                __builder2.OpenElement(220, "div");
                __builder2.AddAttribute(221, "class", "dropdown");
                __builder2.AddAttribute(222, "b-mdd9oraces");
                __builder2.AddMarkupContent(223, "<button type=\"button\" class=\"btn btn-dark dropdown-toggle\" data-bs-toggle=\"dropdown\" b-mdd9oraces>Ligne </button>\r\n\r\n                                                ");
                __builder2.OpenElement(224, "div");
                __builder2.AddAttribute(225, "class", "dropdown-menu");
                __builder2.AddAttribute(226, "b-mdd9oraces");
                __builder2.OpenElement(227, "button");
                __builder2.AddAttribute(228, "class", "dropdown-item");
                // Adds an empty line to the current mask through newligne.
                __builder2.AddAttribute(229, "onclick", (System.Action)(() => newligne()));
                __builder2.AddAttribute(230, "b-mdd9oraces");
                __builder2.AddContent(231, " nouvelle ");
                __builder2.CloseElement();
                // Removing a line needs a selected line, because removeligne reads
                // Ligne.selectedLigne.infoligne.
                if (Ligne.selectedLigne != null)
                {
                __builder2.OpenElement(232, "button");
                __builder2.AddAttribute(233, "class", "dropdown-item");
                __builder2.AddAttribute(234, "onclick", (System.Action)(() => removeligne()));
                __builder2.AddAttribute(235, "b-mdd9oraces");
                __builder2.AddContent(236, " supprimer ");
                __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                // The line editor requires a selected line. Its position, height and content
                // fields bind to properties that write into Ligne.selectedLigne.infoligne and
                // re-render only that line.
                if (videomasque != null && videomasque.infomasque!= null && Ligne.selectedLigne != null )
                {
                __builder2.OpenElement(237, "tr");
                __builder2.AddAttribute(238, "b-mdd9oraces");
                __builder2.OpenElement(239, "td");
                __builder2.AddAttribute(240, "b-mdd9oraces");
                __builder2.OpenElement(241, "table");
                __builder2.AddAttribute(242, "b-mdd9oraces");
                __builder2.OpenElement(243, "tr");
                __builder2.AddAttribute(244, "b-mdd9oraces");
                __builder2.AddMarkupContent(245, "<td b-mdd9oraces><label for=\"idbindtopligne\" b-mdd9oraces> position</label></td>\r\n                                                                ");
                __builder2.OpenElement(246, "td");
                __builder2.AddAttribute(247, "b-mdd9oraces");
                __builder2.OpenComponent<InputNumber<int>>(248);
                __builder2.AddAttribute(249, "id", "idbindtopligne");
                __builder2.AddAttribute(250, "style", "width:3em");
                __builder2.AddAttribute(251, "Value", RuntimeHelpers.TypeCheck<int>(bindtopligne));
                __builder2.AddAttribute(252, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => bindtopligne = __value, bindtopligne))));
                __builder2.AddAttribute(253, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => bindtopligne));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(254, "\r\n                                                                ");
                __builder2.AddMarkupContent(255, "<td b-mdd9oraces><label for=\"idbindhauteurligne\" b-mdd9oraces> hauteur</label></td>\r\n                                                                ");
                __builder2.OpenElement(256, "td");
                __builder2.AddAttribute(257, "b-mdd9oraces");
                __builder2.OpenComponent<InputNumber<int>>(258);
                __builder2.AddAttribute(259, "id", "idbindhauteurligne");
                __builder2.AddAttribute(260, "style", "width:3em");
                __builder2.AddAttribute(261, "Value", RuntimeHelpers.TypeCheck<int>(bindhauteurligne));
                __builder2.AddAttribute(262, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => bindhauteurligne = __value, bindhauteurligne))));
                __builder2.AddAttribute(263, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => bindhauteurligne));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(264, "\r\n                                                                ");
                __builder2.AddMarkupContent(265, "<td b-mdd9oraces><label for=\"idbindcontenuligne\" b-mdd9oraces>contenu  </label></td>\r\n                                                                ");
                __builder2.OpenElement(266, "td");
                __builder2.AddAttribute(267, "b-mdd9oraces");
                __builder2.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.InputText>(268);
                __builder2.AddAttribute(269, "id", "idbindcontenuligne");
                __builder2.AddAttribute(270, "Value", RuntimeHelpers.TypeCheck<string>(bindcontenuligne));
                __builder2.AddAttribute(271, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<string>>(EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => bindcontenuligne = __value, bindcontenuligne))));
                __builder2.AddAttribute(272, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<string>>>(() => bindcontenuligne));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.OpenElement(273, "td");
                __builder2.AddAttribute(274, "style", "vertical-align:top");
                __builder2.AddAttribute(275, "class", "border-3 border-dark");
                __builder2.AddAttribute(276, "b-mdd9oraces");
                __builder2.OpenElement(277, "table");
                __builder2.AddAttribute(278, "b-mdd9oraces");
                __builder2.AddMarkupContent(279, "<tr b-mdd9oraces><td colspan=\"2\" align=\"center\" b-mdd9oraces><div class=\"dropdown\" b-mdd9oraces><button type=\"button\" class=\" btn btn-dark  dropdown-toggle\" data-bs-toggle=\"dropdown\" b-mdd9oraces>Police </button>\r\n\r\n                                                <div class=\"dropdown-menu\" b-mdd9oraces></div></div></td></tr>\r\n                                    ");
                __builder2.OpenElement(280, "tr");
                __builder2.AddAttribute(281, "b-mdd9oraces");
                __builder2.AddMarkupContent(282, "<td style=\"vertical-align:top\" b-mdd9oraces><label for=\"idfontsizepc\" b-mdd9oraces> taille</label></td>\r\n                                        ");
                __builder2.OpenElement(283, "td");
                __builder2.AddAttribute(284, "b-mdd9oraces");
                __builder2.OpenComponent<InputNumber<int>>(285);
                __builder2.AddAttribute(286, "id", "idfontsizepc");
                __builder2.AddAttribute(287, "style", "width:3em");
                // Binds to fontsizepc, which stores the size in Ligne.fontsizepc and re-renders
                // the overlay only when the value changes.
                __builder2.AddAttribute(288, "Value", RuntimeHelpers.TypeCheck<int>(fontsizepc));
                __builder2.AddAttribute(289, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => fontsizepc = __value, fontsizepc))));
                __builder2.AddAttribute(290, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => fontsizepc));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(291, "\r\n                            ");
                __builder2.OpenElement(292, "td");
                __builder2.AddAttribute(293, "style", "vertical-align:top");
                __builder2.AddAttribute(294, "class", "border-3 border-dark");
                __builder2.AddAttribute(295, "b-mdd9oraces");
                __builder2.OpenElement(296, "table");
                __builder2.AddAttribute(297, "b-mdd9oraces");
                __builder2.OpenElement(298, "tr");
                __builder2.AddAttribute(299, "b-mdd9oraces");
                __builder2.AddMarkupContent(300, "<td b-mdd9oraces><input hidden type=\"color\" id=\"colorpicker\" b-mdd9oraces></td>\r\n                                        ");
                __builder2.OpenElement(301, "td");
                __builder2.AddAttribute(302, "colspan", "1");
                __builder2.AddAttribute(303, "align", "center");
                __builder2.AddAttribute(304, "b-mdd9oraces");
                __builder2.OpenElement(305, "div");
                __builder2.AddAttribute(306, "class", "dropdown");
                __builder2.AddAttribute(307, "b-mdd9oraces");
                __builder2.AddMarkupContent(308, "<button style=\"display:block\" type=\"button\" class=\" btn btn-dark  dropdown-toggle\" data-bs-toggle=\"dropdown\" b-mdd9oraces>Couleurs </button>\r\n\r\n\r\n                                                ");
                __builder2.OpenElement(309, "div");
                __builder2.AddAttribute(310, "class", "dropdown-menu");
                __builder2.AddAttribute(311, "b-mdd9oraces");
                __builder2.OpenComponent<InputRadioGroup<int>>(312);
                // The colour-set choice is kept in Ligne.jeudecouleurs: 0 is the default set and 1
                // the dedicated set.
                __builder2.AddAttribute(313, "Value", RuntimeHelpers.TypeCheck<int>(bindjeudecouleurs));
                __builder2.AddAttribute(314, "ValueChanged", RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, RuntimeHelpers.CreateInferredEventCallback(this, __value => bindjeudecouleurs = __value, bindjeudecouleurs))));
                __builder2.AddAttribute(315, "ValueExpression", RuntimeHelpers.TypeCheck<Expression<Func<int>>>(() => bindjeudecouleurs));
                __builder2.AddAttribute(316, "ChildContent", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<InputRadio<int>>(317);
                    __builder3.AddAttribute(318, "Value", RuntimeHelpers.TypeCheck<int>(0));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(319, " par défaut<br b-mdd9oraces>\r\n                                                    ");
                    __builder3.OpenComponent<InputRadio<int>>(320);
                    __builder3.AddAttribute(321, "Value", RuntimeHelpers.TypeCheck<int>(1));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(322, " dédié<br b-mdd9oraces>");
                }
                ));
                __builder2.CloseComponent();
                // Per-colour buttons appear only for the dedicated set. One button is built for
                // each value of the colored enum, in the enum's declared order.
                if (bindjeudecouleurs == 1)
                {
                __builder2.AddMarkupContent(323, "<hr b-mdd9oraces>");
                    // Each lambda captures the loop variable c. A foreach variable is fresh on
                    // each pass, so every button passes its own colour to couleurselection.
                    foreach (colored c in Enum.GetValues(typeof(colored)))
                    {
                __builder2.OpenElement(324, "button");
                __builder2.AddAttribute(325, "class", "dropdown-item");
                __builder2.AddAttribute(326, "onclick", (System.Action)(() => couleurselection(c)));
                __builder2.AddAttribute(327, "b-mdd9oraces");
                __builder2.AddContent(328, c.ToString());
                __builder2.CloseElement();
                    }
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                }
                // The player and overlay are built whether or not creation mode is on. They share
                // the "parent" container so the overlay can sit over the video.
                __builder2.OpenElement(329, "div");
                __builder2.AddAttribute(330, "class", "parent");
                __builder2.AddAttribute(331, "b-mdd9oraces");
                __builder2.OpenElement(332, "div");
                __builder2.AddAttribute(333, "class", "video");
                __builder2.AddAttribute(334, "b-mdd9oraces");
                __builder2.OpenElement(335, "video");
                __builder2.AddAttribute(336, "controls");
                __builder2.AddAttribute(337, "id", "videoplayer");
                // Runs once the browser has loaded the video's data. videodataloaded then sizes
                // the player and overlay and empties the mask list.
                __builder2.AddAttribute(338, "onloadeddata", (System.Action)(() => videodataloaded()));
                __builder2.AddAttribute(339, "b-mdd9oraces");
                __builder2.AddElementReferenceCapture(340, (__value) => {
                    htmlvideoref = __value;
                } 
);
                __builder2.OpenElement(341, "source");
                // The source reads the static videourl. changevideoto also passes the URL to the
                // script through "changesource".
                __builder2.AddAttribute(342, "src", videourl);
                __builder2.AddAttribute(343, "type", "video/mp4");
                __builder2.AddAttribute(344, "b-mdd9oraces");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(345, "\r\n            ");
                __builder2.OpenElement(346, "div");
                __builder2.AddAttribute(347, "class", "video masque");
                __builder2.AddAttribute(348, "b-mdd9oraces");
                __builder2.OpenComponent<global::zenlanix.composantsrazor.Masque>(349);
                // The overlay reports a command with an int. onselectcmd ignores the value and
                // toggles creation mode.
                __builder2.AddAttribute(350, "masqueonselectcmd", RuntimeHelpers.TypeCheck<EventCallback<int>>(EventCallback.Factory.Create<int>(this, onselectcmd)));
                // The captured instance becomes videomasque, which the toolbar sections and
                // handlers test before use.
                __builder2.AddComponentReferenceCapture(351, (__value) => {
videomasque = (global::zenlanix.composantsrazor.Masque)__value; } 
);
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                }
            ));
            __builder.CloseComponent();

        }
        /// <summary>
        /// Exposes the shared static colour-set choice to the radio group, so every reader of
        /// Ligne.jeudecouleurs sees the same value.
        /// </summary>
        int bindjeudecouleurs {
            get {
               return Ligne.jeudecouleurs;
            }
            set {
                Ligne.jeudecouleurs = value;
            }
        }
        /// <summary>
        /// Reads and writes through videomasque.infomasque, so the checkbox bound to it is built
        /// only when both exist (see the condition before the anticipation label).
        /// </summary>
        bool bindavancepardefaut {
            get {
                return videomasque.infomasque.utiliseavancepardefaut;
            }
            set {
                videomasque.infomasque.utiliseavancepardefaut = value;
            }

        }
        /// <summary>
        /// Removes the selected line's data from the current mask and re-renders the overlay.
        /// Ligne.selectedLigne must not be null. Unlike removeligne, this leaves the selection in
        /// place.
        /// </summary>
        private void supprimeligne()
        {
            if (videomasque != null
                && videomasque.infomasque != null
                && videomasque.infomasque.Infolignes != null
                && videomasque.infomasque.Infolignes.Contains(Ligne.selectedLigne.infoligne)
               
               )
            {
                videomasque.infomasque.Infolignes.Remove(Ligne.selectedLigne.infoligne);
                videomasque.updaterender();
            }

        }
        /// <summary>
        /// Makes the mask current in the overlay and seeks the shared player to the mask's time.
        /// The overlay is not re-rendered here.
        /// </summary>
        private void selectmasque(Infomasque im)
        {
            videomasque.infomasque = im;
            VideoPlayer.currenttime = im.attime;

        }
        /// <summary>
        /// Setting this stores the index, then selects that mask and seeks to it, even when the
        /// index has not changed. The value must be a valid index into karadata.masquelist. The
        /// Instant selector, removemasque, newmasque and loadjwk all set it.
        /// </summary>
        private int comboselectmasque
        {
            get { return _combomasqueselected; }
            set
            {
                _combomasqueselected = value;
                selectmasque(karadata.masquelist[value]);
            }
        }
        /// <summary>
        /// With no current mask the getter gives 0. The setter then does nothing.
        /// </summary>
        private double masqueattime
        {
            get
            {
                if (videomasque != null && videomasque.infomasque != null)
                {
                    return videomasque.infomasque.attime;
                }
                return 0;
            }
            set
            {
                // The new time is applied to the mask and the player seeks there. The list is
                // re-sorted, and the selector follows the mask to its new place.
                if (videomasque != null && videomasque.infomasque != null)
                {
                    videomasque.infomasque.attime = value;
                    VideoPlayer.currenttime = value;
                    sortmasquelist();
                    // IndexOf finds the same mask object after sorting. Writing the backing field
                    // directly avoids a second selection and seek. For example, masks at 0, 5 and
                    // 10 with index 1 moved to 12 become 0, 10, 12, and the selector moves to
                    // index 2.
                    _combomasqueselected = karadata.masquelist.IndexOf(videomasque.infomasque);
                }
            }
        }
        /// <summary>
        /// Reads the chosen file into memory and first tries to parse it as a whole Karadata. If
        /// that fails, it tries a bare list of masks and keeps the rest of the current karadata.
        /// The masks are then sorted and the first one is selected. The handler is async void
        /// because the OnChange callback wraps an Action.
        /// </summary>
        async void loadjwk(InputFileChangeEventArgs e)
        {
            // Buffering the file lets it be parsed twice. Position is reset to 0 before each
            // attempt.
            using var ms = new MemoryStream();
            try
            {
                // Reading stops with an exception when the file exceeds 512000 bytes, and the
                // file is then refused and changes nothing.
                await using var fichier = e.File.OpenReadStream(512000);
                await fichier.CopyToAsync(ms);
            }
            catch (IOException)
            {
                return;
            }

            bool has_succeeded = true;
            try
            {
                ms.Position = 0;
                // On success karadata is replaced whole, including its mask list, which can be a
                // different list object from before.
                karadata = Json.createfromjsonstream<Karadata>(ms);

            }
            catch (Exception )
            {
                has_succeeded = false;
            }
            if (has_succeeded)
            {
                // Copies the loaded display settings into the shared Ligne state so the overlay
                // draws with them.
                Ligne.fontsizepc = karadata.fontsizepc;
                // A file without background colours leaves the current dedicated colours in place.
                if (karadata.backgroundcolors != null)
                {
                    dedicatedcolors = karadata.backgroundcolors;
                }

                jeudecouleurs = karadata.jeudecouleurs;
                // A colour-set value of 0 applies the default colours. Any other value applies the
                // dedicated list.
                if (jeudecouleurs == 0)
                {
                    setcolorlist(defaultcolors);
                }
                else
                {
                    setcolorlist(dedicatedcolors);
                }
            }
            else
            {
                try
                {
                    // The flag is reset so that this second attempt alone decides the outcome.
                    has_succeeded = true;
                    ms.Position = 0;
                    // Fallback for a file that holds only the masks. Font size and colour settings
                    // keep their current values.
                    karadata.masquelist = Json.createfromjsonstream<List<Infomasque>>(ms);
                }
                catch (Exception )
                {
                    has_succeeded = false;
                }

            }
            // Loaded masks may arrive in any order. They are sorted before the first one is
            // selected. A file that is neither format changes nothing.
            sortmasquelist();
            if (has_succeeded && karadata.masquelist.Count!= 0)
            {
                // Sets the current mask and then the selector. The selector setter seeks the
                // player to the first mask's time.
                videomasque.infomasque = karadata.masquelist[0];
                comboselectmasque = 0;
            }
            // Parts of this handler run after awaits, after the callback's own re-render has
            // already happened, so the page is re-rendered explicitly to show the loaded masks.
            StateHasChanged();

        }
        /// <summary>
        /// The setter writes the shared font size and re-renders the overlay only on a real change,
        /// so re-binding the same value costs nothing.
        /// </summary>
        int fontsizepc {
            get
            {
                return Ligne.fontsizepc;
            }
            set
            {
                if (Ligne.fontsizepc != value)
                {
                    Ligne.fontsizepc = value;
                    if (videomasque != null)
                    {
                        videomasque.updaterender();
                    }
                }
            }
        }
        /// <summary>
        /// Orders masks by ascending time; for example times 3.0, 1.5, 2.0 become 1.5, 2.0, 3.0.
        /// Masks with equal times compare as 0, and List.Sort is not stable, so their relative
        /// order is not kept. timechanged relies on this ascending order to stop early.
        /// </summary>
        private void sortmasquelist()
        {
            if(karadata.masquelist != null)
                karadata.masquelist.Sort((i1, i2) => 
                {
                    if (i1.attime == i2.attime) return 0;
                    return i1.attime > i2.attime ? 1 : -1;
                }
            );
        }
        /// <summary>
        /// Adds 0.1 to the mask's own anticipation. Steps are floating point, so three steps from 0
        /// give 0.30000000000000004 rather than exactly 0.3.
        /// </summary>
        private void avancemasque()
        {
            videomasque.infomasque.avancedediee = videomasque.infomasque.avancedediee + 0.1;

        }
        /// <summary>
        /// Subtracts 0.1 with no lower bound, so the value can go below zero.
        /// </summary>
        private void retardemasque()
        {
            videomasque.infomasque.avancedediee = videomasque.infomasque.avancedediee - 0.1;
        }
        /// <summary>
        /// Returns when there is no overlay, when the current mask is not in the list, or when it
        /// is the first mask. After a removal the previous index is selected, so removing index 3
        /// selects index 2 and seeks to its time.
        /// </summary>
        private void removemasque()
        {
            if (videomasque == null) return;
            int index = karadata.masquelist.IndexOf(videomasque.infomasque);
            if (index == -1 || index == 0) return;
            karadata.masquelist.Remove(videomasque.infomasque);
            comboselectmasque = index - 1;
        }
        /// <summary>
        /// Adds a mask at the current playback time, cut down to tenths: 12.37 becomes 123.7, then
        /// 123 after flooring, then 12.3. The player seeks there as well.
        /// </summary>
        private void newmasque()
        {
            if (karadata.masquelist != null)
            {
                var newmask = new Infomasque();
                karadata.masquelist.Add(newmask);
                videomasque.infomasque = newmask;
                double val = timervideo.time;
                val *= 10;
                val = Math.Floor(val);
                val /= 10;
                newmask.attime = val;
                VideoPlayer.currenttime = val;
                // The list is sorted, then the new mask is selected by its position there, which
                // also seeks the player to it.
                sortmasquelist();
                comboselectmasque = karadata.masquelist.IndexOf(newmask);
            }
            else
            {
                karadata.masquelist = new List<Infomasque>();
                karadata.masquelist.Add(new Infomasque());
                videomasque.infomasque = karadata.masquelist[0];
            }

        }
        /// <summary>
        /// Only acts when the current mask has a line list. The new line starts with pcheight 10
        /// and is also stored in Ligne.newligne before the overlay re-renders.
        /// </summary>
        private void newligne()
        {
            if (videomasque != null && videomasque.infomasque != null && videomasque.infomasque.Infolignes != null)
            {
                var newligne = new Infoligne();
                newligne.pcheight = 10;
                videomasque.infomasque.Infolignes.Add(newligne);
                Ligne.newligne = newligne;
                videomasque.updaterender();

            }
        }
        /// <summary>
        /// Ligne.selectedLigne must be non-null, which the menu ensures by showing "supprimer" only
        /// then. The selection is cleared whenever the current mask has a line list, even if the
        /// line was not found in it.
        /// </summary>
        private void removeligne()
        {
            if (videomasque != null && videomasque.infomasque != null && videomasque.infomasque.Infolignes != null)
            {

                if (videomasque.infomasque.Infolignes.Contains(Ligne.selectedLigne.infoligne))
                {
                    videomasque.infomasque.Infolignes.Remove(Ligne.selectedLigne.infoligne);
                    videomasque.updaterender();
                }
                Ligne.selectedLigne = null;
            }

        }
        /// <summary>
        /// Toggles creation mode, and resizing runs because the toolbar appearing or disappearing
        /// changes the height left for the video. Leaving creation mode sets modevisu back to 0,
        /// the opaque choice. The callback is created with this page as its receiver, so Blazor
        /// re-renders the page after it runs, which shows or hides the toolbar.
        /// </summary>
        public async void onselectcmd(int n)
        {
            Ligne.modecreation = !Ligne.modecreation;
            await Task.Run(() => resizing());

            if (Ligne.modecreation == false)
            {
                Ligne.modevisu = 0;
            }
            if (videomasque != null)
            {
                videomasque.updaterender();
            }

        }
        /// <summary>
        /// Runs the script function "preparejscode". OnAfterRenderAsync calls it once, on the first
        /// render.
        /// </summary>
        private async void preparejscode()
        {
            await js.InvokeVoidAsync("preparejscode");

        }
        private async void changevideo()
        {
            await js.InvokeVoidAsync("changesource", new object[] { videourl });
            StateHasChanged();
        }
        /// <summary>
        /// Reads the player's client size from the script and passes it to the overlay with a
        /// controls margin of 10. updatedim then applies it. The sizes are stored in the fields
        /// even when there is no overlay yet.
        /// </summary>
        private async void dimvideomasque()
        {
            videowidth = await js.InvokeAsync<int>("playerclientwidth");
            videoheight = await js.InvokeAsync<int>("playerclientheight");
            if (videomasque != null)
            {
                videomasque.width = videowidth;
                videomasque.height = videoheight;
                videomasque.margecontroles = 10;
                videomasque.updatedim();
            }

        }
        /// <summary>
        /// A newly loaded video empties the mask list, so masks must be loaded after the video. The
        /// sizing calls are not awaited, so they can finish after the list is cleared.
        /// </summary>
        private async void videodataloaded()
        {
            resizing();
            InvokeAsync(dimvideomasque);

            karadata.masquelist = new List<Infomasque>();
            StateHasChanged();

        }
        /// <summary>
        /// Passes the static videourl to the script rather than the url parameter.
        /// inputvideochanged sets both to the same value just before calling this.
        /// </summary>
        private async void changevideoto(string url)
        {
            await js.InvokeVoidAsync("changesource", new object[] { videourl });
            StateHasChanged();
        }

        /// <summary>
        /// Picks the last mask whose start, brought forward by its anticipation, has been reached.
        /// With masks at 0, 5 (avance 0.5) and 10 (avance 0.5) and d = 4.6, the walk keeps the mask
        /// at 5 and stops at 10, because 4.6 &lt; 9.5. Before the first mask nothing is chosen, and
        /// the overlay keeps what it shows.
        /// </summary>
        private void timechanged(double d)
        {
            if (timervideo != null)
            {
                timervideo.time = d;
            }
            if (karadata.masquelist != null)
            {
                Infomasque bestecandidate = null;
                foreach (var e in karadata.masquelist)
                {
                    // The early break is correct only because the list is sorted by attime.
                    if (d < e.attime - e.avance) break;
                    bestecandidate = e;

                }
                if (bestecandidate != null)
                {
                    // The overlay re-renders only when the chosen mask changes, so repeated ticks
                    // within one mask do no work.
                    if (videomasque != null && videomasque.infomasque != bestecandidate)
                    {
                        videomasque.infomasque = bestecandidate;
                        videomasque.updaterender();
                    }
                }
            }
        }
        /// <summary>
        /// Script entry after a video is chosen. It stores the URL statically and the file name on
        /// the page, then swaps the player source. The returned 0 only completes the call.
        /// </summary>
        [JSInvokable]
        public static Task<int> inputvideochanged(string url, string originalfilename)
        {
            videourl = url;
            pageinstance.videofilename = originalfilename;
            pageinstance.changevideoto(url);
            return Task.FromResult(0);

        }
        /// <summary>
        /// Lets the script ask for the player to be fitted to the window again.
        /// </summary>
        [JSInvokable]
        public static Task<int> resizevideo()
        {
            pageinstance.resizing();
            return Task.FromResult(0);

        }
        /// <summary>
        /// Applies the colour string v to slot c in Ligne, then re-renders the overlay so the
        /// change shows.
        /// </summary>
        [JSInvokable]
        public static Task<int> inputcolorchanged(string v, colored c)
        {
            Ligne.setcolor(c, v);
            if (pageinstance.videomasque != null){
                pageinstance.videomasque.updaterender();
            }
            return Task.FromResult(0);

        }
        /// <summary>
        /// Fits the player to the area below the toolbar by comparing aspect ratios. For a
        /// 1920x1080 video (r = 1.778) in a 1600x900 window with a 200-high toolbar, d = 700 and r2
        /// = 2.286. The height limits the player, so the width becomes (int)(0.992 * 700 * 1.778) =
        /// 1234. A wider video than the area uses the full window width.
        /// </summary>
        private async void resizing()
        {
           int videowidth= await js.InvokeAsync<int>("videowidth");
           int videoheight= await js.InvokeAsync<int>("videoheight");
            
           int innerheight = await js.InvokeAsync<int>("getinnerHeight");
           int innerwidth = await js.InvokeAsync<int>("getinnerWidth");
            int tableheight = await js.InvokeAsync<int>("getoffsetheight", "tablecreation");
            int d = innerheight - tableheight;
            // A video height of 0 means the script reported no video size, and then nothing is
            // resized. If d is 0, r2 is infinite and the computed width is 0.
            if (videoheight != 0)
            {
                double r = (double)videowidth / videoheight;
                double r2 = (double)innerwidth / d;
                if (r > r2)
                {
                    await js.InvokeVoidAsync("setwidth", htmlvideoref, innerwidth);
                }
                else
                {
                    int w = (int)(0.992 * (d * r));
                    await js.InvokeVoidAsync("setwidth", htmlvideoref, w);
                }
                // The overlay is resized only after the player width has been set, so that it
                // measures the new size.
                if(videomasque != null)
                {
                    InvokeAsync(dimvideomasque);
                }
            }
        }
        /// <summary>
        /// Script entry reporting playback time. It forwards the time to the live page's
        /// timechanged.
        /// </summary>
        [JSInvokable]
        public static Task<int> statictimechanged(double d)
        {
            pageinstance.timechanged(d);
            return Task.FromResult(0);

        }
        private void triggertimechanged()
        {
            timechanged(videoattime);
        }
        /// <summary>
        /// Polls the shared player time and runs timechanged only when the time has changed. The
        /// value is always mirrored into timervideo2, so that must be assigned (through au) first.
        /// </summary>
        private void ontimer(object state)
        {
            double c = VideoPlayer.currenttime;
            if (c != videoattime)
            {
                videoattime = c;
                triggertimechanged();
            }
            timervideo2.time = videoattime;
            
        }
        /// <summary>
        /// Runs its work only on the first render, when element and component references exist. It
        /// gives VideoPlayer the JS runtime, prepares the script, publishes the static page
        /// instance and hooks line selection. It then hides the sidebar and navigation menu through
        /// Commun and notifies both before re-rendering.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstrender)
        {
            if (firstrender)
            {
                VideoPlayer.js = js;
                await InvokeAsync(preparejscode);
                pageinstance = this;
                // Line selection changes made inside the overlay re-render this page and the overlay,
                // so the line editor and the overlay's menu appear or hide.
                Ligne.onselect = ligneselectionchanged;
                com.masquesidebar = true;
                com.hidenavmenu = true;
                com.notifiernavmenu();
                com.notifierlayout();
                StateHasChanged();
            }
        }
        void ligneselectionchanged()
        {
            StateHasChanged();
            // The null-conditional call skips the overlay update when no overlay has been captured
            // yet.
            videomasque?.updaterender();
        }

        /// <summary>
        /// Opens the hidden video file input through the script "clickinputfile".
        /// </summary>
        async void inputvideoclick()
        {
            await js.InvokeVoidAsync("clickinputfile");
        }
        /// <summary>
        /// Passes the InputFile's underlying element to the script "triggerClick". The call is not
        /// awaited.
        /// </summary>
        async void inputmasqueclick()
        {
            js.InvokeVoidAsync("triggerClick", new object[] { inputmasque.Element });
        }
        /// <summary>
        /// Does the same as inputmasqueclick.
        /// </summary>
        private void test()
        {
            js.InvokeVoidAsync("triggerClick", new object[] { inputmasque.Element });

        }
        /// <summary>
        /// Copies the shared display settings into karadata before downloading it, so the file
        /// carries them together with the masks. This is the whole-document format that loadjwk
        /// tries first.
        /// </summary>
        async private void savejwk()
        {
            string f = "zenlanix";
            // The saved file takes the video name up to its first dot, so "clip.final.mp4" gives
            // "clip.jwk". With no dot, "zenlanix.jwk" is used.
            int n = videofilename.IndexOf(".",StringComparison.Ordinal);
            if (n != -1)
            {
                f = videofilename.Substring(0, n);    
            }
            karadata.fontsizepc = fontsizepc;
            karadata.backgroundcolors = getcolorlist();
            karadata.jeudecouleurs = jeudecouleurs;
            // fileio.downloadObject receives the JS runtime, the karadata object and the file
            // name.
            await fileio.downloadObject(js, karadata, f + ".jwk");
        }
        /// <summary>
        /// Reads and writes the shared modevisu and re-renders the overlay so the opaque or
        /// transparent choice takes effect at once.
        /// </summary>
        int bindmodevisu
        {
            get
            {
                return modevisu;
            }
            set
            {
                modevisu = value;
                if (videomasque != null)
                    videomasque.updaterender();

            }
        }
        /// <summary>
        /// Both accessors need Ligne.selectedLigne. The editor row is built only when one is
        /// selected. A change re-renders only the selected line, not the whole overlay.
        /// </summary>
        int bindtopligne
        {
            get
            {
                return Ligne.selectedLigne.infoligne.pctop;
            }
            set
            {
                if (Ligne.selectedLigne.infoligne.pctop != value)
                {
                    Ligne.selectedLigne.infoligne.pctop = value;
                    Ligne.selectedLigne.updaterender();

                }
            }

        }
        /// <summary>
        /// A new height keeps the line's centre where it was. With top 40 and height 10 the centre
        /// is 45, and a height of 20 then gives top 35. Integer division can move odd sizes by one
        /// unit: top 40 with height 11 has centre 45, and a new height of 13 gives top 39.
        /// </summary>
        int bindhauteurligne
        {
            get
            {
                return Ligne.selectedLigne.infoligne.pcheight;
            }
            set
            {
                if (Ligne.selectedLigne.infoligne.pcheight != value)
                {
                    // The centre must be computed from the old height before the height is
                    // replaced.
                    int c = Ligne.selectedLigne.infoligne.pctop + Ligne.selectedLigne.infoligne.pcheight / 2;
                    Ligne.selectedLigne.infoligne.pcheight = value;
                    Ligne.selectedLigne.infoligne.pctop = c - value / 2;

                    Ligne.selectedLigne.updaterender();

                }
            }

        }
        /// <summary>
        /// Same change-only pattern as the other line properties, applied to the selected line's
        /// mode.
        /// </summary>
        modeligne bindmodeligne
        {
            get
            {
                return Ligne.selectedLigne.currentmodeligne;
            }
            set
            {
                if (Ligne.selectedLigne.currentmodeligne != value)
                {
                    Ligne.selectedLigne.currentmodeligne = value;
                    Ligne.selectedLigne.updaterender();
                   
                }
            }

        }
        /// <summary>
        /// The setter calls Equals on the current content, so the line's contenu must not be null
        /// when a new value arrives. Only a real change re-renders the line.
        /// </summary>
        string bindcontenuligne
        {
            get
            {
                return Ligne.selectedLigne.infoligne.contenu;
            }
            set
            {
                if(!Ligne.selectedLigne.infoligne.contenu.Equals(value)){
                    Ligne.selectedLigne.infoligne.contenu = value;
                    Ligne.selectedLigne.updaterender();
                }
            }

        }

        /// <summary>
        /// isOpened and color go together: OpenModal sets the flag, and ClosedEvent stores the
        /// returned value and clears it.
        /// </summary>
        private void OpenModal()
        {
            isOpened = true;
        }
        string color = "#F1F7E9";
        private void ClosedEvent(string value)
        {
            color = value;
            isOpened = false;
        }

        /// <summary>
        /// Accepts a component reference as an object and stores it as timervideo2, which ontimer
        /// writes to.
        /// </summary>
        private void au(object __value)
        {
            timervideo2 = (global::zenlanix.composantsrazor.Videotime)__value;
        }
        /// <summary>
        /// Sends the chosen colour slot to the script "inputcolorinit". The call is not awaited.
        /// </summary>
        private void couleurselection(colored c)
        {
            js.InvokeVoidAsync("inputcolorinit", c);
        }
        /// <summary>
        /// Empty model that only satisfies EditForm's Model parameter. The fields' ValueExpression
        /// lambdas point at this page's properties, not at members of this class.
        /// </summary>
        class Formmodel
        {
            public Formmodel()
            {
            }
        }
    }

}
