/*
 * A BlockRule describes one block type: an Alias, a Type held as GUID text that BlockData.Bind
 * compares to block types, and named ParameterRules.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region BlockRule

  public class BlockRule
  {
    private string m_Alias;
    private string m_Type;
    public string Alias
    {
      get { return m_Alias; }
      set { m_Alias = value; }
    }

    public string Type
    {
      get { return m_Type; }
      set { m_Type = value; }
    }

    /// <summary>
    /// Keyed by the parameter alias that BlockData.LookupVariable receives.
    /// </summary>
    public Dictionary<string, ParameterRule> Parameters
    {
      get { return m_Parameters; }
    }
    Dictionary<string, ParameterRule> m_Parameters = new Dictionary<string, ParameterRule>();

    public static BlockRule s_EmptyRule = new BlockRule();
  }

  #endregion
}
