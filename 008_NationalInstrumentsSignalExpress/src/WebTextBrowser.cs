/*
 * Shows an event's details either as a web page in the WebBrowser or as text in the read-only
 * RichTextBox. Both controls fill this one, and each Show method makes exactly one of them
 * visible. Setting Item picks the Show method from the event's message type. Under Mono, where
 * s_CanRender is false, HTML is reduced to plain text by HTMLText and shown in the text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class WebTextBrowser : UserControl
	{
		public WebTextBrowser()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Mono's WebBrowser renders nothing, as it needs a browser engine that Mono does not ship.
		/// There the page's text is shown in the text box instead.
		/// </summary>
		static readonly bool s_CanRender = Type.GetType("Mono.Runtime") == null;

		public void ShowHTMLFile(string fileName)
		{
			// A path containing "::" addresses a topic inside a compiled help file, such as the
			// paths LocalizedPropertyDescriptor builds, and gets the ms-its: scheme.
			if (fileName.Contains("::"))
			{
				fileName = "ms-its:" + fileName;
			}
			if (!s_CanRender)
			{
				// A path that is not an existing file, including any ms-its: path, is shown as the
				// text itself.
				ShowRichText(File.Exists(fileName) ? HTMLText(File.ReadAllText(fileName)) : fileName);
				return;
			}
			m_WebBrowser.Url = new Uri(fileName);
			m_WebBrowser.Visible = true;
			m_TextBox.Visible = false;
		}

		public void ShowHTMLString(string htmlString)
		{
			if (!s_CanRender)
			{
				ShowRichText(HTMLText(htmlString));
				return;
			}
			m_WebBrowser.Visible = true;
			m_TextBox.Visible = false;
			m_WebBrowser.DocumentText = htmlString;
		}

		/// <summary>
		/// The text of a page: no head, scripts or tags, a line break for each break, paragraph,
		/// heading, list item or table row, and the entities decoded.
		/// </summary>
		static string HTMLText(string html)
		{
			// Example: "<p>A &amp; B</p><br>C" loses nothing here. Next, "</p>" and "<br>" each
			// become a line break, then the remaining "<p>" is stripped and "&amp;" is decoded.
			// The result is "A & B", two breaks and "C". An unclosed head, script or style block
			// is cut off to the end of the text.
			html = Regex.Replace(html, @"<(head|script|style)\b.*?(</\1>|$)", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			html = Regex.Replace(html, @"<(br|/p|/div|/h\d|/li|/tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
			return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Trim();
		}

		public void ShowRichText(string text)
		{
			m_TextBox.Text = text;
			m_WebBrowser.Visible = false;
			m_TextBox.Visible = true;
		}

		public EventItem Item
		{
			get
			{
				return m_Item;
			}
			set
			{
				// Cleared first so a previous page does not linger. A message type other than the
				// three handled leaves the views otherwise as they were.
				m_WebBrowser.DocumentText = "";
				m_Item = value;
				if (m_Item != null)
				{
					switch (m_Item.MsgType)
					{
						case MsgType.mxwMsgTypeHTMLFile:
							ShowHTMLFile(m_Item.Details);
							break;
						case MsgType.mxwMsgTypeHTMLString:
							ShowHTMLString(m_Item.Details);
							break;
						case MsgType.mxwMsgTypeTextString:
							ShowRichText(m_Item.Details);
							break;
					}
				}
				else
				{
					m_TextBox.Text = "";
					m_WebBrowser.DocumentText = "";
				}

			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_WebBrowser = new System.Windows.Forms.WebBrowser();
			this.m_TextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// m_WebBrowser
			// 
			this.m_WebBrowser.Dock = DockStyle.Fill;
			this.m_WebBrowser.Location = new System.Drawing.Point(0, 0);
			this.m_WebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_WebBrowser.Name = "m_WebBrowser";
			this.m_WebBrowser.Size = new System.Drawing.Size(284, 232);
			this.m_WebBrowser.TabIndex = 0;
			// 
			// m_TextBox
			// 
			this.m_TextBox.BackColor = System.Drawing.SystemColors.Window;
			this.m_TextBox.Dock = DockStyle.Fill;
			this.m_TextBox.Location = new System.Drawing.Point(0, 0);
			this.m_TextBox.Name = "m_TextBox";
			this.m_TextBox.ReadOnly = true;
			this.m_TextBox.Size = new System.Drawing.Size(284, 232);
			this.m_TextBox.TabIndex = 1;
			this.m_TextBox.Text = "";
			this.m_TextBox.Visible = false;
			// 
			// WebTextBrowser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_WebBrowser);
			this.Controls.Add(this.m_TextBox);
			this.Name = "WebTextBrowser";
			this.Size = new System.Drawing.Size(284, 232);
			this.ResumeLayout(false);

		}

		#endregion

		EventItem m_Item;
		System.Windows.Forms.WebBrowser m_WebBrowser;
		System.Windows.Forms.RichTextBox m_TextBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

	}
}
