/*
 * True only when every operand evaluates to a BlockData; no operands gives true.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class Exists : Operator
  {

    public override object Eval()
    {
      BlockData block;
      foreach (Operand o in Operands)
      {
        block = o.Eval() as BlockData;
        if (block == null)
        {
          return false;
        }
      }
      return true;
    }
  }
}
