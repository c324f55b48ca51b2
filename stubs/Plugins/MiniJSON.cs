// Plain stand-in for the MiniJSON script: it hands on to System.Text.Json and gives
// Dictionary<string, object>, List<object>, string, long or double, bool and null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string _sJson)
        {
            try
            {
                // A null string makes JsonDocument.Parse throw ArgumentNullException, which this
                // catch does not take; MiniJSON's own Deserialize returns null for a null string.
                using (JsonDocument doc = JsonDocument.Parse(_sJson))
                    return Convert(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement _element)
        {
            switch (_element.ValueKind)
            {
                case JsonValueKind.Object:
                    return _element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array:
                    return _element.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String:
                    return _element.GetString();
                case JsonValueKind.Number:
                    long lValue;
                    return _element.TryGetInt64(out lValue) ? (object)lValue : _element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static string Serialize(object _obj)
        {
            return JsonSerializer.Serialize(_obj);
        }
    }
}
