// Stand-in for SimpleJSON's JSONObject: a JSON object that is built with Add or the indexer and enumerated as key/value pairs.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONObject : JSONNode
    {
        public JSONObject() : base(new JsonObject())
        {
        }

        internal JSONObject(JsonNode node) : base(node)
        {
        }

        public void Add(string aKey, JSONNode aItem)
        {
            this[aKey] = aItem;
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            if (node is JsonObject)
            {
                foreach (KeyValuePair<string, JsonNode> pair in (JsonObject)node)
                {
                    yield return new KeyValuePair<string, JSONNode>(pair.Key, new JSONNode(pair.Value));
                }
            }
        }
    }
}
