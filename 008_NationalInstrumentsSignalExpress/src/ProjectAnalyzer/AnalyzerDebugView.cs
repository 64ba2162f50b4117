/*
 * A debug window with a text box and a context menu over analyzer input. The owner supplies Rules
 * and BlockData. The menu can dump each block's XML, parse the box's text as rules and append them
 * to the RulesManager's default rules, or write a summary of the blocks' keys and values and of
 * this view's rules. A user close only hides the window, so the same instance can be shown again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public partial class AnalyzerDebugView : Form
    {
        private List<AnalyzerRule> m_Rules = new List<AnalyzerRule>();
        public List<AnalyzerRule> Rules
        {
            set
            {
                // Replaces the list reference; the view keeps no copy of its own.
                m_Rules = value;
            }
            get
            {
                return m_Rules;
            }
        }
        private List<BlockData> m_BlockData = new List<BlockData>();
        public List<BlockData> BlockData
        {
            set
            {
                m_BlockData = value;
            }
            get
            {
                return m_BlockData;
            }
        }
        public AnalyzerDebugView()
        {
            InitializeComponent();
            m_TextBox.ContextMenuStrip = m_ContextMenu;
            // Mono's TextBox shows its own edit menu over ContextMenuStrip until ContextMenu is
            // cleared; on .NET this changes nothing.
            m_TextBox.ContextMenu = null;
        }


        private void showBlocksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The XML strings are appended one after another with no separator, so an empty
            // BlockData leaves the box blank.
            m_TextBox.Text = "";
            foreach (BlockData block in this.BlockData)
            {
                m_TextBox.Text += block.XML;
            }
        }

        private void showRulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                List<AnalyzerRule> rules;
                // The current text of the box is the input, so rules can be typed or pasted in and
                // then added.
                RulesReader reader = new RulesReader(m_TextBox.Text);
                rules = reader.Parse();
                // Parse must return before anything is added. A parse failure therefore adds no
                // rules, and the empty catch below shows no message. The rules go to the shared
                // default rules, not to this view's Rules list.
                RulesManager.Mgr.DefaultRules.AddRange(rules);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes what the rules see: each block's name, type and handle with the keys and values
        /// read from its XML (the keys a PARAM's xmlstring names), then this view's rules.
        /// </summary>
        private void writeDebugInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (BlockData block in this.BlockData)
            {
                text.AppendFormat("Block {0} {1} handle {2}\r\n", block.Name, block.Type.ToString("B"), block.Unknown);
                foreach (KeyValuePair<string, List<string>> pair in block.KeyValuePairs)
                {
                    // All the values for a key are joined on one line, separated by ", ".
                    text.AppendFormat("  {0} = {1}\r\n", pair.Key, string.Join(", ", pair.Value.ToArray()));
                }
            }
            foreach (AnalyzerRule rule in this.Rules)
            {
                text.AppendFormat("Rule {0} ({1}): {2}\r\n", rule.ID, rule.Severity, rule.Name);
            }
            m_TextBox.Text = text.ToString();
        }

        private void AnalyzerDebugView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is turned into a hide. A close for any other
            // reason, such as application shutdown, still goes through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

    }
}
