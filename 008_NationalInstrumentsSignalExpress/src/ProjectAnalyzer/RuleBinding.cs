/*
 * Pairs a rule that was met with the distinct BlockData objects bound while it was met.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region RuleBinding

  public class RuleBinding
  {
    List<BlockData> m_MatchingBlocks = new List<BlockData>();

    public List<BlockData> MatchingBlocks
    {
      get { return m_MatchingBlocks; }
    }

    private AnalyzerRule m_Rule;


    public AnalyzerRule Rule
    {
      get { return m_Rule; }
      set { m_Rule = value; }
    }
  }

  #endregion
}
