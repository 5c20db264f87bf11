// Stand-in for the Android host (shared preferences): one JSON file per name in DataDir/shared_prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.Content;

namespace Android.StandIn
{
    /// <summary>A preferences file: values kept in memory, written to DataDir/shared_prefs/NAME.json on Commit/Apply.</summary>
    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly string file;

        private SharedPreferences(string file)
        {
            this.file = file;
            if (File.Exists(file))
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty property in document.RootElement.EnumerateObject())
                    {
                        values[property.Name] = Read(property.Value);
                    }
                }
            }
        }

        /// <summary>The preferences of that name (one object per name, as Android).</summary>
        public static SharedPreferences Open(string name)
        {
            lock (open)
            {
                if (!open.TryGetValue(name, out SharedPreferences prefs))
                {
                    string folder = Phone.Folder("shared_prefs").AbsolutePath;
                    prefs = new SharedPreferences(Path.Combine(folder, name + ".json"));
                    open[name] = prefs;
                }
                return prefs;
            }
        }

        public bool Contains(string key)
        {
            lock (values)
            {
                return values.ContainsKey(key);
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        public bool GetBoolean(string key, bool defValue)
        {
            object value = Get(key);
            return value is bool b ? b : defValue;
        }

        public int GetInt(string key, int defValue)
        {
            object value = Get(key);
            // Ints, longs and floats are all stored as double, so reading a key with another
            // numeric getter converts silently. Android throws ClassCastException on a type
            // mismatch.
            return value is double d ? (int)d : defValue;
        }

        public long GetLong(string key, long defValue)
        {
            object value = Get(key);
            return value is double d ? (long)d : defValue;
        }

        public float GetFloat(string key, float defValue)
        {
            object value = Get(key);
            return value is double d ? (float)d : defValue;
        }

        public string GetString(string key, string defValue)
        {
            object value = Get(key);
            return value is string s ? s : defValue;
        }

        private object Get(string key)
        {
            lock (values)
            {
                return key != null && values.TryGetValue(key, out object value) ? value : null;
            }
        }

        private static object Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.String:
                    return element.GetString();
                default:
                    return null;
            }
        }

        private void Apply(Dictionary<string, object> changes, List<string> removed, bool clear)
        {
            lock (values)
            {
                if (clear)
                {
                    values.Clear();
                }
                foreach (string key in removed)
                {
                    values.Remove(key);
                }
                foreach (KeyValuePair<string, object> change in changes)
                {
                    values[change.Key] = change.Value;
                }
                File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences owner;
            private readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            private readonly List<string> removed = new List<string>();
            private bool clear;

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            public void Apply()
            {
                // Apply writes the file synchronously, exactly as Commit does. Android's apply
                // returns at once and writes to disk in the background.
                Commit();
            }

            public bool Commit()
            {
                owner.Apply(changes, removed, clear);
                return true;
            }

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                return Put(key, value);
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                return Put(key, (double)value);
            }

            public ISharedPreferencesEditor PutLong(string key, long value)
            {
                return Put(key, (double)value);
            }

            public ISharedPreferencesEditor PutFloat(string key, float value)
            {
                return Put(key, (double)value);
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                if (value == null)
                {
                    return Remove(key);
                }
                return Put(key, value);
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Remove(key);
                removed.Add(key);
                return this;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                removed.Remove(key);
                changes[key] = value;
                return this;
            }
        }
    }
}
