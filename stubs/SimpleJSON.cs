// Replacement for SimpleJSON, not the library: a small JSON tree written from what the game's save code
// (src/Storage*.cs, JsonStorageItem.cs) uses. A missing key or index reads back as a node equal to null,
// [-1] on an array appends, ToString() writes compact JSON (invariant culture) and Parse reads JSON text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
  public abstract class JSONNode
  {
    static readonly CultureInfo CI = CultureInfo.InvariantCulture;

    /// <summary>
    /// A missing key or index reads as the shared JSONNull here, and these setters, which are
    /// empty, drop any value set on it. In SimpleJSON a missing key or index reads as a lazy node
    /// whose setter adds the new object to its parent, so node["a"]["b"] = 1 on an empty object
    /// stores the value there but not in this stub.
    /// </summary>
    public virtual JSONNode this[string aKey] { get { return JSONNull.Instance; } set { } }
    public virtual JSONNode this[int aIndex] { get { return JSONNull.Instance; } set { } }
    public virtual int Count { get { return 0; } }
    /// <summary>The text of a string or number; empty for objects, arrays and null.</summary>
    public virtual string Value { get { return ""; } }

    public long AsLong
    {
      get
      {
        long l;
        if (long.TryParse(Value, NumberStyles.Integer, CI, out l)) return l;
        double d;
        return double.TryParse(Value, NumberStyles.Float, CI, out d) ? (long)d : 0;
      }
    }
    public int AsInt { get { return (int)AsLong; } }
    public float AsFloat { get { float f; return float.TryParse(Value, NumberStyles.Float, CI, out f) ? f : 0f; } }
    public JSONArray AsArray { get { return this as JSONArray; } }

    /// <summary>Enumerates an object's pairs (an array's items come with an empty key).</summary>
    public Enumerator GetEnumerator() { return new Enumerator(Pairs()); }
    protected virtual IEnumerable<KeyValuePair<string, JSONNode>> Pairs() { yield break; }

    public struct Enumerator
    {
      private readonly IEnumerator<KeyValuePair<string, JSONNode>> m_It;
      internal Enumerator(IEnumerable<KeyValuePair<string, JSONNode>> pairs) { m_It = pairs.GetEnumerator(); }
      public KeyValuePair<string, JSONNode> Current { get { return m_It.Current; } }
      public bool MoveNext() { return m_It.MoveNext(); }
    }

    public static implicit operator JSONNode(int n) { return new JSONData(n.ToString(CI), false); }
    public static implicit operator JSONNode(long n) { return new JSONData(n.ToString(CI), false); }
    public static implicit operator JSONNode(float n) { return new JSONData(n.ToString("R", CI), false); }
    public static implicit operator JSONNode(string s) { return s == null ? JSONNull.Instance : new JSONData(s, true); }

    static bool IsNull(object o) { return o is null || o is JSONNull; }
    public static bool operator ==(JSONNode a, object b) { return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b)); }
    public static bool operator !=(JSONNode a, object b) { return !(a == b); }
    public override bool Equals(object obj) { return this == obj; }
    public override int GetHashCode() { return base.GetHashCode(); }

    public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
    internal abstract void Write(StringBuilder sb);

    internal static void WriteString(StringBuilder sb, string s)
    {
      sb.Append('"');
      foreach (char c in s)
      {
        switch (c)
        {
          case '"': sb.Append("\\\""); break;
          case '\\': sb.Append("\\\\"); break;
          case '\n': sb.Append("\\n"); break;
          case '\r': sb.Append("\\r"); break;
          case '\t': sb.Append("\\t"); break;
          default:
            if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
            break;
        }
      }
      sb.Append('"');
    }

    /// <summary>Reads JSON text; throws FormatException on malformed input.</summary>
    public static JSONNode Parse(string aJSON)
    {
      int i = 0;
      JSONNode node = ParseValue(aJSON, ref i);
      SkipSpace(aJSON, ref i);
      if (i != aJSON.Length) throw new FormatException("JSON: unexpected text at " + i);
      return node;
    }

    static void SkipSpace(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

    static void Expect(string s, ref int i, char c)
    {
      SkipSpace(s, ref i);
      if (i >= s.Length || s[i] != c) throw new FormatException("JSON: '" + c + "' expected at " + i);
      i++;
    }

    static JSONNode ParseValue(string s, ref int i)
    {
      SkipSpace(s, ref i);
      if (i >= s.Length) throw new FormatException("JSON: value expected at " + i);
      char c = s[i];
      if (c == '{')
      {
        var obj = new JSONObject();
        i++;
        SkipSpace(s, ref i);
        if (i < s.Length && s[i] == '}') { i++; return obj; }
        while (true)
        {
          SkipSpace(s, ref i);
          if (i >= s.Length || s[i] != '"') throw new FormatException("JSON: key expected at " + i);
          string key = ParseString(s, ref i);
          Expect(s, ref i, ':');
          obj[key] = ParseValue(s, ref i);
          SkipSpace(s, ref i);
          if (i < s.Length && s[i] == ',') { i++; continue; }
          Expect(s, ref i, '}');
          return obj;
        }
      }
      if (c == '[')
      {
        var arr = new JSONArray();
        i++;
        SkipSpace(s, ref i);
        if (i < s.Length && s[i] == ']') { i++; return arr; }
        while (true)
        {
          arr[-1] = ParseValue(s, ref i);
          SkipSpace(s, ref i);
          if (i < s.Length && s[i] == ',') { i++; continue; }
          Expect(s, ref i, ']');
          return arr;
        }
      }
      if (c == '"') return new JSONData(ParseString(s, ref i), true);
      int start = i;
      while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.')) i++;
      string word = s.Substring(start, i - start);
      double d;
      if (word == "null") return JSONNull.Instance;
      if (word == "true" || word == "false" || double.TryParse(word, NumberStyles.Float, CI, out d))
        return new JSONData(word, false);
      throw new FormatException("JSON: bad value at " + start);
    }

    static string ParseString(string s, ref int i)
    {
      var sb = new StringBuilder();
      i++;
      while (true)
      {
        if (i >= s.Length) throw new FormatException("JSON: unterminated string");
        char c = s[i++];
        if (c == '"') return sb.ToString();
        if (c != '\\') { sb.Append(c); continue; }
        if (i >= s.Length) throw new FormatException("JSON: unterminated string");
        char e = s[i++];
        switch (e)
        {
          case 'n': sb.Append('\n'); break;
          case 'r': sb.Append('\r'); break;
          case 't': sb.Append('\t'); break;
          case 'b': sb.Append('\b'); break;
          case 'f': sb.Append('\f'); break;
          case 'u':
            if (i + 4 > s.Length) throw new FormatException("JSON: bad escape");
            sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CI));
            i += 4;
            break;
          default: sb.Append(e); break;
        }
      }
    }
  }

  public class JSONObject : JSONNode
  {
    private readonly List<KeyValuePair<string, JSONNode>> m_Pairs = new List<KeyValuePair<string, JSONNode>>();
    private readonly Dictionary<string, int> m_Index = new Dictionary<string, int>();

    public override JSONNode this[string aKey]
    {
      get { int i; return m_Index.TryGetValue(aKey, out i) ? m_Pairs[i].Value : JSONNull.Instance; }
      set
      {
        var pair = new KeyValuePair<string, JSONNode>(aKey, value ?? JSONNull.Instance);
        int i;
        if (m_Index.TryGetValue(aKey, out i)) m_Pairs[i] = pair;
        else { m_Index[aKey] = m_Pairs.Count; m_Pairs.Add(pair); }
      }
    }
    public override int Count { get { return m_Pairs.Count; } }
    protected override IEnumerable<KeyValuePair<string, JSONNode>> Pairs() { return m_Pairs; }

    internal override void Write(StringBuilder sb)
    {
      sb.Append('{');
      for (int i = 0; i < m_Pairs.Count; i++)
      {
        if (i > 0) sb.Append(',');
        WriteString(sb, m_Pairs[i].Key);
        sb.Append(':');
        m_Pairs[i].Value.Write(sb);
      }
      sb.Append('}');
    }
  }

  public class JSONArray : JSONNode
  {
    private readonly List<JSONNode> m_List = new List<JSONNode>();

    /// <summary>Get out of range reads as null; set at -1 (or out of range) appends.</summary>
    public override JSONNode this[int aIndex]
    {
      get { return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : JSONNull.Instance; }
      set
      {
        if (aIndex >= 0 && aIndex < m_List.Count) m_List[aIndex] = value ?? JSONNull.Instance;
        else m_List.Add(value ?? JSONNull.Instance);
      }
    }
    public override int Count { get { return m_List.Count; } }
    protected override IEnumerable<KeyValuePair<string, JSONNode>> Pairs()
    {
      foreach (var n in m_List) yield return new KeyValuePair<string, JSONNode>("", n);
    }

    internal override void Write(StringBuilder sb)
    {
      sb.Append('[');
      for (int i = 0; i < m_List.Count; i++)
      {
        if (i > 0) sb.Append(',');
        m_List[i].Write(sb);
      }
      sb.Append(']');
    }
  }

  /// <summary>A string, number or boolean leaf.</summary>
  public class JSONData : JSONNode
  {
    private readonly string m_Text;
    private readonly bool m_IsString;
    public JSONData(string text, bool isString) { m_Text = text; m_IsString = isString; }
    public override string Value { get { return m_Text; } }
    internal override void Write(StringBuilder sb) { if (m_IsString) WriteString(sb, m_Text); else sb.Append(m_Text); }
  }

  /// <summary>JSON null, also what a missing key or index reads back as; equals null.</summary>
  public class JSONNull : JSONNode
  {
    public static readonly JSONNull Instance = new JSONNull();
    internal override void Write(StringBuilder sb) { sb.Append("null"); }
  }
}
