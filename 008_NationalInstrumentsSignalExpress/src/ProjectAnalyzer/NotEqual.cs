/*
 * Requires exactly two operands and negates Object.Equals on their values.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class NotEqual : Operator
  {

    public override object Eval()
    {
      if (Operands.Count != 2)
      {
        throw new InvalidOperationException("Not Equal Operator only supports two operands");
      }

      return (!Object.Equals(Operands[0].Eval(), Operands[1].Eval()));
    }
  }
}
