/*
 * Records one execution dependency between a source block and another block, together with a flag
 * type. Both TryCreate overloads parse handle and type text and then resolve handles by matching
 * BlockData.Unknown in the engine's block list. They return false and set ret to null when parsing
 * or resolution fails. GlobalData builds its ExecutionDependencies list from these results.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region ExecutionDependencyData

  public class ExecutionDependencyData
  {
    private BlockData m_SourceBlock;
    private BlockData m_OtherBlock;
    private ExecutionDependencyType m_DependencyType;
    /// <summary>
    /// One shared instance with type None, returned by the None property.
    /// </summary>
    private static ExecutionDependencyData s_NoDep = new ExecutionDependencyData(ExecutionDependencyType.None);

    public ExecutionDependencyData(ExecutionDependencyType type)
    {
      DependencyType = type;
    }

    public ExecutionDependencyData()
    {
    }

    public static bool TryCreate(string src, string other, string type, List<BlockData> blocks, out ExecutionDependencyData ret)
    {
      ret = null;
      long typeVal, srcHandle, otherHandle;
      if (!long.TryParse(src, out srcHandle) || !long.TryParse(other, out otherHandle) || !long.TryParse(type, out typeVal))
      {
        return false;
      }

      ret = new ExecutionDependencyData();
      // typeVal is a bit index: "0" gives 1, "2" gives 4, and "5" gives 32.
      ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2, typeVal);
      Guid selfLinkGuid;
      foreach (BlockData block in blocks)
      {
        // Because of the else, a block whose handle matches both src and other is set only as
        // SourceBlock here.
        if (block.Unknown == srcHandle)
        {
          ret.SourceBlock = block;
        }
        else if (block.Unknown == otherHandle)
        {
          ret.OtherBlock = block;
        }

        // When src and other are the same handle, OtherBlock is set only if that block's Type
        // matches the fixed self-link GUID; otherwise resolution fails below.
        if (block.Unknown == srcHandle && otherHandle == block.Unknown)
        {
          selfLinkGuid = new Guid("{1F139481-49C9-4a28-BA21-1E7A47D50DAF}");
          if (block.Type == selfLinkGuid)
          {
            ret.OtherBlock = block;
          }
        }
      }

      // Either handle left unresolved reports a debug failure and yields no dependency.
      if (ret.SourceBlock == null || ret.OtherBlock == null)
      {
        MessageSink.Sink.DebugFail(null, new Exception("Unable to resolve execution dependency"));
        ret = null;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Pairs the source block with a hardware-generation block rather than a second handle.
    /// </summary>
    public static bool TryCreate(string src, string type, List<BlockData> blocks, out ExecutionDependencyData ret)
    {
      ret = null;
      long typeVal, srcHandle;
      if (!long.TryParse(src, out srcHandle) || !long.TryParse(type, out typeVal))
      {
        return false;
      }

      BlockData generationBlock = null;
      BlockData sourceBlock = null;
      // The loop stops at the source block, so only generation blocks listed before it count, and
      // the last of those wins. If the source block is first in the list, nothing is created.
      foreach (BlockData block in blocks)
      {
        if (block.Unknown == srcHandle)
        {
          sourceBlock = block;
          break;
        }
        if (block.Block.BlockKind == mxwBlock.mxwBlockKind.mxwHWGenerationBlockKind)
        {
          generationBlock = block;
        }
      }

      if (generationBlock != null && sourceBlock != null)
      {
        ret = new ExecutionDependencyData();
        ret.DependencyType = (ExecutionDependencyType)(int)Math.Pow(2, typeVal);
        ret.SourceBlock = sourceBlock;
        ret.OtherBlock = generationBlock;
        return true;
      }
      return false;
    }

    public static ExecutionDependencyData None
    {
      get { return s_NoDep; }
    }

    public ExecutionDependencyType DependencyType
    {
      get { return m_DependencyType; }
      set { m_DependencyType = value; }
    }

    public BlockData OtherBlock
    {
      get { return m_OtherBlock; }
      set { m_OtherBlock = value; }
    }

    public BlockData SourceBlock
    {
      get { return m_SourceBlock; }
      set { m_SourceBlock = value; }
    }
  }

  #endregion
}
