
namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// And operator
    /// </summary>
    public class And : Operator
    {

        #region Overrides

        /// <summary>
        /// Evals each operand and expects a boolean as a result.
        /// </summary>
        public override object Eval()
        {
            foreach ( Operand operand in this.Operands )
            {
                // Short-circuits at the first false operand, so later operands are not evaluated.
                // Every result must be a boxed bool or the cast throws. With no operands, the
                // result is true.
                if ( (bool)operand.Eval() == false )
                    return false;
            }

            return true;
        }
        #endregion

    }
}
