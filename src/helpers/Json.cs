using zenlanix.modeles;
using Microsoft.JSInterop;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace zenlanix.helpers
{
    public static class Json
    {
        public static T createfromjsonstream<T>(this Stream stream)
        {
            // The cast throws if the result cannot convert to T.
            return (T)JsonSerializer.Deserialize(stream, typeof(T));
        }
    }
}
