// Stand-in for the NCMB (mobile backend) SDK's NCMBObject. This is a stand-in, not the SDK: it
// saves into the stand-in data store (see NCMBStore.cs) instead of the network service.
using System;
using System.Collections.Generic;

namespace NCMB
{
    public class NCMBObject
    {
        private readonly string className;
        private string objectId;
        private readonly Dictionary<string, object> fields;

        public NCMBObject(string className)
        {
            this.className = className;
            fields = new Dictionary<string, object>();
        }

        internal NCMBObject(string className, Dictionary<string, object> stored)
        {
            this.className = className;
            objectId = (string)stored["objectId"];
            fields = stored;
            fields.Remove("objectId");
        }

        public object this[string key]
        {
            get { return fields[key]; }
            set { fields[key] = value; }
        }

        internal object GetOrNull(string key)
        {
            object value;
            fields.TryGetValue(key, out value);
            return value;
        }

        internal bool Has(string key)
        {
            return fields.ContainsKey(key);
        }

        // Creates the object in the store, or updates it when it came from there. With no
        // callback, a store that cannot be read leaves the object unsaved.
        public void SaveAsync()
        {
            Dictionary<string, List<Dictionary<string, object>>> store;
            try {
                store = NCMBStore.Load();
            }
            catch (NCMBException) {
                return;
            }
            if (objectId == null) {
                objectId = Guid.NewGuid().ToString("N").Substring(0, 16);
            }
            var row = new Dictionary<string, object>(fields);
            row["objectId"] = objectId;

            List<Dictionary<string, object>> objects;
            if (!store.TryGetValue(className, out objects)) {
                objects = new List<Dictionary<string, object>>();
                store[className] = objects;
            }
            int index = objects.FindIndex(o => (o["objectId"] as string) == objectId);
            if (index >= 0) {
                objects[index] = row;
            } else {
                objects.Add(row);
            }
            NCMBStore.Write(store);
        }
    }
}
