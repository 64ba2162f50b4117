/*
 * Returns the LoopController of the single operand's block, as an mxwBlock rather than a
 * BlockData.
 */
using System;
using NationalInstruments.SignalExpress.Shared;


namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  class LoopController : Operator
  {

    public override object Eval()
    {
      if (Operands.Count != 1)
      {
        MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for LoopController operator."));
      }

      BlockData block = Operands[0].Eval() as BlockData;
      return block.Block.LoopController;
    }
  }
}
