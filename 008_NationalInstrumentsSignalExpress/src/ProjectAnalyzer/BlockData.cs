/*
 * Wraps one project block, an mxwBlock plus its XML settings, as a rule-engine datum, and flattens
 * that XML into path-keyed values. Create picks the class by block type, stores the XML, has
 * LVDataReader fill KeyValuePairs, and then calls PostCreate. Bind then ties the datum to the
 * matching BlockRule. After that, LookupVariable resolves a parameter alias through that rule's
 * ParamID or XMLAddress into a typed value. LVDataReader builds each key from the element path,
 * with a pending Name element folded in as a [Name='...'] predicate before each Val.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.XPath;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region BlockData

  public class BlockData : IData
  {
    private string m_XML;
    private XPathNavigator m_Navigator;
    /// <summary>
    /// Set only by a successful Bind; while it stays null, LookupVariable returns null for every
    /// name.
    /// </summary>
    private BlockRule  m_BoundBlockRule;
    /// <summary>
    /// Holds a list of strings per key, filled by LVDataReader from the XML and by AddSweptData.
    /// </summary>
    private DictionaryList<string, string> m_KeyValuePairs = new DictionaryList<string, string>();
    private mxwBlock m_Block;
    
    public mxwBlock Block
    {
      get { return m_Block; }
    }
    
    public string Name
    {
      get { return m_Block.Name; }
    }

    public long Unknown
    {
      get { return m_Block.Unknown; }
    }

    public Guid Type
    {
      get { return m_Block.Type; }
    }
    
    public DictionaryList<string, string> KeyValuePairs
    {
      get { return m_KeyValuePairs; }
    }

    public XPathNavigator Navigator
    {
      get 
      {
        // The XML is parsed lazily on the first access only, and every later call returns this
        // same navigator object.
        if (m_Navigator == null)
        {
          XPathDocument doc = new XPathDocument(new StringReader(m_XML));
          m_Navigator =  doc.CreateNavigator();
        }
        // Callers always get a navigator positioned at the root, whatever an earlier caller moved
        // it to.
        m_Navigator.MoveToRoot();
        return m_Navigator; 
      }
    }

    public string XML
    {
      get { return m_XML; }
      set { m_XML = value; }
  }

    
    #region Creators
    
    public static BlockData Create(mxwBlock block, string xml)
    {
      BlockData data = null;
      
      // Blocks whose Type matches SWEEP_GUID get a SweepBlockData; all other blocks get a plain
      // BlockData.
      Guid SWEEP_GUID = new Guid("{55C1DE96-F102-48ba-97C8-8B7CACCBF4EF}");
      if (block.Type.Equals(SWEEP_GUID))
      {
        data = new SweepBlockData(block);
      }
      else
      {
        data = new BlockData(block);
      }
      
      data.XML = xml;
      LVDataReader reader = new LVDataReader(data.KeyValuePairs, xml);
      reader.Parse();
      // PostCreate runs last, so an override already sees the parsed KeyValuePairs and XML.
      data.PostCreate();
      
      return data;
    }
    #endregion
    

    #region Constructors
    public BlockData(mxwBlock block)
    {
      m_Block = block;
    }
    #endregion

    #region Methods

    /// <summary>
    /// With no sweep parameters, it only reports a debug assertion and adds nothing.
    /// </summary>
    public void AddSweptData(SweepBlockData data, long dataID, string name)
    {
      if (data.SweepParams.Count == 0)
      {
        MessageSink.Sink.DebugAssert(0 != data.SweepParams.Count, this, "We have no items in the Data Sweep List.  BlockData.cs - AddSweptData");
      }
      else
      {
        SweepParamData paramData = data.SweepParams[dataID];
        long type = long.Parse(paramData.Type);
        // Only types 0 and 1 are copied, and both Start and Stop go under the same name, so that
        // key holds two values in that order.
        if (type < 2) // can't do lists
        {
          KeyValuePairs.AddItem(name, paramData.Start);
          KeyValuePairs.AddItem(name, paramData.Stop);
        }
      }
    }


    public bool Bind(VariableDefinition varD)
    {
      BlockRule rule = varD.ClassDefinition as BlockRule;
      // new Guid throws if rule.Type is null or not GUID text; a non-BlockRule class definition
      // simply fails to bind.
      if ((rule != null) && Type.Equals(new Guid(rule.Type)))
      {
        m_BoundBlockRule = rule;
        return true;
      }
      return false;
    }

    /// <summary>
    /// The name is an alias in the bound rule's Parameters. The ParamID key is tried first, then
    /// XMLAddress. A key with exactly one value is converted to the rule's DataType. A key with
    /// several values reports a debug failure and falls through to the next key, or to null.
    /// </summary>
    public object LookupVariable(string name)
    {
      if (m_BoundBlockRule != null)
      {
        ParameterRule pRule;
        m_BoundBlockRule.Parameters.TryGetValue(name, out pRule);
        if (pRule != null)
        {
          List<string> values;

          if (KeyValuePairs.TryGetValue(pRule.ParamID, out values))
          {
            if (values.Count == 1)
            {
              return DotNetCSHelpers.GetStringAsType(pRule.DataType, values[0]);
            }
            else
            {
              MessageSink.Sink.DebugFail(this, new Exception("Cannot get value for parameter with multiple potential values."));
            }
          }

          if (KeyValuePairs.TryGetValue(pRule.XMLAddress, out values))
          {
            if (values.Count == 1)
            {
              return DotNetCSHelpers.GetStringAsType(pRule.DataType, values[0]);
            }
            else
            {
              MessageSink.Sink.DebugFail(this, new Exception("Cannot get value for parameter with multiple potential values."));
            }
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Hook for subclasses, called by Create once the XML has been parsed.
    /// </summary>
    protected virtual void PostCreate()
    {
    }

    #endregion
  }

  #endregion


  #region LVDataReader

  class LVDataReader
  {
    private System.Xml.XmlReader m_Reader;
    private DictionaryList<string, string> m_Dictionary;
    /// <summary>
    /// The top of the stack is the path of the innermost open element; it is seeded with "/", so
    /// every key begins with "//".
    /// </summary>
    private Stack<string> m_CurrentObject = new Stack<string>();
    /// <summary>
    /// Cleared when ReadInnerXml has already moved the reader past an element, so Parse must not
    /// call Read again and skip a node.
    /// </summary>
    private bool m_Advance;
    /// <summary>
    /// Keeps the predicate from the last Name element, and applies it to every later Val until
    /// another Name replaces it.
    /// </summary>
    private string m_RecentName;

     DictionaryList<string, string> Dictionary
    {
      get { return m_Dictionary; }
      set { m_Dictionary = value; }
    }


    public LVDataReader(DictionaryList<string, string> dictionary, string xml)
    {
      Dictionary = dictionary;

      StringReader sr = new StringReader(xml);
      System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
      // Fragment conformance lets the XML hold several top-level elements, and whitespace and
      // comments are dropped so that only elements and end tags reach Parse.
      settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
      settings.IgnoreWhitespace = true;
      settings.IgnoreComments = true;

      m_Reader = System.Xml.XmlReader.Create(sr, settings);
      m_CurrentObject.Push("/");
    }

    /// <summary>
    /// Only elements and end elements are acted on. Each pushed element is popped by its end tag,
    /// while Name and Val are consumed whole with their end tags, so the stack stays balanced.
    /// </summary>
    public void Parse()
    {
      m_Advance = true;
      bool stillReading = m_Reader.Read();
      while (stillReading)
      {
        switch (m_Reader.NodeType)
        {
          case System.Xml.XmlNodeType.Element:
            {
              processElement();
               break;
            }
          case System.Xml.XmlNodeType.EndElement:
            {
              processEndElement();
              break;
            }
        }
        if (m_Advance)
        {
          stillReading = m_Reader.Read();
        }
        m_Advance = true;
      }
    }

    private void processElement()
    {
      string cur = m_CurrentObject.Peek();
      string elementName = m_Reader.Name;

      switch (elementName)
      {

        case "Name":
          // For example, <Name>sourceBlockHandle</Name> stores [Name='sourceBlockHandle'], and
          // ReadInnerXml leaves the reader on the node after the end tag.
          m_RecentName = "[Name='" + m_Reader.ReadInnerXml() + "']";
          m_Advance = false;
          break;

        case "Val":
          // Under //LvVariant/Array/Cluster/U32, a Val following that Name yields the key
          // //LvVariant/Array/Cluster/U32[Name='sourceBlockHandle']/Val. Val is not pushed,
          // because its end tag is consumed here.
          cur += m_RecentName + "/Val";
          Dictionary.AddItem(cur ,m_Reader.ReadInnerXml());
          m_Advance = false;
          break;

        default:
          cur += "/" + elementName;
          // A self-closed element gets no end tag to pop it, so it is not pushed.
          if (!m_Reader.IsEmptyElement)
            m_CurrentObject.Push(cur);
          break;
      }
    }

    private void processEndElement()
    {
      m_CurrentObject.Pop();
    }
  }

  #endregion
}
