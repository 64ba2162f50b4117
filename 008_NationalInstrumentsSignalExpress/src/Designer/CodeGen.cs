using System;
using System.CodeDom;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Writes the code of a new, empty front panel (class
    /// NationalInstruments.SignalExpress.BuiltFrontPanels.FrontPanel) for a design surface.
    /// </summary>
    public class CodeGen
    {
        public CodeCompileUnit GetCodeCompileUnit(IDesignerHost host)
        {
            throw new NotImplementedException();
        }
    }
}
