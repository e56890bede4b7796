// Stand-in for the NCMB backend SDK's NCMBObject, NCMBException and callbacks (NCMB): one row of a class
// in the JSON document store (NCMBStore). Changes are kept as operations and applied to the stored row
// on SaveAsync, so Increment and the list calls work on the stored values, as the server does them.
using System;
using System.Collections;
using System.Collections.Generic;
using StubServices;

namespace NCMB
{
	public delegate void NCMBCallback(NCMBException error);
	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);
	public delegate void NCMBCountCallback(int count, NCMBException error);

	public class NCMBException : Exception
	{
		public NCMBException(string message) : base(message) { }
	}

	public class NCMBObject
	{
		readonly string className;
		string objectId;
		readonly Dictionary<string, object> data = new Dictionary<string, object>();
		readonly List<KeyValuePair<string, Func<object, object>>> ops = new List<KeyValuePair<string, Func<object, object>>>();

		public NCMBObject(string className)
		{
			this.className = className;
		}

		// A copy of a stored row, as a query hands it back.
		internal NCMBObject(string className, Dictionary<string, object> row) : this(className)
		{
			Take(row);
		}

		public DateTime? UpdateDate { get; private set; }

		public object this[string key]
		{
			get { return data[key]; }
			set
			{
				object v = NCMBStore.Normalize(value);
				Change(key, old => NCMBStore.Normalize(v));
			}
		}

		public bool ContainsKey(string key)
		{
			return data.ContainsKey(key);
		}

		public void Increment(string key, long amount)
		{
			Change(key, old => old is double ? (object)((double)old + amount) : Convert.ToInt64(old) + amount);
		}

		public void AddToList(string key, object value)
		{
			object v = NCMBStore.Normalize(value);
			Change(key, old => { ArrayList l = List(old); l.Add(v); return l; });
		}

		public void AddUniqueToList(string key, object value)
		{
			object v = NCMBStore.Normalize(value);
			Change(key, old =>
			{
				ArrayList l = List(old);
				foreach (object o in l) if (NCMBStore.Same(o, v)) return l;
				l.Add(v);
				return l;
			});
		}

		public void RemoveRangeFromList(string key, IEnumerable values)
		{
			ArrayList remove = (ArrayList)NCMBStore.Normalize(values);
			Change(key, old =>
			{
				ArrayList l = List(old);
				foreach (object r in remove) for (int i = l.Count - 1; i >= 0; i--) if (NCMBStore.Same(l[i], r)) l.RemoveAt(i);
				return l;
			});
		}

		// Creates the row or updates it; the callback answers on a later frame.
		public void SaveAsync(NCMBCallback callback)
		{
			NCMBException error = null;
			List<Dictionary<string, object>> rows = NCMBStore.Class(className);
			Dictionary<string, object> row = objectId == null ? null : rows.Find(r => (string)r["objectId"] == objectId);
			if (objectId == null)
			{
				row = new Dictionary<string, object>();
				NCMBStore.Stamp(row);
				rows.Add(row);
			}
			if (row == null)
				error = new NCMBException("No data available.");
			else
			{
				foreach (KeyValuePair<string, Func<object, object>> op in ops)
				{
					object old;
					row.TryGetValue(op.Key, out old);
					row[op.Key] = op.Value(NCMBStore.Normalize(old));
				}
				ops.Clear();
				row["updateDate"] = NCMBStore.Now();
				Take(row);
				try { NCMBStore.Save(); }
				catch (Exception e) { error = new NCMBException(e.Message); }
			}
			if (callback != null) Later.Run(() => callback(error));
		}

		// Applies a change to the local copy now and records it for the stored row.
		void Change(string key, Func<object, object> op)
		{
			object old;
			data.TryGetValue(key, out old);
			data[key] = op(NCMBStore.Normalize(old));
			ops.Add(new KeyValuePair<string, Func<object, object>>(key, op));
		}

		void Take(Dictionary<string, object> row)
		{
			data.Clear();
			foreach (KeyValuePair<string, object> f in row)
			{
				if (f.Key == "objectId") objectId = (string)f.Value;
				else if (f.Key == "updateDate") UpdateDate = (DateTime)f.Value;
				else if (f.Key != "createDate") data[f.Key] = NCMBStore.Normalize(f.Value);
			}
		}

		static ArrayList List(object old)
		{
			return old as ArrayList ?? new ArrayList();
		}
	}
}
