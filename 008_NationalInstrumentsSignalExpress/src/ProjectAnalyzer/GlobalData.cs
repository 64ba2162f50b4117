/*
 * Holds the execution dependencies that the rule operators query. The constructor registers the
 * instance as engine.GlobalData. The two Set methods parse LabVIEW variant XML with LVDataReader
 * into parallel value lists and turn each index into an ExecutionDependencyData. They resolve
 * handles against Engine.DataList, so the blocks must be loaded before those methods are called.
 * FindDependencies then returns the stored entries for a block pair.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;


namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region GlobalData

  public class GlobalData
  {
    private RulesEngine m_Engine;

    public List<ExecutionDependencyData> ExecutionDependencies
    {
      get { return m_ExecutionDependencies; }
    }
    List<ExecutionDependencyData> m_ExecutionDependencies = new List<ExecutionDependencyData>();

    private RulesEngine Engine
    {
      get { return m_Engine; }
    }

    public GlobalData(RulesEngine engine)
    {
      m_Engine = engine;
      engine.GlobalData = this;
    }

    public void SetBlockDependencies(string xml)
    {
      DictionaryList<string, string> dictionary = new DictionaryList<string, string>();
      LVDataReader reader = new LVDataReader(dictionary, xml);
      reader.Parse();
      List<string> srcList, otherList,types;
		  // If any of the three lists is missing, this returns silently with nothing added.
		  if (! (dictionary.TryGetValue("//LvVariant/Array/Cluster/U32[Name='sourceBlockHandle']/Val", out srcList)
        && dictionary.TryGetValue("//LvVariant/Array/Cluster/U32[Name='destinationBlockHandle']/Val", out otherList)
        && dictionary.TryGetValue("//LvVariant/Array/Cluster/EW[Name='signalType']/Val", out types)))
      {
        return;
      }
      else if ((srcList.Count != otherList.Count) || (srcList.Count != types.Count))
      {
        // The lists are read by shared index, so counts that differ stop the method after a debug
        // failure.
        MessageSink.Sink.DebugFail(this, new Exception("Block Trigger Dependencies data structure invalid."));
        return;
      }
      for (int i = 0; i < srcList.Count; ++i)
      {
        ExecutionDependencyData data;
        // Entries whose handles do not parse or resolve are skipped.
        if (ExecutionDependencyData.TryCreate(srcList[i], otherList[i], types[i], Engine.DataList, out data))
        {
          ExecutionDependencies.Add(data);
        }
      }
    }

    /// <summary>
    /// The pair is matched in either order, so FindDependencies(a, b) and FindDependencies(b, a)
    /// give the same entries.
    /// </summary>
    public List<ExecutionDependencyData> FindDependencies(BlockData bOne, BlockData bTwo)
    {
      List<ExecutionDependencyData> dependencies = new List<ExecutionDependencyData>();
      foreach (ExecutionDependencyData d in ExecutionDependencies)
      {
        if ((d.SourceBlock == bOne && d.OtherBlock == bTwo) ||
           (d.SourceBlock == bTwo && d.OtherBlock == bOne))
        {
          dependencies.Add(d);
        }
      }
      return dependencies;
    }

    public void SetBlockExecutionDependencies(string xml)
    {
      DictionaryList<string, string> dictionary = new DictionaryList<string, string>();
      LVDataReader reader = new LVDataReader(dictionary, xml);
      reader.Parse();
      List<string> stepped, other, types;
      if (!(dictionary.TryGetValue("//LvVariant/Array/Cluster/U32[Name='sourceBlockHandle']/Val", out other)
        && dictionary.TryGetValue("//LvVariant/Array/Cluster/U32[Name='blockHandle']/Val", out stepped)
        && dictionary.TryGetValue("//LvVariant/Array/Cluster/EW[Name='stepType']/Val", out types)))
      {
        return;
      }
      else if ((stepped.Count != other.Count) || (stepped.Count != types.Count))
      {
        // Unlike SetBlockDependencies, this reports the mismatch but does not return.
        MessageSink.Sink.DebugFail(this, new Exception("Block Trigger Dependencies data structure invalid."));
      }
      for (int i = 0; i < stepped.Count; ++i)
      {
        try
        {
          long typeVal = long.Parse(types[i]);
          ExecutionDependencyData data = null;
          // A stepType of 2 links the two handles with type "5", which is flag 32. A stepType of 1
          // links the stepped block to a generation block. Any other stepType adds nothing.
          if (typeVal == 2) // callback
          {
            ExecutionDependencyData.TryCreate(stepped[i], other[i], "5", Engine.DataList, out data);
          }
          else if (typeVal == 1) // sweep
          {
            ExecutionDependencyData.TryCreate(stepped[i], "5", Engine.DataList, out data);
          }
          if (data != null)
          {
            ExecutionDependencies.Add(data);
          }
        }
        catch (Exception)
        {
        }
      }
    }

  }

  #endregion
}
