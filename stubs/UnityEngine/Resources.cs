// Stand-in for the Unity engine: Resources.Load from the Resources folder next to the binaries, the
// assets it makes (TextAsset, Sprite, AudioClip) and the plain-text prefab format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public sealed class TextAsset : Object {
        internal TextAsset() { }

        public string text { get; internal set; }
    }

    public sealed class Sprite : Object {
        internal Sprite() { }
    }

    public sealed class AudioClip : Object {
        internal AudioClip() { }

        /// <summary>
        /// Seconds; 0 for a blank placeholder. Settable, so that a host can give a clip a length.
        /// </summary>
        public float length { get; set; }
    }

    public static class Resources {
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();
        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        /// <summary>
        /// The asset at that path, given without its extension; null when there is no such file. A
        /// GameObject comes from a ".prefab" file, the others from a file of any extension.
        /// </summary>
        public static T Load<T>(string path) where T : Object {
            if (!loaded.TryGetValue((typeof(T), path), out Object asset)) {
                string file = FindFile(path, typeof(T) == typeof(GameObject));
                if (file == null) {
                    return null;
                }
                asset = Make(typeof(T), path, file);
                loaded[(typeof(T), path)] = asset;
            }
            return asset as T;
        }

        static string FindFile(string path, bool prefab) {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (name.Length == 0 || !Directory.Exists(folder)) {
                return null;
            }
            // Any type but GameObject takes the first file of that name in ordinal order, whatever
            // its extension, whereas Unity's Load<T> looks only among assets of the requested
            // type.
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && (!prefab || f.EndsWith(".prefab")));
        }

        static Object Make(Type type, string path, string file) {
            if (type == typeof(GameObject)) {
                return ParsePrefab(File.ReadAllText(file));
            }
            if (type == typeof(TextAsset)) {
                return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            if (type == typeof(Sprite)) {
                // A Sprite or AudioClip is made from the path alone and the file's bytes are never
                // read, unlike Unity, which imports the image or sound into the asset.
                return new Sprite { name = path };
            }
            if (type == typeof(AudioClip)) {
                return new AudioClip { name = path };
            }
            // Any other type gives null here, as if no file were found, where Unity would load an
            // asset of that type.
            return null;
        }

        /// <summary>
        /// One object a line, two spaces of indent a level:
        /// <c>name [#tag] [@x,y,z] [Component[(field=value,...)] ...]</c>. A value that names an
        /// object of the prefab sets a reference to it; others are converted to the member's type.
        /// </summary>
        static GameObject ParsePrefab(string text) {
            List<GameObject> objects = new List<GameObject>();
            List<GameObject> path = new List<GameObject>();
            List<(Component component, string member, string value)> settings = new List<(Component, string, string)>();
            foreach (string line in text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0)) {
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                string[] tokens = line.Trim().Split(' ');
                GameObject go = new GameObject(tokens[0], true);
                path.RemoveRange(depth, path.Count - depth);
                if (depth > 0) {
                    go.transform.Link(path[depth - 1].transform);
                }
                path.Add(go);
                objects.Add(go);
                foreach (string token in tokens.Skip(1)) {
                    if (token[0] == '#') {
                        go.tag = token.Substring(1);
                    } else if (token[0] == '@') {
                        float[] v = token.Substring(1).Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                        go.transform.localPosition = new Vector3(v[0], v[1], v[2]);
                    } else {
                        int open = token.IndexOf('(');
                        Component c = go.AddComponent(ComponentType(open < 0 ? token : token.Substring(0, open)));
                        if (open >= 0) {
                            foreach (string setting in token.Substring(open + 1, token.Length - open - 2).Split(',').Where(s => s.Length > 0)) {
                                int equals = setting.IndexOf('=');
                                settings.Add((c, setting.Substring(0, equals), setting.Substring(equals + 1)));
                            }
                        }
                    }
                }
            }
            foreach ((Component component, string member, string value) in settings) {
                SetMember(component, member, value, objects);
            }
            return objects[0];
        }

        static Type ComponentType(string name) {
            if (!componentTypes.TryGetValue(name, out Type found)) {
                found = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                    .SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                componentTypes[name] = found ?? throw new InvalidOperationException("Prefab: no component type named '" + name + "'.");
            }
            return found;
        }

        static void SetMember(Component component, string member, string value, List<GameObject> objects) {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = component.GetType(); t != null; t = t.BaseType) {
                FieldInfo field = t.GetField(member, flags);
                if (field != null) {
                    field.SetValue(component, Convert(value, field.FieldType, objects));
                    return;
                }
                PropertyInfo property = t.GetProperty(member, flags);
                if (property != null && property.CanWrite) {
                    property.SetValue(component, Convert(value, property.PropertyType, objects));
                    return;
                }
            }
            throw new InvalidOperationException("Prefab: " + component.GetType().Name + " has no member '" + member + "'.");
        }

        static object Convert(string value, Type type, List<GameObject> objects) {
            GameObject named = objects.Find(go => go.name == value);
            if (named != null && type == typeof(GameObject)) {
                return named;
            }
            if (named != null && typeof(Component).IsAssignableFrom(type)) {
                return named.GetComponent(type);
            }
            if (type.IsEnum) {
                return Enum.Parse(type, value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
