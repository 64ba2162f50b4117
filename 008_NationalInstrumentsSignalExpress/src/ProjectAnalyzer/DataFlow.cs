/*
 * True when any output of the first operand's block lists the second operand's block as a
 * consumer; an operand that is not a BlockData gives false.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  class DataFlow : Operator
  {
    public override object Eval()
    {
      BlockData operand0 = Operands[0].Eval() as BlockData;
      BlockData operand1 = Operands[1].Eval() as BlockData;
      if (operand0 == null || operand1 == null) { return false; }
      foreach (mxwData data in operand0.Block.Outputs)
      {
        if (data.Consumers.Contains(operand1.Block))
        {
          return true;
        }
      }
      return false;
    }
  }
}
