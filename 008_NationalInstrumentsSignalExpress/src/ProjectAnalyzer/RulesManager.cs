/*
 * RulesManager is a lazily created single instance that parses the ID_RULES resource once and
 * keeps the resulting default rules and symbol table.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
  #region RulesManager

  public class RulesManager
  {
    private static RulesManager s_Mgr;
    List<AnalyzerRule> m_DefaultRules;
    SymbolTable<object> m_SymbolTable;

    private RulesManager()
    {
      // The reader's SymbolTable is read after Parse has run.
      RulesReader reader = new RulesReader(Properties.Resources.ID_RULES);
      m_DefaultRules = reader.Parse();
      m_SymbolTable = reader.SymbolTable;
    }

    public static RulesManager Mgr
    {
      get
      {
        // The instance is built on first access, and every later access returns that same
        // instance.
        if (s_Mgr == null)
        {
          s_Mgr = new RulesManager();
        }
        return s_Mgr;
      }
    }

    public List<AnalyzerRule> DefaultRules
    {
      get { return m_DefaultRules; }
    }

    public SymbolTable<object> SymbolTable
    {
      get { return m_SymbolTable; }
    }
  }

  #endregion
}
