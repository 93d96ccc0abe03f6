using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JalriVia;

namespace BriraBex
{
	/// <summary>
	/// Summary description for CrawlerOptions.
	/// </summary>
	public class CrawlerOptions : System.Windows.Forms.UserControl
	{
		private JalriVia.UserAgentStrings uas;
		private System.Windows.Forms.ComboBox cbUserAgent;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown nudCrawlerTimeout;
		private System.Windows.Forms.NumericUpDown nudCrawlerDelay;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CrawlerOptions()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
		}

		public void SetValues(JalriVia.QuavitixProject proj)
		{
			nudCrawlerDelay.Value = proj.CrawlerDelay;
			nudCrawlerTimeout.Value = proj.CrawlerTimeout;

			uas = new JalriVia.UserAgentStrings();
			cbUserAgent.Items.Clear();
			foreach (JalriVia.UserAgent ua in uas.UserAgents) cbUserAgent.Items.Add(ua.Name);

			string name = uas.GetName(proj.UserAgent);
			if (name != string.Empty) 
				cbUserAgent.SelectedItem = name;
			else
				cbUserAgent.SelectedItem = JalriVia.UserAgentStrings.DefaultUA;
		}

 		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public string UserAgent
		{
			get { return uas.GetUAString((string) cbUserAgent.SelectedItem); }
		}

		public int CrawlerTimeout
		{
			get { return Convert.ToInt32(nudCrawlerTimeout.Value); }
		}

		public decimal CrawlerDelay
		{
			get { return nudCrawlerDelay.Value; }
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbUserAgent = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.nudCrawlerTimeout = new System.Windows.Forms.NumericUpDown();
			this.nudCrawlerDelay = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudCrawlerTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCrawlerDelay)).BeginInit();
			this.SuspendLayout();
			// 
			// cbUserAgent
			// 
			this.cbUserAgent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUserAgent.Location = new System.Drawing.Point(88, 48);
			this.cbUserAgent.Name = "cbUserAgent";
			this.cbUserAgent.Size = new System.Drawing.Size(121, 21);
			this.cbUserAgent.TabIndex = 25;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Location = new System.Drawing.Point(0, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 23);
			this.label9.TabIndex = 24;
			this.label9.Text = "User Agent:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudCrawlerTimeout
			// 
			this.nudCrawlerTimeout.Location = new System.Drawing.Point(88, 24);
			this.nudCrawlerTimeout.Maximum = new System.Decimal(new int[] {
																			  60,
																			  0,
																			  0,
																			  0});
			this.nudCrawlerTimeout.Name = "nudCrawlerTimeout";
			this.nudCrawlerTimeout.Size = new System.Drawing.Size(72, 20);
			this.nudCrawlerTimeout.TabIndex = 21;
			this.nudCrawlerTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// nudCrawlerDelay
			// 
			this.nudCrawlerDelay.DecimalPlaces = 2;
			this.nudCrawlerDelay.Increment = new System.Decimal(new int[] {
																			  10,
																			  0,
																			  0,
																			  131072});
			this.nudCrawlerDelay.Location = new System.Drawing.Point(88, 0);
			this.nudCrawlerDelay.Maximum = new System.Decimal(new int[] {
																			60,
																			0,
																			0,
																			0});
			this.nudCrawlerDelay.Name = "nudCrawlerDelay";
			this.nudCrawlerDelay.Size = new System.Drawing.Size(72, 20);
			this.nudCrawlerDelay.TabIndex = 20;
			this.nudCrawlerDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Location = new System.Drawing.Point(0, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 20);
			this.label8.TabIndex = 23;
			this.label8.Text = "Crawler Timeout:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point(0, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 20);
			this.label7.TabIndex = 22;
			this.label7.Text = "Crawler Delay:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(160, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 20);
			this.label1.TabIndex = 26;
			this.label1.Text = "seconds";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(160, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 20);
			this.label2.TabIndex = 27;
			this.label2.Text = "seconds";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CrawlerOptions
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbUserAgent);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.nudCrawlerTimeout);
			this.Controls.Add(this.nudCrawlerDelay);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Name = "CrawlerOptions";
			this.Size = new System.Drawing.Size(216, 72);
			((System.ComponentModel.ISupportInitialize)(this.nudCrawlerTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCrawlerDelay)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
