/*
 * True when the first operand's double value exceeds the second's. A wrong operand count only
 * raises a debug failure.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class Greater : Operator
  {

    public override object Eval()
    {
      if (Operands.Count != 2)
      {
        MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Greater operator. Only accepts 2"));
      }

      double operand1 = (double)Operands[0].Eval();
      double operand2 = (double)Operands[1].Eval();

      return operand1 > operand2;
    }
  }
}
