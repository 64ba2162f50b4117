using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region RulesEngine

  public class RulesEngine
  {
    List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
    List<BlockData> m_DataList = new List<BlockData>();
    List<VarBinding> m_VariableBindings = new List<VarBinding>();
    int m_VariableBindingIndex;
    GlobalData m_GlobalData;

    public GlobalData GlobalData
    {
      get { return m_GlobalData; }
      set { m_GlobalData = value; }
    }

    public List<AnalyzerRule> Rules
    {
      get { return m_Rules; }
    }

    public List<BlockData> DataList
    {
      get { return m_DataList; }
    }

    /// <summary>
    /// Returns one binding per met rule, in rule order.
    /// </summary>
    public List<RuleBinding> Eval()
    {
      System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
      List<RuleBinding> bindings = new List<RuleBinding>();
      RuleBinding binding;

      foreach (AnalyzerRule rule in Rules)
      {
        // IsRuleMet leaves m_VariableBindings on the passing combination, so CurrentData must be
        // read before the next rule is tested. Only top-level bindings are read, and each block is
        // added once.
        if (IsRuleMet(rule))
        {
          binding = new RuleBinding();
          binding.Rule = rule;
          foreach (VarBinding varBinding in m_VariableBindings)
          {
            BlockData data = varBinding.CurrentData as BlockData;
            if (data != null)
            {
              if (binding.MatchingBlocks.IndexOf(data) == -1)
              {
                binding.MatchingBlocks.Add(data);
              }
            }
          }

          bindings.Add(binding);
        }
      }


      return bindings;
    }

    /// <summary>
    /// Resolves a dotted path such as "a.b". "a" is matched by name among the top-level bindings.
    /// "b" is asked of a's bound data, and if that gives null, it is looked for among a's
    /// sub-bindings.
    /// </summary>
    public object LookupVariable(string path)
    {
      char[] seg = { '.' };
      string[] names = path.Split(seg);
      object ret = null;

      List<VarBinding> bindings = m_VariableBindings;
      // go down the bindings hierarchy
      foreach (string name in names)
      {
        IData currentValue = ret as IData;
        // if we are a block then get it from there
        if (currentValue != null)
        {
          ret = currentValue.LookupVariable(name);
        }

        // otherwise go through the bindings
        if (ret == null)
        {
          List<VarBinding> level = bindings;
          // a name that matches no binding leaves none for the names after it
          bindings = new List<VarBinding>();
          foreach (VarBinding b in level)
          {
            if (b.Var.Name.CompareTo(name) == 0)
            {
              ret = b.CurrentData;
              // move to the next level of the bindings
              bindings = b.SubVarBindings;
              break;
            }
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// Given a rule,
    /// this method will gather all possible 
    /// bindings for the variables of the operands and then 
    /// test that rule with every possible combination of the 
    /// binding
    /// </summary>
    /// <param name="rule"></param>
    /// <returns></returns>
    private bool IsRuleMet(AnalyzerRule rule)
    {
      // this code is for enumerating the bindings and testing 
      // every scenario - it can be slow and does a lot of String
      // to object conversion
      // A rule without an operation (its operator was refused by the reader) is not met, as a
      // rule that throws is not.
      if (rule.Operation == null)
        return false;
      InitializeOperands(rule.Operation);
      // Operands need Engine set first, since their Eval reads engine state.
      m_VariableBindings = VarBinding.FindAllBindings(rule, DataList.ConvertAll<IData>(ConvertBindable));
      // Starts at -1 so the first MoveNext lands on the first combination.
      m_VariableBindingIndex = -1;
      while (VarBinding.MoveNext(m_VariableBindings, ref m_VariableBindingIndex))
      {
        try
        {
          // An exception counts as failure for this combination only. Testing stops at the first
          // success.
          if (rule.Test()) 
          { 
            return true; 
          }
        }
        catch (Exception) { }
      }
      return false;
    }

    public IData ConvertBindable(BlockData data)
    {
      return data;
    }

    /// <summary>
    /// Recursivly set up all the operands on the operator
    /// </summary>
    /// <param name="op"></param>
    private void InitializeOperands(Operand op)
    {
      // Sets Engine on every node of the expression tree, depth first.
      op.Engine = this;
      Operator aop = op as Operator;
      if(aop != null)
      {
        foreach (Operand v in aop.Operands)
        {
          InitializeOperands(v);
        }
      }
    }
  }

  #endregion
}
