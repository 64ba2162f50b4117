/*
 * Negates the single operand, which must unbox as bool; a wrong operand count only raises a debug
 * failure.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class Not : Operator
  {
    

    public override object Eval()
    {
      if (Operands.Count != 1)
      {
        MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Not operator. Must be one"));
      }

      return !(bool)Operands[0].Eval();
    }
  }
}
