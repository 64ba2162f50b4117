using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Base class for all operands in the expression
    /// </summary>
    public abstract class Operand
    {
        /// <summary>
        /// Set by whoever builds the expression; this class only stores it.
        /// </summary>
        AnalyzerRule m_Rule = null;

        RulesEngine m_Engine = null;
        /// <summary>
        /// THe engine 
        /// </summary>
        public RulesEngine Engine
        {
            get { return m_Engine; }
            set { m_Engine = value; }
        }
        /// <summary>
        /// Reference to the parent rule.
        /// </summary>
        public AnalyzerRule Rule
        {
            get { return m_Rule; }
            set { m_Rule = value; }
        }

        /// <summary>
        /// Method that derived classes implement to evaluate themselves.
        /// </summary>
        public abstract object Eval();

    }

    /// <summary>
    /// Base class for all operators.
    /// </summary>
    public abstract class Operator : Operand
    {
        /// <summary>
        /// Operands of the operator.
        /// </summary>
        public List<Operand> Operands
        {
            // The list is created once and exposed as is, so callers add operands to it directly;
            // there is no setter.
            get { return m_Operands; }
        }
        /// <summary>
        /// Operands
        /// </summary>
        protected List<Operand> m_Operands = new List<Operand>();
    }
}
