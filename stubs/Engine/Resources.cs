// Stand-in for the Unity engine, not the engine: Resources.Load of plain-text prefab files, text assets and blank
// art/sound placeholders, and Object.Instantiate (copying an object's components and children).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
  public class TextAsset : Object
  {
    public TextAsset() { }
    public TextAsset(string text) { this.text = text; }
    public string text { get; private set; }
  }

  public class Sprite : Object { }

  public class AudioClip : Object { }

  /// <summary>Loads from the folder Root. Prefab file (path.prefab, plain text): line 1 the root's component
  /// types by class name; then "fieldName N" (length of a serialized array/list of the root's components),
  /// "size W H" (the root's sizeDelta) or "click NAME METHOD" (a button's call set in the editor). Every null serialized field of an engine-object type gets a child object
  /// named after the field (see Filler). The GameObject returned is a template: Instantiate makes the live copy.</summary>
  public static class Resources
  {
    public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

    private static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
    private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

    public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

    public static Object Load(string path) { return Load(path, typeof(Object)); }

    public static Object Load(string path, Type type)
    {
      string file = Path.Combine(Root, path);
      string shortName = Path.GetFileName(path);
      if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab")) return LoadPrefab(path, file + ".prefab");
      if (type.IsAssignableFrom(typeof(TextAsset)))
        foreach (var ext in new[] { ".json", ".txt" })
          if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = shortName };
      if (type == typeof(Sprite) || type == typeof(AudioClip))
      {
        var placeholder = (Object)Activator.CreateInstance(type);
        placeholder.name = shortName;
        return placeholder;
      }
      return null;
    }

    internal static void ClearCache() { s_Prefabs.Clear(); }

    private static GameObject LoadPrefab(string path, string file)
    {
      if (s_Prefabs.TryGetValue(path, out var cached) && cached != null) return cached;
      var lines = File.ReadAllLines(file);
      var root = new GameObject(Path.GetFileName(path)) { m_IsTemplate = true };
      var lengths = new Dictionary<string, int>();
      var clicks = new List<string[]>();
      for (int i = 1; i < lines.Length; i++)
      {
        var parts = lines[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 3 && parts[0] == "click") clicks.Add(parts);
        else if (parts.Length == 3 && parts[0] == "size")
          ((RectTransform)root.transform).sizeDelta = new Vector2(ParseFloat(parts[1]), ParseFloat(parts[2]));
        else if (parts.Length == 2) lengths[parts[0]] = int.Parse(parts[1]);
        else if (parts.Length > 0) Debug.LogWarning("Prefab " + path + ": line not understood: " + lines[i]);
      }
      var roots = new List<Component>();
      foreach (var typeName in (lines.Length > 0 ? lines[0] : "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
      {
        var type = FindType(typeName);
        if (type == null) { Debug.LogError("Prefab " + path + ": component type not found: " + typeName); continue; }
        roots.Add(root.AddComponent(type));
      }
      foreach (var c in roots) Filler.Fill(c, lengths, true, 0);
      foreach (var click in clicks) AddClick(root, roots, click[1], click[2]);
      s_Prefabs[path] = root;
      return root;
    }

    /// <summary>"click NAME METHOD": the Button in the root's field NAME (or a new child NAME with a Button) calls
    /// METHOD of the root's component that has it, as a listener set in the editor would.</summary>
    private static void AddClick(GameObject root, List<Component> roots, string name, string method)
    {
      Button button = null;
      foreach (var c in roots)
      {
        var f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f != null && f.GetValue(c) is Button b) button = b;
      }
      if (button == null)
      {
        var child = new GameObject(name);
        child.transform.SetParent(root.transform, false);
        button = child.AddComponent<Button>();
      }
      var target = roots.Find(c => c is MonoBehaviour && Engine.FindMessage(c.GetType(), method) != null);
      if (target == null) { Debug.LogError("Prefab " + root.name + ": no component has " + method); return; }
      button.onClick.m_PersistentCalls.Add(new PersistentCall { m_Target = (MonoBehaviour)target, m_MethodName = method });
    }

    private static float ParseFloat(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

    /// <summary>A Component type by simple (or full) name in any loaded assembly.</summary>
    internal static Type FindType(string name)
    {
      if (s_Types.TryGetValue(name, out var found)) return found;
      foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
      {
        Type[] types;
        try { types = asm.GetTypes(); }
        catch (ReflectionTypeLoadException e) { types = e.Types; }
        foreach (var t in types)
          if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
          {
            s_Types[name] = t;
            return t;
          }
      }
      return null;
    }
  }

  /// <summary>Serialized fields: public or [SerializeField], not static, readonly, const or [NonSerialized], of
  /// any class from the component's own type up to Component.</summary>
  internal static class Serialized
  {
    internal static IEnumerable<FieldInfo> Fields(Type type)
    {
      for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
            yield return f;
    }

    /// <summary>The element type of T[] or List&lt;T&gt;, or null.</summary>
    internal static Type ElementType(Type t)
    {
      if (t.IsArray) return t.GetElementType();
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
      return null;
    }
  }

  /// <summary>Gives a prefab's null engine-object fields blank children: a GameObject, a Transform, or a child
  /// with a component of the field's type (whose own fields are filled the same way); arrays and lists get the
  /// length the prefab file gives (root components only, else 0). Single Animator fields of the root's components
  /// stay null: without animation clips a window must not wait for one.</summary>
  internal static class Filler
  {
    internal static void Fill(Component c, Dictionary<string, int> lengths, bool isRoot, int depth)
    {
      if (depth > 8) return;
      foreach (var f in Serialized.Fields(c.GetType()))
      {
        var ft = f.FieldType;
        var et = Serialized.ElementType(ft);
        if (et != null)
        {
          if (!IsEngineType(et)) continue;
          int n = isRoot && lengths.TryGetValue(f.Name, out var len) ? len : 0;
          var current = f.GetValue(c) as IList;
          if (current != null && current.Count > 0) continue;
          IList list = ft.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(ft);
          for (int i = 0; i < n; i++)
          {
            var made = Make(c, f.Name + "[" + i + "]", et, depth);
            if (ft.IsArray) list[i] = made; else list.Add(made);
          }
          f.SetValue(c, list);
        }
        else if (IsEngineType(ft) && f.GetValue(c) == null)
        {
          if (isRoot && ft == typeof(Animator)) continue;
          f.SetValue(c, Make(c, f.Name, ft, depth));
        }
      }
    }

    private static bool IsEngineType(Type t)
    {
      return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component));
    }

    private static object Make(Component owner, string childName, Type type, int depth)
    {
      var child = new GameObject(childName);
      child.transform.SetParent(owner.transform, false);
      if (type == typeof(GameObject)) return child;
      if (typeof(Transform).IsAssignableFrom(type)) return child.transform;
      var comp = child.AddComponent(type);
      Fill(comp, null, false, depth + 1);
      return comp;
    }
  }

  /// <summary>Object.Instantiate: copies the object, its components and its children. New components are
  /// constructed (so their own initial values are fresh) and get the serialized field values of the original;
  /// arrays, lists and [Serializable] classes are copied, references to objects inside the copied tree point at
  /// the copies. Awake/OnEnable run once the whole copy is made and parented.</summary>
  internal static class Cloner
  {
    internal static GameObject Instantiate(GameObject original, Transform parent)
    {
      if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
      var map = new Dictionary<Object, Object>();
      var pairs = new List<(Component, Component)>();
      GameObject copy;
      Engine.s_Building++;
      try
      {
        copy = CopyTree(original, map, pairs);
        copy.name = original.name + "(Clone)";
        foreach (var (from, to) in pairs)
          foreach (var f in Serialized.Fields(from.GetType()))
            if (Copyable(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        if (parent != null) copy.transform.SetParent(parent, false);
      }
      finally { Engine.s_Building--; }
      Engine.SyncTree(copy);
      return copy;
    }

    private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
    {
      var dst = new GameObject(src.name);
      map[src] = dst;
      var st = (RectTransform)src.transform;
      var dt = (RectTransform)dst.transform;
      dt.localPosition = st.localPosition;
      dt.sizeDelta = st.sizeDelta;
      dt.pivot = st.pivot;
      map[st] = dt;
      foreach (var c in src.m_Components)
      {
        if (c is Transform) continue;
        var nc = Engine.NewComponent(dst, c.GetType());
        map[c] = nc;
        pairs.Add((c, nc));
      }
      if (!src.activeSelf) dst.SetActive(false);
      foreach (var child in src.transform.m_Children)
        CopyTree(child.gameObject, map, pairs).transform.SetParent(dt, false);
      return dst;
    }

    /// <summary>Types a serialized field can hold: values, strings, engine objects, arrays/lists of these and
    /// [Serializable] classes (not delegates, interfaces, object or dictionaries).</summary>
    private static bool Copyable(Type t)
    {
      if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
      var et = Serialized.ElementType(t);
      if (et != null) return Copyable(et);
      return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(object)
        && !typeof(IDictionary).IsAssignableFrom(t);
    }

    private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
    {
      if (v == null || depth > 8) return v;
      if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
      var t = v.GetType();
      if (t.IsValueType || v is string) return v;
      var et = Serialized.ElementType(t);
      if (et != null)
      {
        var src = (IList)v;
        IList list = t.IsArray ? Array.CreateInstance(et, src.Count) : (IList)Activator.CreateInstance(t);
        for (int i = 0; i < src.Count; i++)
          if (t.IsArray) list[i] = CopyValue(src[i], map, depth + 1); else list.Add(CopyValue(src[i], map, depth + 1));
        return list;
      }
      var copy = Activator.CreateInstance(t, true);
      foreach (var f in Serialized.Fields(t))
        if (Copyable(f.FieldType)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
      return copy;
    }
  }
}
