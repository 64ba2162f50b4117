/*
 * Describes one parameter of a block rule: its Alias, the keys used to find its text in
 * BlockData.KeyValuePairs, and the DataType it converts to.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  public class ParameterRule
  {
    string m_Alias = "";
    string m_ParamID = "";
    string m_XMLAddress ="";
    private Type m_DataType;
    private BlockRule m_Block;

    /// <summary>
    /// Null is stored as an empty string, so the dictionary lookups in BlockData and
    /// ParameterBinding never receive a null key.
    /// </summary>
    public string XMLAddress
    {
      get { return m_XMLAddress; }
      set 
      {
        if (value != null)
          m_XMLAddress = value;
        else m_XMLAddress = "";
      }
    }

    public string ParamID
    {
      get { return m_ParamID; }
      set 
      {
        if (value != null)
          m_ParamID = value ;
        else m_ParamID = "";
      }
    }

    public BlockRule Block
    {
      get { return m_Block; }
      set { m_Block = value; }
    }

    public Type DataType
    {
      get { return m_DataType; }
      set { m_DataType = value; }
    }

    public string Alias
    {
      get { return m_Alias; }
      set 
      {
        if (value != null)
        {
          m_Alias = value;
        }
        else
        {
          m_Alias = "";
        }
      }
    }
    
    /// <summary>
    /// Empty hook that subclasses can override.
    /// </summary>
    public virtual void Bind(BlockData data)
    {
    }
  }
}
