// Stand-in for the Unity engine: the reader of view files (Resources/Prefabs/**.txt), the plain-text form of a prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class ViewFile
    {
        private sealed class Assignment
        {
            public Component target;
            public string key;
            public string raw;
            public int line;
        }

        // Builds the template tree (inactive as a prefab asset, no lifecycle), then sets the field values, so that
        // paths may name objects further down the file.
        internal static GameObject Parse(string text, string path)
        {
            GameObject root = null;
            List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
            List<Assignment> assignments = new List<Assignment>();
            string[] lines = text.Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].TrimEnd('\r');
                string content = line.TrimStart(' ');
                if (content.Trim().Length == 0 || content.StartsWith("#"))
                {
                    continue;
                }
                string where = path + ":" + (n + 1);
                int depth = (line.Length - content.Length) / 2;
                bool inactive = content.StartsWith("!");
                if (inactive)
                {
                    content = content.Substring(1);
                }
                int colon = IndexOfUnescaped(content, ':');
                string name = Unescape((colon < 0 ? content : content.Substring(0, colon)).Trim());
                string components = colon < 0 ? string.Empty : content.Substring(colon + 1);
                GameObject go;
                if (root == null)
                {
                    go = new GameObject(name, true);
                    root = go;
                    depth = 0;
                }
                else
                {
                    if (depth < 1)
                    {
                        Debug.LogWarning(where + ": a view file has one root; " + name + " is put under it");
                        depth = 1;
                    }
                    while (stack.Count > 0 && stack[stack.Count - 1].Key >= depth)
                    {
                        stack.RemoveAt(stack.Count - 1);
                    }
                    GameObject parent = stack.Count > 0 ? stack[stack.Count - 1].Value : root;
                    go = new GameObject(name, false);
                    go.transform.Attach(parent.transform);
                }
                go.SetActiveSelfRaw(!inactive);
                stack.Add(new KeyValuePair<int, GameObject>(depth, go));
                foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> spec in ParseComponents(components, where))
                {
                    Type type = Engine.FindComponentType(spec.Key);
                    if (type == null)
                    {
                        Debug.LogWarning(where + ": no component type " + spec.Key);
                        continue;
                    }
                    Component c = type == typeof(Transform) ? go.transform : go.AddComponentRaw(type);
                    foreach (KeyValuePair<string, string> arg in spec.Value)
                    {
                        Assignment a = new Assignment();
                        a.target = c;
                        a.key = arg.Key;
                        a.raw = arg.Value;
                        a.line = n + 1;
                        assignments.Add(a);
                    }
                }
            }
            if (root == null)
            {
                Debug.LogWarning(path + ": empty view file");
                return null;
            }
            foreach (Assignment a in assignments)
            {
                Assign(a, root, path + ":" + a.line);
            }
            return root;
        }

        // "A, B(x=1, y=a b), C" → (A, []), (B, [(x, 1), (y, a b)]), (C, []). Values keep their escapes.
        private static List<KeyValuePair<string, List<KeyValuePair<string, string>>>> ParseComponents(string s, string where)
        {
            List<KeyValuePair<string, List<KeyValuePair<string, string>>>> specs = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();
            int i = 0;
            while (i < s.Length)
            {
                while (i < s.Length && (s[i] == ' ' || s[i] == ',' || s[i] == '\t'))
                {
                    i++;
                }
                if (i >= s.Length)
                {
                    break;
                }
                int start = i;
                while (i < s.Length && s[i] != '(' && s[i] != ',')
                {
                    i++;
                }
                string typeName = s.Substring(start, i - start).Trim();
                List<string> tokens = new List<string>();
                if (i < s.Length && s[i] == '(')
                {
                    i++;
                    int brackets = 0;
                    bool closed = false;
                    StringBuilder token = new StringBuilder();
                    while (i < s.Length)
                    {
                        char ch = s[i];
                        if (ch == '\\' && i + 1 < s.Length)
                        {
                            token.Append(ch).Append(s[i + 1]);
                            i += 2;
                            continue;
                        }
                        i++;
                        if (ch == '[' || ch == '{')
                        {
                            brackets++;
                        }
                        else if ((ch == ']' || ch == '}') && brackets > 0)
                        {
                            brackets--;
                        }
                        else if (brackets == 0 && ch == ',')
                        {
                            tokens.Add(token.ToString());
                            token.Clear();
                            continue;
                        }
                        else if (brackets == 0 && ch == ')')
                        {
                            closed = true;
                            break;
                        }
                        token.Append(ch);
                    }
                    tokens.Add(token.ToString());
                    if (!closed)
                    {
                        Debug.LogWarning(where + ": missing ')' after the values of " + typeName);
                    }
                }
                specs.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(typeName, Group(tokens, where)));
            }
            return specs;
        }

        // A token "name=value" starts a value; a token without one continues the previous value (x,y,z, or text
        // with a comma).
        private static List<KeyValuePair<string, string>> Group(List<string> tokens, string where)
        {
            List<KeyValuePair<string, string>> args = new List<KeyValuePair<string, string>>();
            foreach (string token in tokens)
            {
                int eq = IndexOfUnescaped(token, '=');
                string key = eq > 0 ? token.Substring(0, eq).Trim() : null;
                if (key != null && IsIdentifier(key))
                {
                    args.Add(new KeyValuePair<string, string>(key, token.Substring(eq + 1)));
                }
                else if (args.Count > 0)
                {
                    KeyValuePair<string, string> last = args[args.Count - 1];
                    args[args.Count - 1] = new KeyValuePair<string, string>(last.Key, last.Value + "," + token);
                }
                else if (token.Trim().Length > 0)
                {
                    Debug.LogWarning(where + ": value without a name: " + token.Trim());
                }
            }
            return args;
        }

        private static bool IsIdentifier(string s)
        {
            if (s.Length == 0 || !(char.IsLetter(s[0]) || s[0] == '_'))
            {
                return false;
            }
            foreach (char c in s)
            {
                if (!(char.IsLetterOrDigit(c) || c == '_'))
                {
                    return false;
                }
            }
            return true;
        }

        private static void Assign(Assignment a, GameObject root, string where)
        {
            Type memberType;
            FieldInfo field;
            PropertyInfo property;
            if (!FindMember(a.target.GetType(), a.key, out field, out property))
            {
                Debug.LogWarning(where + ": " + a.target.GetType().Name + " has no field or settable property " + a.key);
                return;
            }
            memberType = field != null ? field.FieldType : property.PropertyType;
            object value;
            try
            {
                value = ParseValue(a.raw, memberType, root);
            }
            catch (Exception e)
            {
                Debug.LogWarning(where + ": " + a.target.GetType().Name + "." + a.key + " = " + a.raw.Trim() + ": " + e.Message);
                return;
            }
            try
            {
                if (field != null)
                {
                    field.SetValue(a.target, value);
                }
                else
                {
                    // A settable property is written through its setter here, so the setter's code
                    // runs while the file is read; Unity's serializer restores only fields and
                    // never calls property setters.
                    property.SetValue(a.target, value);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // A public field, a [SerializeField] field, or a public settable property.
        private static bool FindMember(Type type, string key, out FieldInfo field, out PropertyInfo property)
        {
            field = null;
            property = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(key, flags);
                if (f != null && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                {
                    field = f;
                    return true;
                }
                foreach (PropertyInfo p in t.GetProperties(flags))
                {
                    if (p.Name == key && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                    {
                        property = p;
                        return true;
                    }
                }
            }
            return false;
        }

        private static object ParseValue(string raw, Type type, GameObject root)
        {
            string s = raw.Trim();
            if (type == typeof(string))
            {
                return Unescape(s);
            }
            Type element = ElementType(type);
            if (element != null)
            {
                List<string> items = new List<string>();
                if (s.StartsWith("[") && s.EndsWith("]"))
                {
                    items = SplitItems(s.Substring(1, s.Length - 2));
                }
                else if (s.Length > 0)
                {
                    items.Add(s);
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(ParseValue(items[i], element, root), i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in items)
                {
                    list.Add(ParseValue(item, element, root));
                }
                return list;
            }
            if (s.StartsWith("{") && s.EndsWith("}") && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false))
            {
                // A [Serializable] plain class: {field=value; field=value}.
                object plain = Activator.CreateInstance(type);
                foreach (string item in SplitItems(s.Substring(1, s.Length - 2)))
                {
                    int eq = item.IndexOf('=');
                    if (eq < 0)
                    {
                        continue;
                    }
                    // Any instance field of the plain class may be named here, including a private
                    // field without [SerializeField], whereas Unity's serializer restores only the
                    // public and [SerializeField] fields of a [Serializable] class.
                    System.Reflection.FieldInfo field = type.GetField(item.Substring(0, eq).Trim(), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                    if (field == null)
                    {
                        throw new FormatException(type.Name + " has no field " + item.Substring(0, eq).Trim());
                    }
                    field.SetValue(plain, ParseValue(item.Substring(eq + 1), field.FieldType, root));
                }
                return plain;
            }
            // A reference-typed member may be set to null here, unlike Unity's serializer, which
            // fills a plain [Serializable] class, array or list field with an instance rather than
            // leaving it null (outside [SerializeReference]).
            if (s == "null" && !type.IsValueType)
            {
                return null;
            }
            string u = Unescape(s);
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type.IsEnum)
            {
                return Enum.Parse(type, u, true);
            }
            if (type == typeof(bool))
            {
                return u == "1" || (u != "0" && bool.Parse(u));
            }
            if (type == typeof(int)) return int.Parse(u, inv);
            if (type == typeof(long)) return long.Parse(u, inv);
            if (type == typeof(float)) return float.Parse(u, inv);
            if (type == typeof(double)) return double.Parse(u, inv);
            if (type == typeof(short)) return short.Parse(u, inv);
            if (type == typeof(byte)) return byte.Parse(u, inv);
            if (type == typeof(Vector2))
            {
                float[] f = Floats(u, 2, 2);
                return new Vector2(f[0], f[1]);
            }
            if (type == typeof(Vector3))
            {
                float[] f = Floats(u, 2, 3);
                return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
            }
            if (type == typeof(Vector4))
            {
                float[] f = Floats(u, 4, 4);
                return new Vector4(f[0], f[1], f[2], f[3]);
            }
            if (type == typeof(Rect))
            {
                float[] f = Floats(u, 4, 4);
                return new Rect(f[0], f[1], f[2], f[3]);
            }
            if (type == typeof(Color))
            {
                float[] f = Floats(u, 3, 4);
                return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
            }
            if (type == typeof(Quaternion))
            {
                float[] f = Floats(u, 3, 4);
                return f.Length == 3 ? Quaternion.Euler(f[0], f[1], f[2]) : new Quaternion(f[0], f[1], f[2], f[3]);
            }
            if (s.StartsWith("@"))
            {
                return LoadAsset(u.Substring(1).Trim(), type);
            }
            if (IndexOfUnescaped(s, '#') >= 0)
            {
                return MakeDelegate(s, type, root);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject go = Resolve(root, u);
                return ObjectOfType(go, type, u);
            }
            throw new FormatException("values of type " + type.Name + " are not read from view files");
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        private static object LoadAsset(string assetPath, Type type)
        {
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Resources.Load(assetPath, typeof(GameObject)) as GameObject;
                if (prefab == null)
                {
                    throw new FormatException("no prefab " + assetPath);
                }
                return ObjectOfType(prefab, type, assetPath);
            }
            Object asset = Resources.Load(assetPath, type);
            if (asset == null)
            {
                throw new FormatException("no " + type.Name + " asset " + assetPath);
            }
            return asset;
        }

        private static Object ObjectOfType(GameObject go, Type type, string what)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component c = go.GetComponent(type);
                if (c == null)
                {
                    throw new FormatException(what + " has no " + type.Name);
                }
                return c;
            }
            throw new FormatException("a path cannot give a " + type.Name);
        }

        // "." (or nothing) is the root; otherwise a path below the root ("a/b"), leading "./" or the root's own name allowed.
        private static GameObject Resolve(GameObject root, string path)
        {
            string p = path.Trim();
            if (p.StartsWith("./"))
            {
                p = p.Substring(2);
            }
            if (p.Length == 0 || p == ".")
            {
                return root;
            }
            Transform t = root.transform.Find(p);
            if ((object)t == null && p.StartsWith(root.name + "/"))
            {
                t = root.transform.Find(p.Substring(root.name.Length + 1));
            }
            if ((object)t == null)
            {
                throw new FormatException("no object at path " + path);
            }
            return t.gameObject;
        }

        // "path#Component.Method": a delegate on that component's method, or an object made with (component, method).
        private static object MakeDelegate(string s, Type type, GameObject root)
        {
            int hash = IndexOfUnescaped(s, '#');
            string path = Unescape(s.Substring(0, hash));
            string rest = Unescape(s.Substring(hash + 1)).Trim();
            // "Method(text)": the text is passed to a method that takes one string.
            string arg = null;
            int open = rest.IndexOf('(');
            if (open > 0 && rest.EndsWith(")"))
            {
                arg = rest.Substring(open + 1, rest.Length - open - 2);
                rest = rest.Substring(0, open);
            }
            int dot = rest.LastIndexOf('.');
            if (dot <= 0)
            {
                throw new FormatException("a delegate value is path#Component.Method");
            }
            string componentName = rest.Substring(0, dot);
            string method = rest.Substring(dot + 1);
            GameObject go = Resolve(root, path);
            Component target = null;
            foreach (Component c in go.components)
            {
                for (Type t = c.GetType(); t != null && target == null; t = t.BaseType)
                {
                    if (t.Name == componentName)
                    {
                        target = c;
                    }
                }
                if (target != null)
                {
                    break;
                }
            }
            if (target == null)
            {
                throw new FormatException(go.name + " has no component " + componentName);
            }
            // Delegate-typed fields and properties are filled here, though Unity's serializer does
            // not store delegates at all.
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                int count = type.GetMethod("Invoke").GetParameters().Length;
                MethodInfo m = FindMethod(target.GetType(), method, count);
                if (m == null)
                {
                    throw new FormatException(componentName + " has no method " + method + " with " + count + " parameters");
                }
                return Delegate.CreateDelegate(type, target, m);
            }
            if (FindMethod(target.GetType(), method, -1) == null)
            {
                throw new FormatException(componentName + " has no method " + method);
            }
            foreach (ConstructorInfo ctor in type.GetConstructors())
            {
                ParameterInfo[] ps = ctor.GetParameters();
                if (arg != null && ps.Length == 3 && ps[2].ParameterType == typeof(string) && ps[0].ParameterType.IsInstanceOfType(target))
                {
                    return ctor.Invoke(new object[] { target, method, arg });
                }
                if (arg == null && ps.Length == 2 && ps[1].ParameterType == typeof(string) && ps[0].ParameterType.IsInstanceOfType(target))
                {
                    return ctor.Invoke(new object[] { target, method });
                }
            }
            throw new FormatException(type.Name + " has no constructor (" + target.GetType().Name + ", string)");
        }

        private static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && (paramCount < 0 || m.GetParameters().Length == paramCount))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        private static float[] Floats(string s, int min, int max)
        {
            string[] parts = s.Split(',');
            if (parts.Length < min || parts.Length > max)
            {
                throw new FormatException("expected " + min + (max > min ? " to " + max : string.Empty) + " numbers");
            }
            float[] f = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                f[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
            }
            return f;
        }

        // "a; [b; c]; d" → a, [b; c], d (escapes kept).
        private static List<string> SplitItems(string s)
        {
            List<string> items = new List<string>();
            if (s.Trim().Length == 0)
            {
                return items;
            }
            int brackets = 0;
            StringBuilder item = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '\\' && i + 1 < s.Length)
                {
                    item.Append(ch).Append(s[i + 1]);
                    i++;
                    continue;
                }
                if (ch == '[' || ch == '{')
                {
                    brackets++;
                }
                else if ((ch == ']' || ch == '}') && brackets > 0)
                {
                    brackets--;
                }
                else if (ch == ';' && brackets == 0)
                {
                    items.Add(item.ToString().Trim());
                    item.Clear();
                    continue;
                }
                item.Append(ch);
            }
            items.Add(item.ToString().Trim());
            return items;
        }

        private static int IndexOfUnescaped(string s, char c)
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\')
                {
                    i++;
                }
                else if (s[i] == c)
                {
                    return i;
                }
            }
            return -1;
        }

        // "\," → ",", "\)" → ")": a backslash keeps the next character as it is; "\n" is a line break.
        private static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0)
            {
                return s;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 'n' ? '\n' : s[i]);
                    continue;
                }
                sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
