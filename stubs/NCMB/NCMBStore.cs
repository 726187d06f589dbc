// Stand-in for the NCMB (mobile backend) data store server. This is a stand-in, not the
// service: the objects of every class are kept in one JSON file,
// <Application.persistentDataPath>/ncmb_store.json, as { className: [ { objectId, fields.. } ] },
// so what one run saves the next one finds. Values read back are as after the network's JSON
// round trip: arrays as ArrayList, objects as Dictionary<string, object>, integers as long,
// fractions as double, strings as string.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace NCMB
{
    internal static class NCMBStore
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "ncmb_store.json"); }
        }

        // All objects by class name; throws NCMBException when the file cannot be read.
        public static Dictionary<string, List<Dictionary<string, object>>> Load()
        {
            var store = new Dictionary<string, List<Dictionary<string, object>>>();
            if (!File.Exists(FilePath)) {
                return store;
            }
            try {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath))) {
                    foreach (JsonProperty cls in doc.RootElement.EnumerateObject()) {
                        var objects = new List<Dictionary<string, object>>();
                        foreach (JsonElement obj in cls.Value.EnumerateArray()) {
                            objects.Add((Dictionary<string, object>)FromJson(obj));
                        }
                        store[cls.Name] = objects;
                    }
                }
            }
            catch (Exception ex) {
                throw new NCMBException("the data store could not be read: " + ex.Message, ex);
            }
            return store;
        }

        public static void Write(Dictionary<string, List<Dictionary<string, object>>> store)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        // A value as it comes back from the server.
        public static object RoundTrip(object value)
        {
            return FromJson(JsonSerializer.SerializeToElement<object>(value));
        }

        private static object FromJson(JsonElement e)
        {
            switch (e.ValueKind) {
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) {
                    list.Add(FromJson(item));
                }
                return list;
            case JsonValueKind.Object:
                var dict = new Dictionary<string, object>();
                foreach (JsonProperty p in e.EnumerateObject()) {
                    dict[p.Name] = FromJson(p.Value);
                }
                return dict;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                long l;
                if (e.TryGetInt64(out l)) {
                    return l;
                }
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
            }
        }

        // Order of two stored values: numeric when both are numbers, ordinal when both are
        // strings; null when they cannot be ordered (equal values still give 0).
        public static int? Compare(object a, object b)
        {
            if (a is long && b is long) {
                return ((long)a).CompareTo((long)b);
            }
            if ((a is long || a is double) && (b is long || b is double)) {
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            }
            if (a is string && b is string) {
                return string.CompareOrdinal((string)a, (string)b);
            }
            if (Equals(a, b)) {
                return 0;
            }
            return null;
        }
    }
}
