using System;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// Operator used to determine if the block is unknown
    /// </summary>
    public class Unknown : Operator
    {

        /// <summary>
        /// Evaluates whether the block is unknown, i.e. could not be mapped to a LabVIEW type
        /// </summary>
        /// <returns>the block's unknown value as a double, or 0 if the operand is not a block</returns>
        public override object Eval()
        {
            // DebugFail only reports; with zero operands the next line still throws on
            // Operands[0].
            if (Operands.Count != 1)
            {
                MessageSink.Sink.DebugFail(this, new Exception("Incorrect number of operands for Unknown. Only takes 1 (type block)."));
            }
            BlockData b = Operands[0].Eval() as BlockData;
            if (b != null)
            {
                return (Double)b.Unknown;
            }
            // This boxes an int 0, not a double, so callers that unbox as double fail on this
            // path.
            return 0;
        }
    }
}
