/*
 * Maps string aliases to values with first-write-wins adds: TryAdd stores only an alias not yet
 * present and returns false otherwise, rather than throwing. Dictionary exposes the backing map,
 * which VarBinding enumerates directly.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class SymbolTable<TType>
    {
        private Dictionary<string, TType> m_SymbolTable = new Dictionary<string, TType>();

        public Dictionary<string, TType> Dictionary
        { 
            get 
            { 
                return m_SymbolTable;
            }
        }

        public bool TryAdd(string alias, TType value)
        {
            if (!m_SymbolTable.ContainsKey(alias))
            {
                m_SymbolTable.Add(alias, value);
                return true;
            } else 
            {
                return false;
            }
        }

        public bool TryGetValue(string alias, out TType value)
        {
            return m_SymbolTable.TryGetValue(alias, out value);
        }
    }
}
