// Stand-in for the NCMB backend SDK's NCMBQuery (NCMB): filters, sorts, cuts to Limit and counts the rows
// of one class in the JSON document store (NCMBStore); callbacks answer on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StubServices;

namespace NCMB
{
	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string className;
		readonly List<Func<Dictionary<string, object>, bool>> where = new List<Func<Dictionary<string, object>, bool>>();
		readonly List<KeyValuePair<string, bool>> order = new List<KeyValuePair<string, bool>>();	// key, descending

		public NCMBQuery(string className)
		{
			this.className = className;
			Limit = 100;	// the server's default page
		}

		public int Limit { get; set; }

		public void WhereEqualTo(string key, object value) { Where(key, value, (v, x) => NCMBStore.Same(v, x)); }
		public void WhereNotEqualTo(string key, object value) { Where(key, value, (v, x) => !NCMBStore.Same(v, x)); }
		public void WhereGreaterThan(string key, object value) { Where(key, value, (v, x) => NCMBStore.Comparable(v, x) && NCMBStore.Compare(v, x) > 0); }
		public void WhereLessThan(string key, object value) { Where(key, value, (v, x) => NCMBStore.Comparable(v, x) && NCMBStore.Compare(v, x) < 0); }
		public void WhereLessThanOrEqualTo(string key, object value) { Where(key, value, (v, x) => NCMBStore.Comparable(v, x) && NCMBStore.Compare(v, x) <= 0); }
		public void WhereContainedIn(string key, IEnumerable values) { Where(key, values, (v, x) => In(v, (ArrayList)x)); }
		public void WhereNotContainedIn(string key, IEnumerable values) { Where(key, values, (v, x) => !In(v, (ArrayList)x)); }

		public void OrderByAscending(string key) { order.Clear(); AddAscendingOrder(key); }
		public void OrderByDescending(string key) { order.Clear(); AddDescendingOrder(key); }
		public void AddAscendingOrder(string key) { order.Add(new KeyValuePair<string, bool>(key, false)); }
		public void AddDescendingOrder(string key) { order.Add(new KeyValuePair<string, bool>(key, true)); }

		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			// OrderBy is stable: rows equal on every key keep their stored order.
			List<T> found = Match().OrderBy(r => r, Comparer<Dictionary<string, object>>.Create((a, b) =>
			{
				foreach (KeyValuePair<string, bool> o in order)
				{
					int c = NCMBStore.Compare(Get(a, o.Key), Get(b, o.Key));
					if (c != 0) return o.Value ? -c : c;
				}
				return 0;
			})).Take(Limit).Select(r => (T)new NCMBObject(className, r)).ToList();
			Later.Run(() => callback(found, null));
		}

		public void CountAsync(NCMBCountCallback callback)
		{
			int count = Match().Count;
			Later.Run(() => callback(count, null));
		}

		// Adds a condition on the row's value for key against the value in stored form.
		void Where(string key, object value, Func<object, object, bool> test)
		{
			object x = NCMBStore.Normalize(value);
			where.Add(row => test(Get(row, key), x));
		}

		// The rows that pass every condition, in stored order.
		List<Dictionary<string, object>> Match()
		{
			List<Dictionary<string, object>> rows = NCMBStore.Class(className);
			List<Dictionary<string, object>> hits = new List<Dictionary<string, object>>();
			foreach (Dictionary<string, object> row in rows)
				if (where.TrueForAll(w => w(row))) hits.Add(row);
			return hits;
		}

		static object Get(Dictionary<string, object> row, string key)
		{
			object v;
			return row.TryGetValue(key, out v) ? v : null;
		}

		static bool In(object v, ArrayList values)
		{
			foreach (object o in values) if (NCMBStore.Same(v, o)) return true;
			return false;
		}
	}
}
