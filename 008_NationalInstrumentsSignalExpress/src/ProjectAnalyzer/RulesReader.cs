/*
 * Turns rule XML text into AnalyzerRule objects, building each rule's expression tree plus a
 * shared table of block and parameter aliases. Parse walks the reader node by node: element starts
 * dispatch on the tag name, a stack of open containers gives the parent that new operands,
 * parameters and definitions attach to, and each end tag pops one entry. Tags whose text is read
 * whole also consume their end tag, so they push nothing and tell the loop not to read again.
 * After Parse, SymbolTable and BlockRules hold the aliases collected across all rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Diagnostics;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// XML rule parser
    /// </summary>
    public class RulesReader
    {
        /// <summary>
        /// Shared by Parse and every helper; GetContentValue moves it forward itself, which is why
        /// m_Advance exists.
        /// </summary>
        private XmlReader m_Reader;
        /// <summary>
        /// The most recently opened RULE; SEVERITY, DESCRIPTION and NAME write to it, and
        /// postProcessOperand sets its root operation.
        /// </summary>
        private AnalyzerRule m_Rule;
        /// <summary>
        /// Cleared when a helper has already moved the reader to the next node, so Parse must not
        /// call Read again and skip that node.
        /// </summary>
        private bool m_Advance;
        /// <summary>
        /// Open containers, innermost on top; a null entry marks tags such as RULESET, DEFINE or an
        /// unknown OPERATOR that own nothing but still need a slot for their end tag to pop.
        /// </summary>
        private Stack<Object> m_CurrentObject = new Stack<object>();

        private List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
        /// <summary>
        /// Aliases from BLOCK and PARAM tags across all rules, where the first object registered
        /// under an alias keeps it; DEFINE resolves its class attribute here.
        /// </summary>
        private SymbolTable<Object> m_SymbolTable = new SymbolTable<object>();
        /// <summary>
        /// Each distinct BlockRule created, in creation order; a block reused by alias is not added
        /// again.
        /// </summary>
        private List<BlockRule> m_BlockRules = new List<BlockRule>();

        public SymbolTable<Object> SymbolTable 
        { 
            get 
            { 
                return m_SymbolTable; 
            } 
        }

        public List<BlockRule> BlockRules 
        { 
            get 
            { 
                return m_BlockRules; 
            } 
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">string of the xml to read</param>
        public RulesReader(string data)
        {
            StringReader stringReader = new StringReader(data);
            XmlReaderSettings settings = new XmlReaderSettings();
            // Fragment conformance lets the text hold several top-level elements, such as RULE
            // tags without an enclosing RULESET.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            // Skipping whitespace and comments leaves Parse to see only elements, end tags and
            // text.
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            m_Reader = XmlReader.Create(stringReader, settings);
        }

        /// <summary>
        /// parse the xml
        /// </summary>
        /// <returns>a list of all of the rules parsed</returns>
        public List<AnalyzerRule> Parse()
        {
            m_Advance = true;
            bool res = m_Reader.Read();
            while (res)
            {
                switch (m_Reader.NodeType)
                {
                    case XmlNodeType.Element:
                        processElement();
                        break;
                    case XmlNodeType.EndElement:
                        processEndElement();
                        break;
                }
                // After ReadInnerXml the reader already sits on the node after the element's end
                // tag; reading again here would skip that node, for example a NAME that directly
                // follows a DESCRIPTION.
                if (m_Advance) 
                {
                    res = m_Reader.Read();
                }
                // Reset for the next node, so only the step that consumed content suppresses the
                // read.
                m_Advance = true;
            }
            return m_Rules;
        }


        /// <summary>
        /// process an element and create objects defined by that element
        /// </summary>
        private void processElement()
        {
            switch (m_Reader.Name)
            {
                case "RULESET":  //RuleSet is not currently used.
                    m_CurrentObject.Push(null); break;
                case "RULE":
                    // Following SEVERITY, DESCRIPTION and NAME tags fill this rule until the next
                    // RULE starts.
                    m_Rule = CreateRule();
                    m_CurrentObject.Push(m_Rule);
                    m_Rules.Add(m_Rule);
                    break;
                case "BLOCK":
                    m_CurrentObject.Push(CreateBlock()); //create block
                    break;
                case "PARAM":
                    m_CurrentObject.Push(CreateParameter());
                    break;
                case "OPERATOR":
                    // processOperator attaches the operator to its parent before it is pushed, so
                    // its own nested VALUE, VAR and OPERATOR children then attach to it.
                    m_CurrentObject.Push(processOperator());
                    break;
                // VALUE and VAR read their whole content, end tag included, so they push nothing
                // and have no EndElement to pop.
                case "VALUE":
                    processValue();
                    break;
                case "VAR":
                    ProcessVar();
                    break;
                case "SEVERITY":
                    // These store the element content as a string and need a RULE to have been
                    // opened already.
                    m_Rule.SetSeverity(GetContentValue());
                    break;
                case "DESCRIPTION":
                    m_Rule.Description = GetContentValue();
                    break;
                case "NAME":
                    m_Rule.Name = GetContentValue();
                    break;
                case "DEFINE":
                    m_CurrentObject.Push(processDefinition());
                    break;
                default:
                    // An unrecognised tag is reported and nothing is pushed.
                    MessageSink.Sink.DebugFail(this, new Exception("Invalid xml tag: " + m_Reader.Name));
                    break;
            }
        }

        /// <summary>
        /// Process a variable definition
        /// </summary>
        /// <returns></returns>
        private Object processDefinition()
        {
            // Peek runs before the DEFINE's own push, so the top is the enclosing container; only
            // a DEFINE placed directly inside RULE finds a rule here.
            AnalyzerRule rule = m_CurrentObject.Peek() as AnalyzerRule;
            string className = m_Reader.GetAttribute("class");
            string name = m_Reader.GetAttribute("name");
            object classDefinition = null;
            // The null check keeps the lookup from receiving a null key.
            if (className != null)
            {
                SymbolTable.TryGetValue(className, out classDefinition);
            }
            if (className == null || name == null || classDefinition == null || rule == null)
            {
                MessageSink.Sink.DebugFail(this, new Exception(
                    "Rule Definition requires class and name field, and that class can be resolved to an object. Also it must be embedded in a RULE"));
            } else {
               // The definition goes into the rule's own table, and a second DEFINE with the same
               // name in one rule is ignored by TryAdd. Example: class="B1", read after a BLOCK
               // with alias B1, resolves to that BlockRule.
               rule.SymbolTable.TryAdd(name, new VariableDefinition(name, className, classDefinition));
            }
            // The caller pushes this null so the DEFINE end tag has an entry to pop.
            return null;
        }

        /// <summary>
        /// Process a variable tag
        /// </summary>
        private void ProcessVar()
        {
            // The variable keeps only its name; nothing checks it against a symbol table during
            // parsing.
            postProcessOperand(new Variable(GetContentValue()));
        }

        /// <summary>
        /// Process a value from the tag <value>
        /// </summary>
        /// <returns>a static operand holding either a string, double or a boolean</returns>
        private Object processValue()
        {
            StaticOperand val;
            // Attributes must be read before GetContentValue, since ReadInnerXml moves the reader
            // off this element.
            string type = m_Reader.GetAttribute("type");

            string text = GetContentValue();
            switch (type)
            {
                case "number":
                    // Rule text writes numbers with a decimal point whatever the culture.
                    // Double.Parse throws on text that is not a number; the boolean case likewise
                    // throws unless the text is "true" or "false" in any letter case.
                    val = new StaticOperand(Double.Parse(text, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "boolean":
                    val = new StaticOperand(Boolean.Parse(text)); break; 
                default:
                    // Any other type, or none, keeps the text as a string.
                    val = new StaticOperand(text); break;
            }
            // Attached to the enclosing rule or operator; processElement does not push the
            // returned value.
            postProcessOperand(val);
            return val;
        }

        /// <summary>
        /// Gets elements contenet (as a string)
        /// </summary>
        /// <returns>xml as a string</returns>
        private string GetContentValue()
        {
            // Returns the markup inside the element rather than only its text, and leaves the
            // reader on the node after the end tag.
            string contentsOfElement = m_Reader.ReadInnerXml();
            m_Advance = false;
            return contentsOfElement;
        }

        /// <summary>
        /// Process an operator in an expression
        /// </summary>
        /// <returns>the operator processed</returns>
        private Object processOperator()
        {
            // Stays null for an unknown type; postProcessOperand then ignores it, and null is
            // pushed so the end tag still pops.
            Operand op = null;
            string type = m_Reader.GetAttribute("type");
            switch (type)
            {
                case "AND":
                    op = new And(); break;
                case "EQUAL":
                    op = new Equal(); break;
                case "NOT_EQUAL":
                    op = new NotEqual(); break;
                case "OR":
                    op = new Or(); break;
                case "FLOW":
                    op = new DataFlow(); break;
                case "DIVIDE":
                    op = new Divide(); break;
                case "UNKNOWN":
                    op = new Unknown(); break;
                case "EXISTS":
                    op = new Exists(); break;
                case "GREATER":
                    op = new Greater(); break;
                case "IS_CONTROLLER":
                    op = new IsLoopController(); break;
                case "CONTROLLER":
                    op = new LoopController(); break;
                case "NOT":
                    op = new Not(); break;
                case "BETWEEN":
                    op = new Between(); break;
                case "DEPENDENCY":
                    // Only DEPENDENCY reads an extra attribute, which goes unchanged to its
                    // constructor.
                    op = new ExecutionDependency(m_Reader.GetAttribute("info")); break;
                default:
                    MessageSink.Sink.DebugFail(this, new Exception("Unknown operator: " + type)); break;
            }
            postProcessOperand(op);
            return op;
        }

        /// <summary>
        /// A helper for post processing complex operands (operators, values, var)
        /// </summary>
        /// <param name="o">the operand</param>
        private void postProcessOperand(Operand o)
        {
            if (o != null)
            {
                // The top is the enclosing container because operands are attached before their
                // own push. A rule on top takes the operand as its root operation and replaces any
                // earlier one; an operator on top appends it; any other top, such as a BLOCK or
                // null, drops it.
                AnalyzerRule rule = m_CurrentObject.Peek() as AnalyzerRule;
                Operator parent = m_CurrentObject.Peek() as Operator;
                if (rule != null)
                {
                    m_Rule.Operation = o;
                } else if (parent != null)
                {
                    // Children are appended in document order. Example: RULE > OPERATOR AND > VAR,
                    // VALUE gives Operation = And with Operands [Variable, StaticOperand].
                    parent.Operands.Add(o);
                }
            }
        }

        private void processEndElement()
        {
            // Every pushing tag adds exactly one entry, so this removes the container that the end
            // tag closes.
            m_CurrentObject.Pop();
        }

        /// <summary>
        /// Built in function. Creates an analyzer rule
        /// </summary>
        /// <returns>the rule created</returns>
        private AnalyzerRule CreateRule()
        {
            // Boolean.Parse throws if the compare attribute is missing or is not true or false in
            // some letter case.
            return new AnalyzerRule { CompareLogic = Boolean.Parse(m_Reader.GetAttribute("compare")), ID = m_Reader.GetAttribute("id") };
        }

        /// <summary>
        /// Built in function. Creates a Block rule
        /// </summary>
        /// <returns>the rule created</returns>
        private BlockRule CreateBlock()
        {
            string alias = m_Reader.GetAttribute("alias");
            object obj = null;
            // An alias already registered as a block reuses that BlockRule, so several rules
            // naming one alias share one object. The alias attribute is required, since a null key
            // makes the lookup throw.
            SymbolTable.TryGetValue(alias, out obj);
            BlockRule block = obj as BlockRule;
            // If the alias names something else, such as a PARAM, a new block is still built and
            // listed, but TryAdd leaves the table entry unchanged.
            if (block == null)
            {
                block = new BlockRule();
                block.Alias = alias;
                block.Type = m_Reader.GetAttribute("type");
                SymbolTable.TryAdd(block.Alias, block);
                m_BlockRules.Add(block);
            }
            return block;
        }

        /// <summary>
        /// Built in function. Creates a block parameter
        /// </summary>
        /// <returns>the parameter created</returns>
        private ParameterRule CreateParameter()
        {
            ParameterRule p = new ParameterRule();
            p.Alias = m_Reader.GetAttribute("alias");
            p.ParamID = m_Reader.GetAttribute("paramID");
            p.XMLAddress = m_Reader.GetAttribute("xmlstring");
            p.DataType = typeof(string);
            // The type text maps number to double and boolean to bool; anything else, including no
            // attribute, stays string.
            switch (m_Reader.GetAttribute("type"))
            {
                case "number":
                    p.DataType = typeof(double); break;
                case "boolean":
                    p.DataType = typeof(bool); break;
                default:
                    p.DataType = typeof(string); break;
            }
            // PARAM must sit directly inside BLOCK; any other top gives a null block, and the next
            // line then throws.
            BlockRule block = m_CurrentObject.Peek() as BlockRule;
            p.Block = block;
            block.Parameters.Add(p.Alias, p);
            // Also registered in the shared table, where the first object under an alias wins,
            // whether it is a block or a parameter.
            SymbolTable.TryAdd(p.Alias, p);
            return p;
        }
    }
}
