/*
 * A single analyzer check. It carries an ID, a name, a description and a severity, plus an Operand
 * expression whose result must match CompareLogic for the check to pass. Through IHasVariables it
 * exposes a symbol table of variable definitions that belongs to this rule alone. SetSeverity
 * turns the severity's text name into the enum value.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class AnalyzerRule : IHasVariables
    {
        public enum RuleSeverity
        {
            Error, Warning, Recommendation, Suggestion, Wink
        }
        private Operand m_Operation;
        /// <summary>
        /// Defaults to true, so a rule passes when its expression evaluates to true unless this is
        /// changed.
        /// </summary>
        private bool m_CompareLogic = true;
        private RuleSeverity m_Severity;
        /// <summary>
        /// Created along with the rule. The property exposes it read-only, so its contents can
        /// change but the table itself cannot be replaced.
        /// </summary>
        private SymbolTable<VariableDefinition> m_SymbolTable = new SymbolTable<VariableDefinition>();
        #region Public Properties
        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        private string m_Description;
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        private string m_Name;
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public RuleSeverity Severity
        {
            get { return m_Severity; }
            set { m_Severity = value; }
        }
        public Operand Operation
        {
            get { return m_Operation; }
            set { m_Operation = value; }
        }
        public bool CompareLogic
        {
            get { return m_CompareLogic; }
            set { m_CompareLogic = value; }
        }
        #endregion

        public bool Test()
        {
            // Operation must be set, and its Eval must return a boolean, or the cast throws. For
            // example, with CompareLogic false, the test passes only when the expression evaluates
            // to false.
            return m_CompareLogic == (bool)m_Operation.Eval();
        }

        public void SetSeverity(string severity)
        {
            // Matching is exact and case-sensitive against the enum names.
            switch (severity)
            {
                case "Error":
                    this.Severity = RuleSeverity.Error;
                    break;
                case "Warning":
                    this.Severity = RuleSeverity.Warning;
                    break;
                case "Recommendation":
                    this.Severity = RuleSeverity.Recommendation;
                    break;
                case "Suggestion":
                    this.Severity = RuleSeverity.Suggestion;
                    break;
                case "Wink":
                    this.Severity = RuleSeverity.Wink;
                    break;
                default:
                    // An unknown name is reported through DebugFail and leaves Severity unchanged.
                    // A rule whose severity was never set keeps the default, Error.
                    MessageSink.Sink.DebugFail(this, new Exception("Invalid Rule Severity" + severity));
                    break;
            }
        }

        private string m_ID;

        #region IHasVariables Members

        public SymbolTable<VariableDefinition> SymbolTable
        {
            get { return m_SymbolTable; }
        }

        #endregion
    }
}
