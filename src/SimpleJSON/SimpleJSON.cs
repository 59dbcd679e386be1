/*
 * Reads JSON text into a tree of nodes, lets callers read and build that tree by member name or
 * position, and writes it back as single-line text, indented text or a tagged binary form. Parse
 * walks the text once with one position index passed by reference through ParseValue, ParseString,
 * SkipWhite and Expect. Each helper leaves the index just past what it consumed, and any mismatch
 * throws FormatException naming that index. Objects and arrays recurse through ParseValue. Leaves
 * keep their text unconverted, and JSONData decides on output whether to quote it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
    /// <summary>Tag bytes of the binary form written by Serialize.</summary>
    public enum JSONBinaryTag
    {
        /// <summary>
        /// Each Serialize writes one of these as a single byte before the node's own data, so a
        /// reader can tell which node type follows.
        /// </summary>
        Array = 1,
        Class = 2,
        Value = 3
    }

    /// <summary>
    /// A JSON value: an object (JSONClass), an array (JSONArray) or a leaf (JSONData, text kept as
    /// written). Reading a missing member of an object gives a JSONLazyCreator, which compares
    /// equal to null and becomes a real member when something is assigned to it. A node converts
    /// to string implicitly (a leaf gives its text, a missing member gives null).
    /// </summary>
    public abstract class JSONNode
    {
        /// <summary>Member by name; only objects have them, so the base class has none.</summary>
        public virtual JSONNode this[string aKey]
        {
            // Reading a name on an array or a leaf gives a plain null rather than a
            // JSONLazyCreator, so in a chain such as node["a"]["b"] that passes a leaf, the second
            // step is a call on a null reference.
            get { return null; }
            set { throw new InvalidOperationException(GetType().Name + " has no named members"); }
        }

        /// <summary>Child by position; leaves have none.</summary>
        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { throw new InvalidOperationException(GetType().Name + " has no children"); }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        /// <summary>The text of a leaf; null for objects and arrays.</summary>
        public virtual string Value
        {
            get { return null; }
        }

        /// <summary>
        /// Only types that override this accept children; on a JSONData it throws with "JSONData
        /// cannot hold children".
        /// </summary>
        public virtual void Add(string aKey, JSONNode aItem)
        {
            throw new InvalidOperationException(GetType().Name + " cannot hold children");
        }

        public virtual JSONNode Remove(string aKey)
        {
            return null;
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return null;
        }

        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }

        public abstract override string ToString();

        /// <summary>Indented text; aPrefix is the indentation of the enclosing level.</summary>
        public abstract string ToString(string aPrefix);

        public abstract void Serialize(BinaryWriter aWriter);

        public static implicit operator string(JSONNode d)
        {
            // Value is null on the base class, so a missing member (a JSONLazyCreator), an object
            // and an array all convert to null; only a leaf gives text.
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        /// <summary>A JSONLazyCreator equals null; otherwise nodes are equal only when they are the same node.</summary>
        public static bool operator ==(JSONNode a, object b)
        {
            // Either side counts as null when it is a null reference or a JSONLazyCreator, so
            // node["missing"] == null is true and two different lazy creators compare equal.
            bool aNull = ReferenceEquals(a, null) || a is JSONLazyCreator;
            bool bNull = ReferenceEquals(b, null) || b is JSONLazyCreator;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            // Otherwise identity decides: two leaves with the same text are unequal, and comparing
            // a node with a string gives false because a string is never the same object as a
            // node.
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Equals goes through the operator, so it follows the same lazy-creator rule.
            return this == obj;
        }

        public override int GetHashCode()
        {
            // A reference hash, which matches the identity equality above.
            return base.GetHashCode();
        }

        /// <summary>Text with the JSON escapes applied (quotes not included).</summary>
        public static string Escape(string aText)
        {
            if (aText == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(aText.Length + 8);
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>Builds the tree of a JSON text; throws FormatException on malformed text.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (aJSON == null)
            {
                throw new ArgumentNullException("aJSON");
            }
            int pos = 0;
            JSONNode root = ParseValue(aJSON, ref pos);
            // After the root value only whitespace may follow; e.g. for "[1] x", pos is 4 after
            // SkipWhite, which is not the length 5, so Parse throws "unexpected text at 4".
            SkipWhite(aJSON, ref pos);
            if (pos != aJSON.Length)
            {
                throw new FormatException("JSON: unexpected text at " + pos);
            }
            return root;
        }

        static void SkipWhite(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
            {
                pos++;
            }
        }

        /// <summary>
        /// On return pos is just past the value, which lets the object and array loops read the
        /// next comma or closing bracket straight away.
        /// </summary>
        static JSONNode ParseValue(string s, ref int pos)
        {
            SkipWhite(s, ref pos);
            if (pos >= s.Length)
            {
                throw new FormatException("JSON: unexpected end");
            }
            char c = s[pos];
            if (c == '{')
            {
                pos++;
                JSONClass obj = new JSONClass();
                SkipWhite(s, ref pos);
                // The empty case is checked only here, so "{}" and "{ }" return at once, while a
                // closing brace after a comma is refused: {"a":1,} fails with "member name
                // expected".
                if (pos < s.Length && s[pos] == '}')
                {
                    pos++;
                    return obj;
                }
                while (true)
                {
                    SkipWhite(s, ref pos);
                    if (pos >= s.Length || s[pos] != '"')
                    {
                        throw new FormatException("JSON: member name expected at " + pos);
                    }
                    string key = ParseString(s, ref pos);
                    SkipWhite(s, ref pos);
                    Expect(s, ref pos, ':');
                    // The value is parsed recursively, so nested objects and arrays are complete
                    // before the member is added.
                    obj.Add(key, ParseValue(s, ref pos));
                    SkipWhite(s, ref pos);
                    if (pos < s.Length && s[pos] == ',')
                    {
                        pos++;
                        continue;
                    }
                    Expect(s, ref pos, '}');
                    return obj;
                }
            }
            if (c == '[')
            {
                pos++;
                JSONArray array = new JSONArray();
                SkipWhite(s, ref pos);
                // As with objects, [1,] reaches ParseValue at ']', which the literal scan treats
                // as a delimiter, so it throws "value expected".
                if (pos < s.Length && s[pos] == ']')
                {
                    pos++;
                    return array;
                }
                while (true)
                {
                    // JSONArray.Add ignores the key, so the order in the text is the order of the
                    // list.
                    array.Add(string.Empty, ParseValue(s, ref pos));
                    SkipWhite(s, ref pos);
                    if (pos < s.Length && s[pos] == ',')
                    {
                        pos++;
                        continue;
                    }
                    Expect(s, ref pos, ']');
                    return array;
                }
            }
            if (c == '"')
            {
                return new JSONData(ParseString(s, ref pos));
            }
            // A number, true, false or null: the text up to the next delimiter, kept as written.
            int start = pos;
            // A run of characters up to a comma, a closing bracket or brace, a space, a tab, CR or
            // LF is taken as one leaf without checking its spelling; e.g. in "[12, true]" the
            // scans give "12" and "true".
            while (pos < s.Length && ",]} \t\r\n".IndexOf(s[pos]) < 0)
            {
                pos++;
            }
            // A delimiter where a value should start, as in "[,1]", gives an empty run and throws
            // here.
            if (pos == start)
            {
                throw new FormatException("JSON: value expected at " + pos);
            }
            return new JSONData(s.Substring(start, pos - start));
        }

        static void Expect(string s, ref int pos, char c)
        {
            if (pos >= s.Length || s[pos] != c)
            {
                throw new FormatException("JSON: '" + c + "' expected at " + pos);
            }
            pos++;
        }

        static string ParseString(string s, ref int pos)
        {
            // Both callers have checked that s[pos] is the opening quote; the increment skips it.
            pos++;
            StringBuilder sb = new StringBuilder();
            while (pos < s.Length)
            {
                char c = s[pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                // A backslash as the last character leaves the loop and ends in "unterminated
                // string".
                if (pos >= s.Length)
                {
                    break;
                }
                char e = s[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > s.Length)
                        {
                            throw new FormatException("JSON: bad \\u escape at " + pos);
                        }
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        pos += 4;
                        break;
                    // Any other escaped character stands for itself, which covers \", \\ and \/.
                    default: sb.Append(e); break;
                }
            }
            throw new FormatException("JSON: unterminated string");
        }
    }

    /// <summary>An array node.</summary>
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get
            {
                // A read out of range gives null, with no exception and no lazy creator.
                if (aIndex < 0 || aIndex >= m_List.Count)
                {
                    return null;
                }
                return m_List[aIndex];
            }
            set
            {
                // Writing to an index out of range, a negative one included, appends at the end
                // rather than growing the list to that index; e.g. on a two-item array, setting
                // [5] makes the value item 2.
                if (aIndex < 0 || aIndex >= m_List.Count)
                {
                    m_List.Add(value);
                }
                else
                {
                    m_List[aIndex] = value;
                }
            }
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        /// <summary>Appends aItem; an array has no names, so aKey is not kept.</summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                // Null entries, which the indexer setter and Add can both store, are written as
                // null.
                sb.Append(NodeText(m_List[i]));
            }
            return sb.Append("]").ToString();
        }

        public override string ToString(string aPrefix)
        {
            StringBuilder sb = new StringBuilder("[ ");
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                // Each child goes on its own line, three spaces deeper than aPrefix; e.g. [1,2]
                // with prefix "" gives "[ \n   1, \n   2\n]".
                sb.Append("\n").Append(aPrefix).Append("   ");
                sb.Append(ReferenceEquals(m_List[i], null) ? "null" : m_List[i].ToString(aPrefix + "   "));
            }
            return sb.Append("\n").Append(aPrefix).Append("]").ToString();
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Array);
            // The count comes before the children, so a reader knows how many nodes to read;
            // BinaryWriter stores it as a four-byte int.
            aWriter.Write(m_List.Count);
            foreach (JSONNode n in m_List)
            {
                (n ?? new JSONData("null")).Serialize(aWriter);
            }
        }

        static string NodeText(JSONNode n)
        {
            return ReferenceEquals(n, null) ? "null" : n.ToString();
        }
    }

    /// <summary>
    /// A leaf: a string, number, true, false or null, kept as its text. Strings are written back
    /// quoted; a leaf whose text is a JSON number, true, false or null is written bare.
    /// </summary>
    public class JSONData : JSONNode
    {
        private readonly string m_Data;

        public JSONData(string aData)
        {
            // A null text is stored as empty, so a leaf's Value is never null and an empty leaf is
            // written as "".
            m_Data = aData ?? string.Empty;
        }

        public override string Value
        {
            get { return m_Data; }
        }

        bool IsBare
        {
            get
            {
                double number;
                // The text is bare only when it is one of the three keywords, or starts with a
                // digit or '-' and parses as a double in the invariant culture; e.g. "12" and
                // "-3.5e2" are bare, while "abc" and ".5" are quoted.
                return m_Data == "true" || m_Data == "false" || m_Data == "null"
                    || (m_Data.Length > 0 && (char.IsDigit(m_Data[0]) || m_Data[0] == '-')
                        && double.TryParse(m_Data, NumberStyles.Float, CultureInfo.InvariantCulture, out number));
            }
        }

        public override string ToString()
        {
            return IsBare ? m_Data : "\"" + Escape(m_Data) + "\"";
        }

        public override string ToString(string aPrefix)
        {
            return ToString();
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Value);
            // BinaryWriter writes the text with a length prefix, in the writer's encoding.
            aWriter.Write(m_Data);
        }
    }

    /// <summary>
    /// Stands for the member aKey that aNode does not have yet: it equals null, and assigning to
    /// it (or to one of its own members) adds it to aNode as an object.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode m_Node;
        private readonly string m_Key;

        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        /// <summary>
        /// When m_Node is itself a JSONLazyCreator, the assignment runs that creator's setter,
        /// which makes its own object first; so a single assignment at the end of a chain of
        /// missing members, such as root["a"]["b"]["c"] = x, builds every level.
        /// </summary>
        JSONClass Create()
        {
            JSONClass created = new JSONClass();
            m_Node[m_Key] = created;
            return created;
        }

        public override JSONNode this[string aKey]
        {
            // Reading only makes another creator chained to this one; nothing is added to the tree
            // until something is assigned.
            get { return new JSONLazyCreator(this, aKey); }
            set { Create()[aKey] = value; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            Create().Add(aKey, aItem);
        }

        public override string ToString()
        {
            // Both text forms of a missing member are empty.
            return string.Empty;
        }

        public override string ToString(string aPrefix)
        {
            return string.Empty;
        }

        /// <summary>A member that does not exist is written as JSON null.</summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            new JSONData("null").Serialize(aWriter);
        }
    }
}
