/*
 * Holds a variable's name, its class name and an untyped class definition, all changeable after
 * construction.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class VariableDefinition
    {
        string m_Name;
        string m_ClassName;
        object m_ClassDefinition;

        /// <summary>
        /// Assigns through the property setters without checking anything, so null or empty values
        /// are stored as given.
        /// </summary>
        public VariableDefinition(string name, string className, object classDefinition)
        {
            Name = name;
            ClassName = className;
            ClassDefinition = classDefinition;
        }
        
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Typed as object, so callers must cast it back to whatever type they stored.
        /// </summary>
        public object ClassDefinition
        {
            get { return m_ClassDefinition; }
            set { m_ClassDefinition = value; }
        }

    }
}
