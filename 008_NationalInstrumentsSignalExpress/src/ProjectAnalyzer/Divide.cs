/*
 * Divides the first operand's value by the second. Both must unbox as double, and a wrong operand
 * count only raises a debug failure.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class Divide : Operator
  {

    public override object Eval()
    {
      if (Operands.Count != 2)
      {
        MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for divide operator."));
      }

      double operand1 = (double)Operands[0].Eval();
      double operand2 = (double)Operands[1].Eval();

      return operand1 / operand2;
    }
  }
}
