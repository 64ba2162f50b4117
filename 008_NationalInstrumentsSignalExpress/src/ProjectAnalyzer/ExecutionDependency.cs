/*
 * Tests whether two blocks have a recorded execution dependency of a chosen kind. The kind comes
 * from the constructor's subType string and is checked against the dependencies that
 * GlobalData.FindDependencies returns for the pair.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class ExecutionDependency : Operator
  {
    private ExecutionDependencyType m_Type;
    public ExecutionDependency(string subType)
    {
      // An unrecognized subType leaves Type as None, and then no dependency can match in Eval.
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

    public override object Eval()
    {
      BlockData block1 = Operands[0].Eval() as BlockData;
      BlockData block2 = Operands[1].Eval() as BlockData;
      List<ExecutionDependencyData> dependencies = Engine.GlobalData.FindDependencies(block1, block2);
      foreach (ExecutionDependencyData dependency in dependencies)
      {
        // Matches are tested by bitwise AND, so a dependency needs to share only one flag with
        // Type, and the order of the two blocks does not matter.
        if ((dependency.DependencyType & Type) != 0)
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
