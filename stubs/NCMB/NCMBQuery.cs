// Stand-in for the NCMB (mobile backend) SDK's NCMBQuery. This is a stand-in, not the SDK: the
// filtering, ordering and limiting that the server does are done here over the stand-in data
// store (see NCMBStore.cs). The callback is called before FindAsync returns.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NCMB
{
    public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);

    public class NCMBQuery<T> where T : NCMBObject
    {
        private readonly string className;
        private readonly List<Func<NCMBObject, bool>> conditions = new List<Func<NCMBObject, bool>>();
        private string descendingKey;

        // The server's default when no limit is given.
        public int Limit { get; set; } = 100;

        public NCMBQuery(string className)
        {
            this.className = className;
        }

        public NCMBQuery<T> WhereEqualTo(string key, object value)
        {
            return Where(key, value, c => c == 0);
        }

        public NCMBQuery<T> WhereLessThan(string key, object value)
        {
            return Where(key, value, c => c < 0);
        }

        public NCMBQuery<T> WhereGreaterThan(string key, object value)
        {
            return Where(key, value, c => c > 0);
        }

        private NCMBQuery<T> Where(string key, object value, Func<int, bool> test)
        {
            object wanted = NCMBStore.RoundTrip(value);
            conditions.Add(o => {
                if (!o.Has(key)) {
                    return false;
                }
                int? c = NCMBStore.Compare(o.GetOrNull(key), wanted);
                return c.HasValue && test(c.Value);
            });
            return this;
        }

        public NCMBQuery<T> OrderByDescending(string key)
        {
            descendingKey = key;
            return this;
        }

        public void FindAsync(NCMBQueryCallback<T> callback)
        {
            Dictionary<string, List<Dictionary<string, object>>> store;
            try {
                store = NCMBStore.Load();
            }
            catch (NCMBException e) {
                callback(null, e);
                return;
            }
            List<Dictionary<string, object>> stored;
            if (!store.TryGetValue(className, out stored)) {
                stored = new List<Dictionary<string, object>>();
            }
            IEnumerable<NCMBObject> found = stored.Select(s => new NCMBObject(className, s));
            foreach (var condition in conditions) {
                found = found.Where(condition);
            }
            if (descendingKey != null) {
                found = found.OrderByDescending(o => o, Comparer<NCMBObject>.Create(CompareByKey));
            }
            callback(found.Take(Limit).Select(o => (T)o).ToList(), null);
        }

        // Objects without the key sort lowest, as the server does with missing values.
        private int CompareByKey(NCMBObject a, NCMBObject b)
        {
            if (!a.Has(descendingKey) || !b.Has(descendingKey)) {
                return a.Has(descendingKey).CompareTo(b.Has(descendingKey));
            }
            return NCMBStore.Compare(a.GetOrNull(descendingKey), b.GetOrNull(descendingKey)) ?? 0;
        }
    }
}
