using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  /// <summary>
  /// True when the first block controls the second block's loop at any level. The second block's
  /// LoopController chain is walked upward until null, and the second block itself is never
  /// counted.
  /// </summary>
  public class IsLoopController : Operator
  {

    public override object Eval()
    {
      if (Operands.Count != 2)
      {
        MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for IsLoopController operator."));
      }

      BlockData block1 = Operands[0].Eval() as BlockData;
      BlockData block2 = Operands[1].Eval() as BlockData;
      mxwBlock op1 = null;
      mxwBlock op2 = null;
      
      if (block1 != null && block2 != null)
      {
        op1 = block1.Block;
        op2 = block2.Block;
      }
      while (op1 != null && op2 != null)
      {
        if (op1 == op2.LoopController)
        {
          return true;
        }
        op2 = op2.LoopController;
      }
      return false;
    }
  }
}
