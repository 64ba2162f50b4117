using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Tests
{
	public class RulesEngineTests
	{
		static readonly Guid Generate= new Guid("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}"), Acquire= new Guid("{382169D0-064C-4440-801C-BBB517355204}");

		static string Dbl(string name,double val)=> $"<DBL><Name>{name}</Name><Val>{val.ToString(CultureInfo.InvariantCulture)}</Val></DBL>";

		// A step as the host hands it to the analyzer: the task's block and the XML of its settings.
		static BlockData Block(long handle,string name,Guid type,string settings)=>
			BlockData.Create(TaskManager.Manager.GetTask(801).GetBlock(handle,name,type,Guid.NewGuid(),0),"<LvVariant><Cluster>"+settings+"</Cluster></LvVariant>");

		static string Names(RuleBinding b)=> string.Join(",",b.MatchingBlocks.Select(d=> d.Name));

		[Fact]
		public void DefaultRulesAreParsedFromTheResource()
		{
			List<AnalyzerRule> rules= RulesManager.Mgr.DefaultRules;
			Assert.Equal(new[]{ "ALIASING","TRIGGERED","RATE_RANGE" },rules.Select(r=> r.ID).Take(3));
			Assert.Equal(AnalyzerRule.RuleSeverity.Warning,rules[0].Severity);
			Assert.Equal("Signal above the Nyquist frequency",rules[0].Name);
			Assert.Equal(2,rules[0].SymbolTable.Dictionary.Count);
			var greater= Assert.IsType<Greater>(rules[0].Operation);
			Assert.IsType<Divide>(greater.Operands[1]);
			Assert.Equal(ExecutionDependencyType.TimeOrTrig,Assert.IsType<ExecutionDependency>(rules[1].Operation).Type);
			Assert.False(rules[2].CompareLogic);
			Assert.Equal(3,Assert.IsType<Between>(rules[2].Operation).Operands.Count);
			var acquire= Assert.IsType<BlockRule>(RulesManager.Mgr.SymbolTable.Dictionary["Acquire"]);
			Assert.Equal("//LvVariant/Cluster/DBL[Name='Rate']/Val",acquire.Parameters["SampleRate"].XMLAddress);
			Assert.Equal(typeof(double),acquire.Parameters["SampleRate"].DataType);
		}

		// The analyzer run: the default rules over a generation and two acquisitions, the fast one
		// triggered by the generation. Each rule binds the combination of blocks that meets it.
		[Fact]
		public void EvalBindsTheBlocksThatMeetEachRule()
		{
			var engine= new RulesEngine();
			var global= new GlobalData(engine);
			engine.Rules.AddRange(RulesManager.Mgr.DefaultRules.Take(3));
			engine.DataList.Add(Block(1,"Sine",Generate,Dbl("Frequency",1000)+Dbl("Amplitude",1)));
			engine.DataList.Add(Block(2,"Fast",Acquire,Dbl("Rate",10000)));
			engine.DataList.Add(Block(3,"Slow",Acquire,Dbl("Rate",1000)));
			global.SetBlockDependencies("<LvVariant><Array><Cluster><U32><Name>sourceBlockHandle</Name><Val>1</Val></U32>"
				+"<U32><Name>destinationBlockHandle</Name><Val>2</Val></U32><EW><Name>signalType</Name><Val>0</Val></EW></Cluster></Array></LvVariant>");

			List<RuleBinding> found= engine.Eval();

			Assert.Equal(new[]{ "ALIASING","TRIGGERED" },found.Select(b=> b.Rule.ID));
			Assert.Equal("Sine,Slow",Names(found[0]));
			Assert.Equal("Sine,Fast",Names(found[1]));
		}

		// A self-closed element in a step's settings keeps the keys of the elements after it.
		[Fact]
		public void EmptyElementLeavesTheStepsFollowingKeysInPlace()
		{
			var engine= new RulesEngine();
			new GlobalData(engine);
			engine.Rules.AddRange(RulesManager.Mgr.DefaultRules.Take(3));
			engine.DataList.Add(Block(21,"Sine",Generate,"<Path/>"+Dbl("Frequency",1000)+Dbl("Amplitude",1)));
			engine.DataList.Add(Block(22,"Slow",Acquire,"<Unit></Unit><Tags/>"+Dbl("Rate",1000)));

			Assert.Equal("Sine,Slow",Names(Assert.Single(engine.Eval())));
		}

		// A rule typed into the debug view brings its own block definitions; it binds only to a
		// block whose type and parameter value meet it, the numbers of both read with a decimal
		// point whatever the culture. A rule whose operator the reader refused is kept but never met.
		[Fact]
		public void TypedRuleBindsOnlyMatchingBlocks()
		{
			CultureInfo culture= Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture= new CultureInfo("de-DE");
			try
			{
				var rules= new RulesReader(@"<RULE id=""BAD"" compare=""true""><OPERATOR type=""LESS""></OPERATOR></RULE><BLOCK alias=""Gen"" type=""{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}"">
					<PARAM alias=""Amp"" xmlstring=""//LvVariant/Cluster/DBL[Name='Amplitude']/Val"" type=""number""></PARAM></BLOCK>
					<RULE id=""LOUD"" compare=""true""><DEFINE class=""Gen"" name=""g""></DEFINE>
					<OPERATOR type=""GREATER""><VAR>g.Amp</VAR><VALUE type=""number"">5.5</VALUE></OPERATOR></RULE>").Parse();
				var engine= new RulesEngine();
				new GlobalData(engine);
				engine.Rules.AddRange(rules);
				engine.DataList.Add(Block(11,"Quiet",Generate,Dbl("Amplitude",5.25)));
				engine.DataList.Add(Block(12,"Loud",Generate,Dbl("Amplitude",5.75)));
				engine.DataList.Add(Block(13,"Input",Acquire,Dbl("Amplitude",20)));

				Assert.Equal("Loud",Names(Assert.Single(engine.Eval())));
				engine.DataList.RemoveAt(1);
				Assert.Empty(engine.Eval());
			}
			finally { Thread.CurrentThread.CurrentCulture= culture; }
		}

		[Fact]
		public void MalformedRulesTextIsRejected()
		{
			Assert.Throws<XmlException>(()=> new RulesReader(@"<RULE id=""X"" compare=""true""><OPERATOR type=""AND"">").Parse());
			Assert.Throws<FormatException>(()=> new RulesReader(@"<RULE id=""X"" compare=""maybe""></RULE>").Parse());

			var failures= new List<string>();
			MessageSink.DebugFailHandler onFail= (s,e)=> failures.Add(e.Exception.Message);
			MessageSink.Sink.mxwDebugFail+= onFail;
			try
			{
				var rule= Assert.Single(new RulesReader(@"<RULE id=""X"" compare=""true""><OPERATOR type=""XOR""></OPERATOR><DEFINE class=""None"" name=""n""></DEFINE></RULE>").Parse());
				Assert.Null(rule.Operation);
				Assert.Empty(rule.SymbolTable.Dictionary);
			}
			finally { MessageSink.Sink.mxwDebugFail-= onFail; }
			Assert.Equal(2,failures.Count);
			Assert.Contains("Unknown operator: XOR",failures[0]);
		}
	}
}
