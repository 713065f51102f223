// Stand-in for System.Json (Mono's, not served by NuGet): only the JsonObject that CreateJson uses,
// a string-keyed dictionary of values that Save writes as JSON text.
using System.Collections.Generic;
using System.IO;

namespace System.Json
{
    public class JsonObject : Dictionary<string, object>
    {
        public void Save(TextWriter textWriter)
        {
            textWriter.Write(System.Text.Json.JsonSerializer.Serialize<Dictionary<string, object>>(this));
        }
    }
}
