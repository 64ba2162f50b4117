using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class StaticOperand : Operand
    {
        private Object m_This;

        /// <summary>
        /// Holds a fixed value that Eval returns unchanged every time.
        /// </summary>
        public StaticOperand(Object o)
        {
            m_This = o;
        }

        public override object Eval()
        {
            return m_This;
        }
    }
}
