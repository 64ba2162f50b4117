using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Writes the code of a new, empty front panel (class
    /// NationalInstruments.SignalExpress.BuiltFrontPanels.FrontPanel) for a design surface.
    /// </summary>
    public class CodeGen
    {
        /// <summary>
        /// One namespace holding one class, named as the root component and derived from its type,
        /// with an empty InitializeComponent that the designer fills and a public constructor that
        /// calls it.
        /// </summary>
        public CodeCompileUnit GetCodeCompileUnit(IDesignerHost host)
        {
            IComponent root = host.RootComponent;
            CodeNamespace ns = new CodeNamespace("NationalInstruments.SignalExpress.BuiltFrontPanels");
            ns.Imports.Add(new CodeNamespaceImport("System"));
            ns.Imports.Add(new CodeNamespaceImport("System.Windows.Forms"));

            CodeTypeDeclaration panel = new CodeTypeDeclaration(root.Site.Name);
            panel.BaseTypes.Add(root.GetType());
            CodeMemberMethod initialize = new CodeMemberMethod();
            initialize.Name = "InitializeComponent";
            initialize.Attributes = MemberAttributes.Private;
            panel.Members.Add(initialize);
            ns.Types.Add(panel);

            CodeCompileUnit unit = new CodeCompileUnit();
            unit.Namespaces.Add(ns);
            AddConstructor(unit);
            return unit;
        }

        /// <summary>
        /// Gives each class of the unit that has none a public constructor calling
        /// InitializeComponent. Mono's designer loader writes the panel class anew, keeping only
        /// InitializeComponent and the fields, so the loader calls this again after each write.
        /// </summary>
        internal static void AddConstructor(CodeCompileUnit unit)
        {
            foreach (CodeNamespace ns in unit.Namespaces)
                foreach (CodeTypeDeclaration panel in ns.Types)
                {
                    bool found = false;
                    foreach (CodeTypeMember member in panel.Members)
                        found |= member is CodeConstructor;
                    if (found)
                        continue;
                    CodeConstructor ctor = new CodeConstructor();
                    ctor.Attributes = MemberAttributes.Public;
                    ctor.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "InitializeComponent"));
                    panel.Members.Add(ctor);
                }
        }
    }
}
