/*
 * Saves any object as a browser download. It serializes the object to indented JSON and encodes it
 * as UTF-8 bytes in a memory stream. It then passes a stream reference to the JavaScript function
 * downloadFileFromStream along with the file name.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace zenlanix.Utils
{
    public class fileio
    {
        public static async Task downloadObject(IJSRuntime js,object objectToSave,string fileName)
        {
            var opts = new JsonSerializerOptions
            {
                WriteIndented = true
            };

            var json = JsonSerializer.Serialize(objectToSave, opts);
            var res = new MemoryStream(new UTF8Encoding(true).GetBytes(json));
            // The using disposes the stream reference only after the awaited JavaScript call has
            // finished reading it.
            using var streamRef = new DotNetStreamReference(stream: res);
            await js.InvokeVoidAsync(
                "downloadFileFromStream", fileName, streamRef);
        }

    }
}
