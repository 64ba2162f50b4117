/*
 * Keeps an ordered list of mxwProgrammaticParameter objects behind both the generic and
 * non-generic list interfaces. Add and Insert skip any item that List.IndexOf already finds, and
 * the constructors and AddRange go through Add, so they drop repeats too. The non-generic members
 * turn their argument into a parameter with an "as" cast and then call the generic members, so a
 * value of another type acts as null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mxwPPCollection : IList<mxwProgrammaticParameter>, IList
	{
		/// <summary>
		/// Every member reads or writes this backing list, and its order is the order seen by
		/// indexing and enumeration.
		/// </summary>
		private List<mxwProgrammaticParameter> m_List;

		public mxwPPCollection()
		{
			m_List = new List<mxwProgrammaticParameter>();
		}

		/// <summary>
		/// Copies the other collection's items through Add, so repeats are dropped and both
		/// collections then hold the same parameter objects.
		/// </summary>
		public mxwPPCollection(mxwPPCollection collection) : this()
		{
			AddRange(collection);
		}

		public mxwPPCollection(mxwProgrammaticParameter[] parameters) : this()
		{
			// A null array gives an empty collection rather than an exception.
			if (parameters == null) return;

			for (int i = 0; i < parameters.Length; i++)
			{
				Add(parameters[i]);
			}
		}

		public void AddRange(mxwPPCollection collection)
		{
			IEnumerator<mxwProgrammaticParameter> curEnum = collection.GetEnumerator();

			while (curEnum.MoveNext())
			{
				Add(curEnum.Current);
			}
		}

		public Type GetBindingType
		{
			get
			{
				return typeof(mxwProgrammaticParameter);
			}
		}

		public Type GetParameterType
		{
			get
			{
				return typeof(mxwProgrammaticParameter);
			}
		}

		#region IList<mxwProgrammaticParameter> Members

		public int IndexOf(mxwProgrammaticParameter item)
		{
			return m_List.IndexOf(item);
		}

		public void Insert(int index, mxwProgrammaticParameter item)
		{
			// A duplicate is ignored without checking the index; otherwise List.Insert throws for
			// an index outside 0 to Count.
			if (m_List.IndexOf(item) == -1)
				 m_List.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}

		public mxwProgrammaticParameter this[int index]
		{
			get
			{
				return m_List[index];
			}
			set
			{
				// Unlike Add and Insert, this assignment replaces the slot without any duplicate
				// check.
				m_List[index] = value;
			}
		}

		#endregion

		#region ICollection<mxwProgrammaticParameter> Members

		public void Add(mxwProgrammaticParameter item)
		{
			// Equality is whatever List.IndexOf uses; adding the same object twice leaves Count at
			// 1.
			if (m_List.IndexOf(item) == -1)
				m_List.Add(item);
		}

		public void Clear()
		{
			m_List.Clear();
		}

		public bool Contains(mxwProgrammaticParameter item)
		{
			return m_List.Contains(item);
		}

		public void CopyTo(mxwProgrammaticParameter[] array, int arrayIndex)
		{
			m_List.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(mxwProgrammaticParameter item)
		{
			// Removes only the first match, and returns false when the item is absent.
			return m_List.Remove(item);
		}

		#endregion

		#region IEnumerable<mxwProgrammaticParameter> Members

		public IEnumerator<mxwProgrammaticParameter> GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		#endregion

		#region IList Members

		/// <summary>
		/// Non-parameter values become null through the "as" cast, and only the first such null is
		/// stored. The returned index is the parameter's position, also when it was already there.
		/// </summary>
		public int Add(object value)
		{
			mxwProgrammaticParameter curParam = value as mxwProgrammaticParameter;

			if (m_List.IndexOf(curParam) == -1)
			{
				m_List.Insert(m_List.Count, curParam);
			}

			return m_List.IndexOf(curParam);
		}

		public bool Contains(object value)
		{
			// A value that isn't a parameter becomes null, so this reports whether a null entry is
			// stored.
			mxwProgrammaticParameter curParam = value as mxwProgrammaticParameter;
			return Contains(curParam);
		}

		public int IndexOf(object value)
		{
			mxwProgrammaticParameter curParam = value as mxwProgrammaticParameter;
			return IndexOf(curParam);
		}

		public void Insert(int index, object value)
		{
			mxwProgrammaticParameter curParam = value as mxwProgrammaticParameter;
			Insert(index, curParam);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public void Remove(object value)
		{
			mxwProgrammaticParameter curParam = value as mxwProgrammaticParameter;
			Remove(curParam);
		}

		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		#endregion

		#region ICollection Members

		public void CopyTo(Array array, int index)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool IsSynchronized
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public object SyncRoot
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		#endregion
	}
}
