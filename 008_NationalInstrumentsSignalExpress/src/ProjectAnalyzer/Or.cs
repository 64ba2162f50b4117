/*
 * Short-circuits on the first true operand; no operands gives false.
 */
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class Or : Operator
  {
    

    public override object Eval()
    {
      foreach (Operand v in Operands)
      {
        if ((bool)v.Eval())
        {
          return true;
        }
      }
      return false;
    }
  }
}
