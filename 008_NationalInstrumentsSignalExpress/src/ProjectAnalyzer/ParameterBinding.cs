/*
 * Iterates over the candidate string values of one parameter for one block, with a cursor that
 * Reset returns to the start.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region ParameterBinding

  class ParameterBinding
  {
    private BlockData m_Data;
    private int m_CurrentIndex;
    private ParameterRule m_Rule;
    private List<string> m_PotentialValues = new List<string>();

    public ParameterBinding(BlockData data, ParameterRule pRule)
    {
      m_Data = data;
      m_CurrentIndex = 0;
      m_Rule = pRule;
      // XMLAddress values come first, then ParamID values; m_Rule is already set, so Rule is valid
      // here.
      m_PotentialValues.AddRange(data.KeyValuePairs.GetList(pRule.XMLAddress));
      m_PotentialValues.AddRange(data.KeyValuePairs.GetList(Rule.ParamID));
    }

    public ParameterRule Rule
    {
      get { return m_Rule; }
    }

    public BlockData Data
    {
      get { return m_Data; }
    }

    public List<string> PotentialValues
    {
      get { return m_PotentialValues; }
    }

    public string CurrentValue
    {
      get 
      {
        if (m_CurrentIndex < PotentialValues.Count)
        {
          return PotentialValues[m_CurrentIndex]; 
        }
        return null;
      }
    }

    /// <summary>
    /// The cursor starts on the first value, so MoveNext advances first. With two values, it
    /// returns true once and then false. CurrentValue stays null until Reset.
    /// </summary>
    public bool MoveNext()
    {
      if (++m_CurrentIndex < PotentialValues.Count)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Reset the variable binding to its first potential value
    /// </summary>
    public void Reset()
    {
      m_CurrentIndex = 0;
    }
  }

  #endregion
}
