// Stand-in for SimpleJSON's JSONArray: Count of a JSON array (0 for anything else).
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node)
        {
        }

        public int Count
        {
            get { return node is JsonArray ? ((JsonArray)node).Count : 0; }
        }
    }
}
