/*
 * Groups values under sorted keys, each key holding a list. RemoveItem drops a key once its list
 * is empty, so no stored key ever has an empty list.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class DictionaryList<TKey, TValue> : SortedDictionary<TKey, List<TValue>>
	{

		public void AddItem(TKey key, TValue value)
		{
			if (!this.ContainsKey(key))
			{
				Add(key, new List<TValue>());
			}
			this[key].Add(value);
		}

		public void RemoveItem(TKey key, TValue value)
		{
			if (this.ContainsKey(key))
			{
				this[key].Remove(value);
				if (this[key].Count == 0)
				{
					this.Remove(key);
				}
			}
		}

		/// <summary>
		/// A missing key yields a fresh list that is not stored, so adding to it changes nothing
		/// here.
		/// </summary>
		public List<TValue> GetList(TKey key)
		{
			if (this.ContainsKey(key))
			{
				return this[key];
			}
			else
				return new List<TValue>();
		}
	}

}
