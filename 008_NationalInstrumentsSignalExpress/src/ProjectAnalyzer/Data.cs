/*
 * Declares a flags enum of dependency kinds between executions, and two contracts: one exposing a
 * symbol table of variable definitions, one binding variables and looking them up by name.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    [Flags]
    public enum ExecutionDependencyType
    {
        None = 0x0,
        Trigger = 0x1,
        SampleClock = 0x2,
        ReferenceClock = 0x4,
        MasterTimebase = 0x8,
        FrontPanelSignal = 0x10,
        Execution = 0x20,
        /// <summary>
        /// Equals 0xF, the four timing bits; Any below equals 0x3F, every single bit.
        /// </summary>
        TimeOrTrig = (Trigger) | (SampleClock) | (ReferenceClock) | (MasterTimebase),
        Any = (Trigger) | (SampleClock) | (ReferenceClock) | (MasterTimebase) | (FrontPanelSignal) | (Execution),
    }

    public interface IHasVariables
    {
        SymbolTable<VariableDefinition> SymbolTable { get; }
    }

    public interface IData
    {
        bool Bind(VariableDefinition varD);
        object LookupVariable(string name);
    }
}
