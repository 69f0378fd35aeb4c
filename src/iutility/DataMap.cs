/*
 * Name/value map that the add-in passes between controls, the databases and the CAD program.
 * Keys keep their insertion order; a missing key reads as null (or as "", 0 and false through the
 * typed getters), so callers can ask for any key. Keys and GetKeys hand out a copy, so a loop over
 * them may change the map.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace iutility
{
    public class DataMap
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly List<string> order = new List<string>();

        public DataMap()
        {
        }

        /// <summary>Column 0 of each row is the key and column 1 the value.</summary>
        public DataMap(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                SetParam(Convert.ToString(row[0]), row[1] == DBNull.Value ? null : row[1]);
            }
        }

        public object this[string key]
        {
            get { return GetParam(key); }
            set { SetParam(key, value); }
        }

        public int Count
        {
            get { return order.Count; }
        }

        public string[] Keys
        {
            get { return order.ToArray(); }
        }

        public string[] GetKeys()
        {
            return Keys;
        }

        public void SetParam(string key, object value)
        {
            if (!values.ContainsKey(key))
            {
                order.Add(key);
            }
            values[key] = value;
        }

        public object GetParam(string key)
        {
            object value;
            return key != null && values.TryGetValue(key, out value) ? value : null;
        }

        public string GetStrParam(string key)
        {
            return Convert.ToString(GetParam(key));
        }

        public int GetIntParam(string key)
        {
            int result;
            int.TryParse(GetStrParam(key), out result);
            return result;
        }

        public bool GetBoolParam(string key)
        {
            bool result;
            bool.TryParse(GetStrParam(key), out result);
            return result;
        }

        public void Remove(string key)
        {
            if (values.Remove(key))
            {
                order.Remove(key);
            }
        }

        /// <summary>Copies every entry of other into this map, overwriting equal keys.</summary>
        public void Append(DataMap other)
        {
            if (other == null)
            {
                return;
            }
            foreach (string key in other.order)
            {
                SetParam(key, other.values[key]);
            }
        }
    }
}
