using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class ExecutionDependency : Operator
  {
    private ExecutionDependencyType m_Type;
    /// <summary>
    /// "StartAfter" maps to Execution. Any unrecognized subtype leaves None.
    /// </summary>
    public ExecutionDependency(string subType)
    {
      Type = ExecutionDependencyType.None;
      switch (subType)
      {
        case ("TimeOrTrig"):
          {
            Type = ExecutionDependencyType.TimeOrTrig;
            break;
          }
        case ("StartAfter"):
          {
            Type = ExecutionDependencyType.Execution;
            break;
          }
        case ("Any"):
          {
            Type = ExecutionDependencyType.Any;
            break;
          }
      }
    }

    /// <summary>
    /// Operand order does not matter because FindDependencies matches both directions. A dependency
    /// counts when it shares any flag bit with Type.
    /// </summary>
    public override object Eval()
    {
      BlockData data1 = Operands[0].Eval() as BlockData;
      BlockData data2 = Operands[1].Eval() as BlockData;
      List<ExecutionDependencyData> data = Engine.GlobalData.FindDependencies(data1, data2);
      foreach (ExecutionDependencyData pair in data)
      {
        if ((pair.DependencyType & Type) != 0)
        {
          return true;
        }
      }
      return false;
    }

    public ExecutionDependencyType Type
    {
      get { return m_Type; }
      set { m_Type = value; }
    }
  }
}
