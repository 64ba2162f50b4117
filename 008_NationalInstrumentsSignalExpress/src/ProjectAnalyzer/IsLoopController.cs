using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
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
      mxwBlock controller = null;
      mxwBlock controlled = null;
      
      if (block1 != null && block2 != null)
      {
        controller = block1.Block;
        controlled = block2.Block;
      }
      // Walks up the LoopController chain of the second block, so the first block matches at any
      // depth. If A controls B and B controls C, then (A, C) is true. The walk ends at a null
      // controller, and an operand that is not a BlockData gives false.
      while (controller != null && controlled != null)
      {
        if (controller == controlled.LoopController)
        {
          return true;
        }
        controlled = controlled.LoopController;
      }
      return false;
    }
  }
}
