// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and in playerprefs.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    // The file lives under Application.persistentDataPath; it is read on first use (and again when
    // that path changes) and written on every Set/Delete and on Save.
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.json";
        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Values;
        private static string s_Folder;

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v = Get(key);
            return v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v = Get(key);
            return v is float ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key) as string ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static bool HasKey(string key)
        {
            return Get(key) != null;
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (Values().Remove(key ?? ""))
                {
                    Write();
                }
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values().Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                Values();
                Write();
            }
        }

        private static object Get(string key)
        {
            lock (s_Lock)
            {
                object v;
                return Values().TryGetValue(key ?? "", out v) ? v : null;
            }
        }

        private static void Set(string key, object value)
        {
            lock (s_Lock)
            {
                Values()[key ?? ""] = value;
                Write();
            }
        }

        private static Dictionary<string, object> Values()
        {
            // Unity keeps these values in a store of the platform, such as the registry on Windows
            // or a plist on macOS, rather than in a file under persistentDataPath; here the file
            // is the store, and a change of that path drops the loaded values and reads the file
            // in the new folder instead.
            string folder = Application.persistentDataPath;
            if (s_Values == null || s_Folder != folder)
            {
                s_Folder = folder;
                s_Values = Read(Path.Combine(folder, FileName));
            }
            return s_Values;
        }

        // Format: { "key": {"int": 1} | {"float": 0.5} | {"string": "text"}, ... }
        private static Dictionary<string, object> Read(string path)
        {
            var values = new Dictionary<string, object>(StringComparer.Ordinal);
            if (!File.Exists(path))
            {
                return values;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
                    {
                        foreach (JsonProperty typed in entry.Value.EnumerateObject())
                        {
                            JsonElement v = typed.Value;
                            if (typed.Name == "int")
                            {
                                values[entry.Name] = v.GetInt32();
                            }
                            else if (typed.Name == "float")
                            {
                                values[entry.Name] = v.ValueKind == JsonValueKind.Number
                                    ? v.GetSingle()
                                    : float.Parse(v.GetString(), CultureInfo.InvariantCulture);
                            }
                            else if (typed.Name == "string")
                            {
                                values[entry.Name] = v.GetString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
            }
            return values;
        }

        private static void Write()
        {
            string path = Path.Combine(s_Folder, FileName);
            try
            {
                Directory.CreateDirectory(s_Folder);
                string temp = path + ".tmp";
                using (var stream = new FileStream(temp, FileMode.Create, FileAccess.Write))
                using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    writer.WriteStartObject();
                    foreach (KeyValuePair<string, object> pair in s_Values)
                    {
                        writer.WriteStartObject(pair.Key);
                        if (pair.Value is int)
                        {
                            writer.WriteNumber("int", (int)pair.Value);
                        }
                        else if (pair.Value is float)
                        {
                            float f = (float)pair.Value;
                            if (float.IsFinite(f))
                            {
                                writer.WriteNumber("float", f);
                            }
                            else
                            {
                                writer.WriteString("float", f.ToString(CultureInfo.InvariantCulture));
                            }
                        }
                        else
                        {
                            writer.WriteString("string", (string)pair.Value);
                        }
                        writer.WriteEndObject();
                    }
                    writer.WriteEndObject();
                }
                File.Move(temp, path, true);
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: could not write " + path + ": " + e.Message);
            }
        }
    }
}
