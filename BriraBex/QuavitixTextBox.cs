using System.Drawing;
using System.Windows.Forms;

namespace BriraBex
{
	/// <summary>
	/// Summary description for QuavitixTextBox.
	/// </summary>
	public class QuavitixTextBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RichTextBox rtbTextBox;
		private System.Windows.Forms.Panel panel1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string readOnlyText = string.Empty;

		public QuavitixTextBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public string ReadOnlyPortion 
		{
			get { return readOnlyText; }
			set 
			{
				rtbTextBox.Text = value;
				rtbTextBox.Select(0, value.Length);
				rtbTextBox.SelectionProtected = true;
				rtbTextBox.Select(value.Length, 0);
				readOnlyText = value;
			}
		}

		public string Text 
		{
			get { return rtbTextBox.Text; }
			set { rtbTextBox.Text = value; }
		}

		public string WriteableText
		{
			get {return rtbTextBox.Text.Substring(readOnlyText.Length);}
			set {rtbTextBox.Text += value;}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rtbTextBox = new System.Windows.Forms.RichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// rtbTextBox
			// 
			this.rtbTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbTextBox.DetectUrls = false;
			this.rtbTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbTextBox.Location = new System.Drawing.Point(0, 0);
			this.rtbTextBox.Multiline = false;
			this.rtbTextBox.Name = "rtbTextBox";
			this.rtbTextBox.Size = new System.Drawing.Size(206, 22);
			this.rtbTextBox.TabIndex = 0;
			this.rtbTextBox.Text = "richTextBox1";
			this.rtbTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rtbTextBox_MouseDown);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.rtbTextBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(208, 24);
			this.panel1.TabIndex = 1;
			// 
			// QuavitixTextBox
			// 
			this.Controls.Add(this.panel1);
			this.Name = "QuavitixTextBox";
			this.Size = new System.Drawing.Size(208, 24);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void rtbTextBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
	}
}
