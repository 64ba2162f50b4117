/*
 * Needs at least two operands. Each operand is compared to the first with Object.Equals, so the
 * first one is evaluated twice.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class Equal : Operator
  {

    public override object Eval()
    {
      if (Operands.Count < 2)
      {
        throw new InvalidOperationException("Not enough parameters for Equal operator");
      }

      object item1 = Operands[0].Eval();

      foreach (Operand v in Operands)
      {
        if (!Object.Equals(item1, v.Eval()))
        {
          return false;
        }
      }

      return true;
    }
  }
}
