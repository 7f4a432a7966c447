// Stand-in for the Unity engine (UnityEngine): placeholder prefabs, their description files and their answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    // Art is not shipped, so a prefab is a blank placeholder named after it, with a RectTransform.
    // A description file "<name>.prefab" in the bundle folder may give it components and array sizes:
    //   {"components": {"": ["RatingSuggest"], "bg/1": ["GameRewardItem"]}, "arrays": {"RatingSuggest.toggles": 3}}
    // "components" maps a path in the prefab ("" = the root, "a/b" = children made as needed) to
    // component type names (full or simple name, looked up in the loaded assemblies). They are added
    // without messages: a prefab is not live. Then each unset serialized field of those components
    // (public or [SerializeField], not static, readonly or [NonSerialized], declared on the game's own
    // classes) whose type is GameObject, Transform, RectTransform, a concrete engine component or a
    // concrete MonoBehaviour of the game's own (whose fields are then filled the same way, a few levels
    // deep) gets a blank child named after the field (a child of that name is reused) holding it, or
    // a blank Sprite named after it;
    // arrays and List<T> of those get "arrays"["Type.field"] elements (default 0), children
    // "<field>0", "<field>1", ... A field held elsewhere is pointed at by "refs": {"Type.field": "path"};
    // a ref of null leaves the field unset (None in the prefab), with no placeholder.
    // "inactive": ["path", ...] names the objects that are saved inactive (made as needed).
    // Every object of a placeholder prefab, of its instances and every child made on demand is marked:
    // Transform.Find makes a missing path as blank children, and GetComponent (not GetComponents or the
    // InChildren/InParent forms) adds a missing concrete engine component blank, with Awake/OnEnable
    // when the object is live, as AddComponent does. Objects made with new GameObject are not marked.
    internal static class Placeholders
    {
        // The assemblies of the engine stand-in: their components are "engine components".
        private static readonly string[] s_StandInAssemblies = { "UnityEngine", "UnityEngine.UI", "TextMeshPro" };

        private static readonly Dictionary<string, Type> s_ResolvedTypes = new Dictionary<string, Type>(StringComparer.Ordinal);

        internal static bool IsStandInType(Type type)
        {
            return Array.IndexOf(s_StandInAssemblies, type.Assembly.GetName().Name) >= 0;
        }

        // A concrete engine component that can be added blank.
        internal static bool CanAnswer(Type type)
        {
            return type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && !type.ContainsGenericParameters && type != typeof(Component) && type != typeof(Behaviour)
                && type != typeof(MonoBehaviour) && type != typeof(Transform) && IsStandInType(type);
        }

        // GetComponent's answer on a placeholder object when it has no such component.
        internal static Component Answer(GameObject go, Type type)
        {
            if (!CanAnswer(type) || go.m_Destroyed || go.m_Destroying)
            {
                return null;
            }
            if (type == typeof(RectTransform))
            {
                return go.EnsureRectTransform();
            }
            return go.AddComponent(type);
        }

        internal static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name, true, true);
            prefab.m_Placeholder = true;
            return prefab;
        }

        // A blank marked child with a RectTransform, last under the parent.
        internal static GameObject CreateChild(Transform parent, string name)
        {
            var child = new GameObject(name, true, true);
            child.m_Placeholder = true;
            child.m_Transform.m_Parent = parent;
            parent.m_Children.Add(child.m_Transform);
            return child;
        }

        private static GameObject FindChild(GameObject parent, string name)
        {
            foreach (Transform child in parent.m_Transform.m_Children)
            {
                if (child.m_GameObject.name == name)
                {
                    return child.m_GameObject;
                }
            }
            return null;
        }

        // ---- description files ----

        internal static void ApplyDescription(GameObject prefab, string json, string file)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json, new JsonDocumentOptions
                {
                    CommentHandling = JsonCommentHandling.Skip,
                    AllowTrailingCommas = true,
                });
            }
            catch (JsonException e)
            {
                Debug.LogError("Prefab description '" + file + "' is not valid JSON: " + e.Message);
                return;
            }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    Debug.LogError("Prefab description '" + file + "' is not a JSON object.");
                    return;
                }
                var arrays = new Dictionary<string, int>(StringComparer.Ordinal);
                JsonElement element;
                if (doc.RootElement.TryGetProperty("arrays", out element) && element.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        int n;
                        if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out n) && n >= 0)
                        {
                            arrays[p.Name] = n;
                        }
                        else
                        {
                            Debug.LogError("Prefab description '" + file + "': arrays." + p.Name + " is not a size.");
                        }
                    }
                }

                var created = new List<Component>();
                if (doc.RootElement.TryGetProperty("components", out element) && element.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        GameObject node = MakePath(prefab, p.Name);
                        if (p.Value.ValueKind == JsonValueKind.String)
                        {
                            AddDescribed(node, p.Value.GetString(), p.Name, file, created);
                        }
                        else if (p.Value.ValueKind == JsonValueKind.Array)
                        {
                            foreach (JsonElement name in p.Value.EnumerateArray())
                            {
                                AddDescribed(node, name.ValueKind == JsonValueKind.String ? name.GetString() : name.ToString(), p.Name, file, created);
                            }
                        }
                        else
                        {
                            Debug.LogError("Prefab description '" + file + "': components of '" + p.Name + "' is not a list of type names.");
                        }
                    }
                }
                var unset = new HashSet<FieldInfo>();
                if (doc.RootElement.TryGetProperty("refs", out element) && element.ValueKind == JsonValueKind.Object)
                {
                    foreach (JsonProperty p in element.EnumerateObject())
                    {
                        SetRef(prefab, created, p.Name, p.Value.GetString(), file, unset);
                    }
                }
                foreach (Component c in created)
                {
                    FillFields(c, arrays, unset);
                }
                if (doc.RootElement.TryGetProperty("inactive", out element) && element.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement path in element.EnumerateArray())
                    {
                        MakePath(prefab, path.GetString()).m_ActiveSelf = false;
                    }
                }
            }
        }

        // "Type.field": "path": the field of each described component of that type points at the
        // object at the path (for a field held elsewhere than a direct child named after it), or,
        // with no path, is left unset.
        private static void SetRef(GameObject prefab, List<Component> created, string typeField, string path, string file, HashSet<FieldInfo> unset)
        {
            int dot = typeField.LastIndexOf('.');
            string typeName = dot < 0 ? "" : typeField.Substring(0, dot);
            List<Component> owners = created.FindAll(c => c.GetType().Name == typeName || c.GetType().FullName == typeName);
            FieldInfo field = owners.Count == 0 ? null : owners[0].GetType().GetField(typeField.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null)
            {
                Debug.LogError("Prefab description '" + file + "': refs." + typeField + " names no field of a described component.");
                return;
            }
            if (path == null)
            {
                unset.Add(field);
                return;
            }
            GameObject target = MakePath(prefab, path);
            object value = field.FieldType == typeof(GameObject) ? target
                : field.FieldType == typeof(Transform) ? (object)target.m_Transform
                : target.FindComponent(field.FieldType);
            foreach (Component owner in owners)
            {
                field.SetValue(owner, value);
            }
        }

        private static GameObject MakePath(GameObject root, string path)
        {
            GameObject node = root;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                node = FindChild(node, part) ?? CreateChild(node.m_Transform, part);
            }
            return node;
        }

        private static void AddDescribed(GameObject node, string typeName, string path, string file, List<Component> created)
        {
            Type type = ResolveType(typeName);
            if (type == null)
            {
                Debug.LogError("Prefab description '" + file + "': unknown component type '" + typeName + "' (at '" + path + "').");
                return;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform))
                {
                    node.EnsureRectTransform();
                }
                return;
            }
            Component c = node.AddComponent(type);
            if (c != null)
            {
                created.Add(c);
            }
        }

        // By full name, then by simple name, among the component types of the loaded assemblies
        // (and of the engine stand-in's, loaded for it when needed).
        private static Type ResolveType(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Type found;
            if (s_ResolvedTypes.TryGetValue(name, out found))
            {
                return found;
            }
            found = Search(name);
            if (found == null)
            {
                foreach (string assembly in s_StandInAssemblies)
                {
                    try
                    {
                        Assembly.Load(new AssemblyName(assembly));
                    }
                    catch (Exception)
                    {
                        // not beside the program: its types are not asked for
                    }
                }
                found = Search(name);
            }
            if (found != null)
            {
                s_ResolvedTypes[name] = found;
            }
            return found;
        }

        private static Type Search(string name)
        {
            // Assemblies load when first used: load those the loaded ones reference, so that a
            // component type named before any of its code ran is found.
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (ReferencesEngine(loaded))
                {
                    foreach (AssemblyName referenced in loaded.GetReferencedAssemblies())
                    {
                        try
                        {
                            Assembly.Load(referenced);
                        }
                        catch (Exception)
                        {
                            // Not shipped beside the program; its types are not wanted here.
                        }
                    }
                }
            }
            var assemblies = new List<Assembly>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly == typeof(Component).Assembly || ReferencesEngine(assembly))
                {
                    assemblies.Add(assembly);
                }
            }
            foreach (Assembly assembly in assemblies)
            {
                Type t = assembly.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                {
                    return t;
                }
            }
            var matches = new List<Type>();
            foreach (Assembly assembly in assemblies)
            {
                foreach (Type t in TypesOf(assembly))
                {
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                    {
                        matches.Add(t);
                    }
                }
            }
            if (matches.Count > 1)
            {
                Debug.LogWarning("Prefab descriptions: '" + name + "' names " + matches.Count + " component types; taking " + matches[0].FullName + ".");
            }
            return matches.Count > 0 ? matches[0] : null;
        }

        private static bool ReferencesEngine(Assembly assembly)
        {
            try
            {
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    if (reference.Name.StartsWith("UnityEngine", StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // dynamic or unreadable: not one of ours
            }
            return false;
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                var types = new List<Type>();
                foreach (Type t in e.Types)
                {
                    if (t != null)
                    {
                        types.Add(t);
                    }
                }
                return types;
            }
            catch (Exception)
            {
                return new Type[0];
            }
        }

        // ---- serialized-field placeholders ----

        private const BindingFlags InstanceFields =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Fields of the game's own component types get placeholders too (a full prefab would have
        // them wired), and their fields in turn, a few levels deep.
        private const int MaxDepth = 3;

        private static bool IsPlaceholderType(Type type)
        {
            return type == typeof(GameObject) || type == typeof(Transform) || type == typeof(Sprite) || CanAnswer(type)
                || IsGameComponent(type);
        }

        private static bool IsGameComponent(Type type)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters
                && !IsStandInType(type);
        }

        private static void FillFields(Component c, Dictionary<string, int> arrays, HashSet<FieldInfo> unset, int depth = 0)
        {
            GameObject go = c.m_GameObject;
            if (go == null || go.m_Destroyed)
            {
                return;
            }
            for (Type t = c.GetType(); t != null && !IsStandInType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)
                        || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || (unset != null && unset.Contains(f)))
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    object value = f.GetValue(c);
                    if (ft == typeof(AnimationCurve))
                    {
                        // Unity never leaves a serialized curve null: an unset one is empty.
                        if (value == null)
                        {
                            f.SetValue(c, new AnimationCurve());
                        }
                    }
                    else if (IsPlaceholderType(ft))
                    {
                        if (value == null)
                        {
                            f.SetValue(c, MakeFieldPlaceholder(go, f.Name, ft, arrays, depth));
                        }
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1 && IsPlaceholderType(ft.GetElementType()))
                    {
                        Array current = value as Array;
                        if (current == null || current.Length == 0)
                        {
                            Type element = ft.GetElementType();
                            int size = SizeOf(c, t, f, arrays);
                            Array array = Array.CreateInstance(element, size);
                            for (int i = 0; i < size; i++)
                            {
                                array.SetValue(MakeFieldPlaceholder(go, f.Name + i, element, arrays, depth), i);
                            }
                            f.SetValue(c, array);
                        }
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)
                        && IsPlaceholderType(ft.GetGenericArguments()[0]))
                    {
                        IList current = value as IList;
                        if (current == null || current.Count == 0)
                        {
                            Type element = ft.GetGenericArguments()[0];
                            int size = SizeOf(c, t, f, arrays);
                            IList list = current ?? (IList)Activator.CreateInstance(ft);
                            for (int i = 0; i < size; i++)
                            {
                                list.Add(MakeFieldPlaceholder(go, f.Name + i, element, arrays, depth));
                            }
                            f.SetValue(c, list);
                        }
                    }
                }
            }
        }

        // "Type.field" by the component's simple or full type name, or the declaring type's name.
        private static int SizeOf(Component c, Type declaring, FieldInfo f, Dictionary<string, int> arrays)
        {
            int n;
            if (arrays.TryGetValue(c.GetType().Name + "." + f.Name, out n)
                || arrays.TryGetValue(c.GetType().FullName + "." + f.Name, out n)
                || arrays.TryGetValue(declaring.Name + "." + f.Name, out n))
            {
                return n;
            }
            return 0;
        }

        private static object MakeFieldPlaceholder(GameObject owner, string name, Type type, Dictionary<string, int> arrays, int depth)
        {
            if (type == typeof(Sprite))
            {
                return new Sprite(name, new Texture2D(0, 0));
            }
            GameObject child = FindChild(owner, name) ?? CreateChild(owner.m_Transform, name);
            if (type == typeof(GameObject))
            {
                return child;
            }
            if (type == typeof(RectTransform))
            {
                return child.EnsureRectTransform();
            }
            if (type == typeof(Transform))
            {
                return child.m_Transform;
            }
            Component found = child.FindComponent(type);
            if (found != null)
            {
                return found;
            }
            if (IsGameComponent(type) && depth >= MaxDepth)
            {
                return null;
            }
            Component added = child.AddComponent(type);
            if (added != null && IsGameComponent(type))
            {
                FillFields(added, arrays, null, depth + 1);
            }
            return added;
        }
    }
}
