using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// One variable, its candidate data and a cursor; a list of these forms a counter whose
    /// positions run through every combination of candidates.
    /// </summary>
    public class VarBinding
    {
        int m_CurrentIndex;
        VariableDefinition m_Var;
        List<IData> m_PotentialData = new List<IData>();
        List<VarBinding> m_SubVarBindings = new List<VarBinding>();

        public VarBinding(VariableDefinition var)
        {
            m_Var = var;
            m_CurrentIndex = 0;
        }

        public List<VarBinding> SubVarBindings
        {
            get { return m_SubVarBindings; }
        }

        public VariableDefinition Var
        {
            get { return m_Var; }
        }

        public List<IData> PotentialData
        {
            get { return m_PotentialData; }
        }

        public IData CurrentData
        {
            get
            {
                // Past the last candidate this gives null instead of throwing.
                if (m_CurrentIndex < PotentialData.Count)
                {
                    return PotentialData[m_CurrentIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Variables that match no data get no binding, so the result can be shorter than the
        /// symbol table.
        /// </summary>
        public static List<VarBinding> FindAllBindings(IHasVariables iVarContainer, List<IData> dataList)
        {
            List<VarBinding> varBindings = new List<VarBinding>();
            //binding variables. Two steps, first find all possible matches per Variable
            foreach (VariableDefinition variable in iVarContainer.SymbolTable.Dictionary.Values)
            {
                VarBinding binding = null;
                foreach (IData data in dataList)
                {
                    if (data.Bind(variable))
                    {
                        if (binding == null)
                        {
                            binding = new VarBinding(variable);
                            varBindings.Add(binding);
                        }
                        binding.PotentialData.Add(data);
                    }
                }
            }
            return varBindings;
        }

        /// <summary>
        /// This will move the VarBindings into the next position
        /// </summary>
        /// <param name="bindings">all of the variable bindings created by "FindAllBindingsMethod"</param>
        /// <param name="index">this is just an integer initialized to -1 to begin with</param>
        /// <returns>true if the varbindings could move to the next position, false otherwise.</returns>
        public static bool MoveNext(List<VarBinding> bindings, ref int index)
        {
            bool oneIncremented = false;
            int i;
            // The first call only moves index to 0 and keeps the all-zero start position.
            if (index == -1)
            {
                index = index + 1;
                oneIncremented = true;
            }
            else
            {
                for (i = 0; i <= index; i++)
                {
                    //if we have exhausted all of the VarBindings
                    if (index >= bindings.Count) { return false;  }
                    //vb will either be succesfully incremented
                    //or will fail
                    if (bindings[i].MoveNext())
                    {
                        oneIncremented = true;
                        break;
                    }
                    else
                    {
                        bindings[i].Reset();
                        if (index == i)
                        {
                            index = index + 1;
                        }
                    }
                }
            }
            //here we must check that we don't have two varbindings mapping to
            //the same block!
            bool duplicate = false;
            List<Object> vbMapping = new List<object>();
            foreach (VarBinding vb in bindings)
            {
                if (vbMapping.Contains(vb.CurrentData)) { duplicate = true;  break;  }
                vbMapping.Add(vb.CurrentData);
            }

            //if duplicate is true lets call this recursively-with the same index -> it will 
            //properly increment itself
            if (duplicate)
            {
                // Each step moves forward, so this recursion ends. If the first position is a
                // duplicate, it is skipped too.
                return MoveNext(bindings, ref index);
            }
            return oneIncremented;
        }

        public bool MoveNext()
        {
            // This increments even when it fails, which leaves the cursor past the end until Reset
            // is called.
            if ((++CurrentIndex) < PotentialData.Count) { return true; }
            return false;
        }

        public void Reset()
        {
            CurrentIndex = 0;
        }

        private int CurrentIndex
        {
            get { return m_CurrentIndex; }
            set { m_CurrentIndex = value; }
        }
    }
}
