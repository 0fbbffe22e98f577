// Stand-in for SimpleJSON's JSON: parses JSON text into a JSONNode.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }
}
