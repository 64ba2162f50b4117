using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Operand that evaluates to the variable
    /// </summary>
    class Variable : Operator
    {
        private string m_Name;
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value;  }
        }

        public Variable(string name)
        {
            Name = name;
        }

        /// <summary>
        /// a way to "convert" a variable to an object in the symbol table using its name
        /// </summary>
        /// <returns>the object in the symbol table</returns>
        public override object Eval()
        {
            // The name is resolved on every evaluation, so the result follows whatever the engine
            // holds at that moment.
            return Engine.LookupVariable(Name);
        }
    }
}
