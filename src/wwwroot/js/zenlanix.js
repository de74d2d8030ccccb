// Functions called by the C# code through IJSRuntime, and the wiring that calls its [JSInvokable] methods.
var couleurslot = 0;
var jscodeprepare = false;

function player() {
    return document.getElementById("videoplayer");
}

// The editing panel and the player are rendered anew, so the events are caught on the document, once.
function preparejscode() {
    if (jscodeprepare) return;
    jscodeprepare = true;
    document.addEventListener("change", function (e) {
        if (e.target.id === "inputfile" && e.target.files.length > 0) {
            var fichier = e.target.files[0];
            DotNet.invokeMethodAsync("zenlanix", "inputvideochanged", URL.createObjectURL(fichier), fichier.name);
            e.target.value = "";
        } else if (e.target.id === "colorpicker") {
            DotNet.invokeMethodAsync("zenlanix", "inputcolorchanged", e.target.value, couleurslot);
        }
    });
    document.addEventListener("timeupdate", function (e) {
        if (e.target.id === "videoplayer") {
            DotNet.invokeMethodAsync("zenlanix", "statictimechanged", e.target.currentTime);
        }
    }, true);
    window.addEventListener("resize", function () {
        DotNet.invokeMethodAsync("zenlanix", "resizevideo");
    });
}

function clickinputfile() {
    document.getElementById("inputfile").click();
}

function triggerClick(element) {
    element.click();
}

function changesource(url) {
    var v = player();
    v.querySelector("source").src = url;
    v.load();
}

function playergetcurrenttime() {
    return player().currentTime;
}

function playersetcurrenttime(secondes) {
    player().currentTime = secondes;
}

function play() {
    player().play();
}

function pause() {
    player().pause();
}

function playerclientwidth() {
    return player().clientWidth;
}

function playerclientheight() {
    return player().clientHeight;
}

function videowidth() {
    return player().videoWidth;
}

function videoheight() {
    return player().videoHeight;
}

function getinnerWidth() {
    return window.innerWidth;
}

function getinnerHeight() {
    return window.innerHeight;
}

function getoffsetheight(id) {
    var e = document.getElementById(id);
    return e ? e.offsetHeight : 0;
}

function setwidth(element, pixels) {
    element.style.width = pixels + "px";
}

function inputcolorinit(slot) {
    couleurslot = slot;
    var picker = document.getElementById("colorpicker");
    try {
        picker.showPicker();
    } catch (e) {
        picker.click();
    }
}

async function downloadFileFromStream(fileName, streamReference) {
    var buffer = await streamReference.arrayBuffer();
    var url = URL.createObjectURL(new Blob([buffer]));
    var a = document.createElement("a");
    a.href = url;
    a.download = fileName;
    a.click();
    a.remove();
    URL.revokeObjectURL(url);
}
