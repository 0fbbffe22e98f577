// Stand-in for SimpleJSON's JSONNode, over System.Text.Json.Nodes; a missing key gives a node equal to null.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        protected JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        public JSONNode this[string aKey]
        {
            get { return new JSONNode((node as JsonObject)?[aKey]); }
            // Stores a deep copy, unlike SimpleJSON, which keeps the added node itself; a node
            // that is not an object throws InvalidCastException.
            set { ((JsonObject)node)[aKey] = value?.node?.DeepClone(); }
        }

        public JSONNode this[int aIndex]
        {
            // An index out of range throws here, where SimpleJSON gives a node equal to null.
            get { return new JSONNode((node as JsonArray)?[aIndex]); }
        }

        /// <summary>
        /// A string's text, or the JSON of any other value; "" when missing.
        /// </summary>
        public string Value
        {
            get
            {
                if (node == null) return "";
                return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
            }
        }

        public int AsInt
        {
            get { return (int)Number(); }
        }

        public float AsFloat
        {
            get { return (float)Number(); }
        }


        public bool AsBool
        {
            get
            {
                bool value;
                // Non-empty text other than true or false gives false here, but true in
                // SimpleJSON.
                return bool.TryParse(Value, out value) && value;
            }
        }

        public JSONArray AsArray
        {
            get { return new JSONArray(node); }
        }

        public JSONObject AsObject
        {
            get { return new JSONObject(node); }
        }

        double Number()
        {
            double value;
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public override string ToString()
        {
            return node == null ? "null" : node.ToJsonString();
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONNode(JsonValue.Create(s));
        }

        public static implicit operator JSONNode(int n)
        {
            return new JSONNode(JsonValue.Create(n));
        }

        public static implicit operator JSONNode(double n)
        {
            return new JSONNode(JsonValue.Create(n));
        }

        public static implicit operator JSONNode(bool b)
        {
            return new JSONNode(JsonValue.Create(b));
        }

        public static implicit operator bool(JSONNode d)
        {
            return d != null && d.AsBool;
        }

        /// <summary>
        /// Against null: true for a missing key or a JSON null. Otherwise the same node.
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null) return a is null || a.node == null;
            return b is JSONNode && !(a is null) && a.node == ((JSONNode)b).node;
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return node == null ? 0 : node.GetHashCode();
        }
    }
}
