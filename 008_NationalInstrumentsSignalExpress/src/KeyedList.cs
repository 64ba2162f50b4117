/*
 * Keeps values in insertion order in a list and indexes them by key in a dictionary, changing both
 * together. Add ignores a key that is already present, so the first value for a key stays.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class KeyedList<TKey, TValue>
	{
		/// <summary>
		/// Returns the internal list itself, not a copy.
		/// </summary>
		public List<TValue> List
		{
			get
			{
				return m_List;
			}
		}

		public void Add(TKey key, TValue value)
		{
			if (!this.m_Dictionary.ContainsKey(key))
			{
				this.m_Dictionary.Add(key, value);
				m_List.Add(value);
			}
		}

		public void Remove(TKey key)
		{
			TValue value;
			// The value is fetched before the dictionary entry goes, since afterwards it can no
			// longer be found. The list is touched only if the key was present.
			this.TryGetValue(key, out value);
			if (this.m_Dictionary.Remove(key))
				this.m_List.Remove(value);
		}

		public void Clear()
		{
			this.m_Dictionary.Clear();
			this.m_List.Clear();
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return this.m_Dictionary.TryGetValue(key, out value);
		}

		public bool ContainsKey(TKey key)
		{
			return this.m_Dictionary.ContainsKey(key);
		}

		private List<TValue> m_List = new List<TValue>();
		private Dictionary<TKey, TValue> m_Dictionary = new Dictionary<TKey, TValue>();
	}
}
