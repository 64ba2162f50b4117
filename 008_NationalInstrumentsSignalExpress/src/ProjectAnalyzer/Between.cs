/*
 * Evaluates a three-operand range test that is true only when the second operand lies strictly
 * between the first and third.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Between operator, between (x)op1(x)op2(x)
    /// </summary>
    public class Between : Operator
    {
        #region Overrides

        public override object Eval()
        {
            if ( Operands.Count != 3 )
            {
                MessageSink.Sink.DebugFail( this, new Exception( "Incorrect number of operands for Between operator. Only accepts 3" ) );
            }
            // Each operand must return a boxed double, since unboxing needs the exact type.
            double val1 = (double)Operands[0].Eval();
            double val2 = (double)Operands[1].Eval();
            double val3 = (double)Operands[2].Eval();
            // Both bounds are exclusive: 1, 5, 10 gives true, while 1, 1, 10 gives false.
            return ( val1 < val2 ) && ( val2 < val3 );
        }
        #endregion
    }
}
