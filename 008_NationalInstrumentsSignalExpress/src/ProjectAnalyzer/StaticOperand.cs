/*
 * Wraps a constant fixed at construction; Eval returns that same object on every call, whether
 * string, double or boolean.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class StaticOperand : Operand
    {
        private Object m_Value;

        public StaticOperand(Object value)
        {
            m_Value = value;
        }

        public override object Eval()
        {
            return m_Value;
        }
    }
}
