namespace Finder
{
	using System;
	using System.IO;
	using System.Threading;
	using System.Windows.Forms;
	using BriraBex;
	using BrivaVio;

	/// <summary>
	/// Main window: edits the current project, runs the Worker on it and lists what it finds.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private delegate void TextHandler(string text);
		private delegate void MatchHandler(string url, string context);

		private FinderProject project;
		private Worker worker;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miOpen;
		private System.Windows.Forms.MenuItem miSave;
		private System.Windows.Forms.MenuItem miFileSeperator;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miHelp;
		private System.Windows.Forms.MenuItem miAbout;
		private System.Windows.Forms.Label lblRootURL;
		private System.Windows.Forms.TextBox tbRootURL;
		private System.Windows.Forms.Label lblFindWhat;
		private System.Windows.Forms.TextBox tbFindWhat;
		private System.Windows.Forms.Button bFind;
		private System.Windows.Forms.Button bStop;
		private System.Windows.Forms.GroupBox gbOptions;
		private System.Windows.Forms.CheckBox cbIgnoreCase;
		private System.Windows.Forms.CheckBox cbWholeWordOnly;
		private System.Windows.Forms.CheckBox cbUseRegex;
		private System.Windows.Forms.CheckBox cbCheckHTML;
		private System.Windows.Forms.CheckBox cbCheckComments;
		private System.Windows.Forms.CheckBox cbCheckCSS;
		private System.Windows.Forms.CheckBox cbCheckScript;
		private System.Windows.Forms.GroupBox gbCrawler;
		private BriraBex.CrawlerOptions crawlerOptions;
		private System.Windows.Forms.GroupBox gbExclusions;
		private System.Windows.Forms.TextBox tbExclude;
		private System.Windows.Forms.Button bAddExclude;
		private BriraBex.ExcludedPathListView lvExcluded;
		private System.Windows.Forms.Label lblCrawled;
		private System.Windows.Forms.ListBox lbCrawled;
		private System.Windows.Forms.Label lblResults;
		private BriraBex.QuavitixListView lvResults;
		private System.Windows.Forms.ColumnHeader chPage;
		private System.Windows.Forms.ColumnHeader chText;
		private System.Windows.Forms.StatusBar sbStatus;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ShowProject(new FinderProject());
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miOpen = new System.Windows.Forms.MenuItem();
			this.miSave = new System.Windows.Forms.MenuItem();
			this.miFileSeperator = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miHelp = new System.Windows.Forms.MenuItem();
			this.miAbout = new System.Windows.Forms.MenuItem();
			this.lblRootURL = new System.Windows.Forms.Label();
			this.tbRootURL = new System.Windows.Forms.TextBox();
			this.lblFindWhat = new System.Windows.Forms.Label();
			this.tbFindWhat = new System.Windows.Forms.TextBox();
			this.bFind = new System.Windows.Forms.Button();
			this.bStop = new System.Windows.Forms.Button();
			this.gbOptions = new System.Windows.Forms.GroupBox();
			this.cbIgnoreCase = new System.Windows.Forms.CheckBox();
			this.cbWholeWordOnly = new System.Windows.Forms.CheckBox();
			this.cbUseRegex = new System.Windows.Forms.CheckBox();
			this.cbCheckHTML = new System.Windows.Forms.CheckBox();
			this.cbCheckComments = new System.Windows.Forms.CheckBox();
			this.cbCheckCSS = new System.Windows.Forms.CheckBox();
			this.cbCheckScript = new System.Windows.Forms.CheckBox();
			this.gbCrawler = new System.Windows.Forms.GroupBox();
			this.crawlerOptions = new BriraBex.CrawlerOptions();
			this.gbExclusions = new System.Windows.Forms.GroupBox();
			this.tbExclude = new System.Windows.Forms.TextBox();
			this.bAddExclude = new System.Windows.Forms.Button();
			this.lvExcluded = new BriraBex.ExcludedPathListView();
			this.lblCrawled = new System.Windows.Forms.Label();
			this.lbCrawled = new System.Windows.Forms.ListBox();
			this.lblResults = new System.Windows.Forms.Label();
			this.lvResults = new BriraBex.QuavitixListView();
			this.chPage = new System.Windows.Forms.ColumnHeader();
			this.chText = new System.Windows.Forms.ColumnHeader();
			this.sbStatus = new System.Windows.Forms.StatusBar();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.gbOptions.SuspendLayout();
			this.gbCrawler.SuspendLayout();
			this.gbExclusions.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miFile,
																					  this.miHelp});
			// 
			// miFile
			// 
			this.miFile.Index = 0;
			this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miOpen,
																				   this.miSave,
																				   this.miFileSeperator,
																				   this.miExit});
			this.miFile.Text = "&File";
			// 
			// miOpen
			// 
			this.miOpen.Index = 0;
			this.miOpen.Text = "&Open project...";
			this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
			// 
			// miSave
			// 
			this.miSave.Index = 1;
			this.miSave.Text = "&Save project...";
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// miFileSeperator
			// 
			this.miFileSeperator.Index = 2;
			this.miFileSeperator.Text = "-";
			// 
			// miExit
			// 
			this.miExit.Index = 3;
			this.miExit.Text = "E&xit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miHelp
			// 
			this.miHelp.Index = 1;
			this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miAbout});
			this.miHelp.Text = "&Help";
			// 
			// miAbout
			// 
			this.miAbout.Index = 0;
			this.miAbout.Text = "&About";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// lblRootURL
			// 
			this.lblRootURL.Location = new System.Drawing.Point(8, 8);
			this.lblRootURL.Name = "lblRootURL";
			this.lblRootURL.Size = new System.Drawing.Size(96, 20);
			this.lblRootURL.TabIndex = 0;
			this.lblRootURL.Text = "Root URL:";
			this.lblRootURL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRootURL
			// 
			this.tbRootURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbRootURL.Location = new System.Drawing.Point(104, 8);
			this.tbRootURL.Name = "tbRootURL";
			this.tbRootURL.Size = new System.Drawing.Size(416, 20);
			this.tbRootURL.TabIndex = 1;
			this.tbRootURL.Text = "";
			// 
			// lblFindWhat
			// 
			this.lblFindWhat.Location = new System.Drawing.Point(8, 36);
			this.lblFindWhat.Name = "lblFindWhat";
			this.lblFindWhat.Size = new System.Drawing.Size(96, 20);
			this.lblFindWhat.TabIndex = 2;
			this.lblFindWhat.Text = "Find what:";
			this.lblFindWhat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFindWhat
			// 
			this.tbFindWhat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbFindWhat.Location = new System.Drawing.Point(104, 36);
			this.tbFindWhat.Name = "tbFindWhat";
			this.tbFindWhat.Size = new System.Drawing.Size(416, 20);
			this.tbFindWhat.TabIndex = 3;
			this.tbFindWhat.Text = "";
			// 
			// bFind
			// 
			this.bFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bFind.Location = new System.Drawing.Point(528, 6);
			this.bFind.Name = "bFind";
			this.bFind.Size = new System.Drawing.Size(96, 23);
			this.bFind.TabIndex = 4;
			this.bFind.Text = "&Find";
			this.bFind.Click += new System.EventHandler(this.bFind_Click);
			// 
			// bStop
			// 
			this.bStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bStop.Location = new System.Drawing.Point(528, 34);
			this.bStop.Name = "bStop";
			this.bStop.Size = new System.Drawing.Size(96, 23);
			this.bStop.TabIndex = 5;
			this.bStop.Text = "S&top";
			this.bStop.Click += new System.EventHandler(this.bStop_Click);
			// 
			// gbOptions
			// 
			this.gbOptions.Controls.Add(this.cbIgnoreCase);
			this.gbOptions.Controls.Add(this.cbWholeWordOnly);
			this.gbOptions.Controls.Add(this.cbUseRegex);
			this.gbOptions.Controls.Add(this.cbCheckHTML);
			this.gbOptions.Controls.Add(this.cbCheckComments);
			this.gbOptions.Controls.Add(this.cbCheckCSS);
			this.gbOptions.Controls.Add(this.cbCheckScript);
			this.gbOptions.Location = new System.Drawing.Point(8, 64);
			this.gbOptions.Name = "gbOptions";
			this.gbOptions.Size = new System.Drawing.Size(376, 120);
			this.gbOptions.TabIndex = 6;
			this.gbOptions.TabStop = false;
			this.gbOptions.Text = "Options";
			// 
			// cbIgnoreCase
			// 
			this.cbIgnoreCase.Location = new System.Drawing.Point(8, 16);
			this.cbIgnoreCase.Name = "cbIgnoreCase";
			this.cbIgnoreCase.Size = new System.Drawing.Size(176, 24);
			this.cbIgnoreCase.TabIndex = 0;
			this.cbIgnoreCase.Text = "Ignore case";
			// 
			// cbWholeWordOnly
			// 
			this.cbWholeWordOnly.Location = new System.Drawing.Point(8, 40);
			this.cbWholeWordOnly.Name = "cbWholeWordOnly";
			this.cbWholeWordOnly.Size = new System.Drawing.Size(176, 24);
			this.cbWholeWordOnly.TabIndex = 1;
			this.cbWholeWordOnly.Text = "Whole word only";
			// 
			// cbUseRegex
			// 
			this.cbUseRegex.Location = new System.Drawing.Point(8, 64);
			this.cbUseRegex.Name = "cbUseRegex";
			this.cbUseRegex.Size = new System.Drawing.Size(176, 24);
			this.cbUseRegex.TabIndex = 2;
			this.cbUseRegex.Text = "Wildcards (*, ?, [ ], { })";
			// 
			// cbCheckHTML
			// 
			this.cbCheckHTML.Location = new System.Drawing.Point(192, 16);
			this.cbCheckHTML.Name = "cbCheckHTML";
			this.cbCheckHTML.Size = new System.Drawing.Size(176, 24);
			this.cbCheckHTML.TabIndex = 3;
			this.cbCheckHTML.Text = "Search HTML tags";
			// 
			// cbCheckComments
			// 
			this.cbCheckComments.Location = new System.Drawing.Point(192, 40);
			this.cbCheckComments.Name = "cbCheckComments";
			this.cbCheckComments.Size = new System.Drawing.Size(176, 24);
			this.cbCheckComments.TabIndex = 4;
			this.cbCheckComments.Text = "Search comments";
			// 
			// cbCheckCSS
			// 
			this.cbCheckCSS.Location = new System.Drawing.Point(192, 64);
			this.cbCheckCSS.Name = "cbCheckCSS";
			this.cbCheckCSS.Size = new System.Drawing.Size(176, 24);
			this.cbCheckCSS.TabIndex = 5;
			this.cbCheckCSS.Text = "Search style sheets";
			// 
			// cbCheckScript
			// 
			this.cbCheckScript.Location = new System.Drawing.Point(192, 88);
			this.cbCheckScript.Name = "cbCheckScript";
			this.cbCheckScript.Size = new System.Drawing.Size(176, 24);
			this.cbCheckScript.TabIndex = 6;
			this.cbCheckScript.Text = "Search scripts";
			// 
			// gbCrawler
			// 
			this.gbCrawler.Controls.Add(this.crawlerOptions);
			this.gbCrawler.Location = new System.Drawing.Point(392, 64);
			this.gbCrawler.Name = "gbCrawler";
			this.gbCrawler.Size = new System.Drawing.Size(232, 120);
			this.gbCrawler.TabIndex = 7;
			this.gbCrawler.TabStop = false;
			this.gbCrawler.Text = "Crawler";
			// 
			// crawlerOptions
			// 
			this.crawlerOptions.Location = new System.Drawing.Point(8, 20);
			this.crawlerOptions.Name = "crawlerOptions";
			this.crawlerOptions.Size = new System.Drawing.Size(216, 72);
			this.crawlerOptions.TabIndex = 0;
			// 
			// gbExclusions
			// 
			this.gbExclusions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbExclusions.Controls.Add(this.tbExclude);
			this.gbExclusions.Controls.Add(this.bAddExclude);
			this.gbExclusions.Controls.Add(this.lvExcluded);
			this.gbExclusions.Location = new System.Drawing.Point(8, 192);
			this.gbExclusions.Name = "gbExclusions";
			this.gbExclusions.Size = new System.Drawing.Size(616, 128);
			this.gbExclusions.TabIndex = 8;
			this.gbExclusions.TabStop = false;
			this.gbExclusions.Text = "Excluded paths (Delete removes the selected one)";
			// 
			// tbExclude
			// 
			this.tbExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbExclude.Location = new System.Drawing.Point(8, 20);
			this.tbExclude.Name = "tbExclude";
			this.tbExclude.Size = new System.Drawing.Size(504, 20);
			this.tbExclude.TabIndex = 0;
			this.tbExclude.Text = "";
			// 
			// bAddExclude
			// 
			this.bAddExclude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bAddExclude.Location = new System.Drawing.Point(520, 18);
			this.bAddExclude.Name = "bAddExclude";
			this.bAddExclude.Size = new System.Drawing.Size(88, 23);
			this.bAddExclude.TabIndex = 1;
			this.bAddExclude.Text = "&Add";
			this.bAddExclude.Click += new System.EventHandler(this.bAddExclude_Click);
			// 
			// lvExcluded
			// 
			this.lvExcluded.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvExcluded.Location = new System.Drawing.Point(8, 48);
			this.lvExcluded.Name = "lvExcluded";
			this.lvExcluded.Size = new System.Drawing.Size(600, 72);
			this.lvExcluded.TabIndex = 2;
			this.lvExcluded.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvExcluded_KeyDown);
			// 
			// lblCrawled
			// 
			this.lblCrawled.Location = new System.Drawing.Point(8, 328);
			this.lblCrawled.Name = "lblCrawled";
			this.lblCrawled.Size = new System.Drawing.Size(200, 16);
			this.lblCrawled.TabIndex = 9;
			this.lblCrawled.Text = "Searched pages:";
			// 
			// lbCrawled
			// 
			this.lbCrawled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbCrawled.IntegralHeight = false;
			this.lbCrawled.Location = new System.Drawing.Point(8, 344);
			this.lbCrawled.Name = "lbCrawled";
			this.lbCrawled.Size = new System.Drawing.Size(616, 88);
			this.lbCrawled.TabIndex = 10;
			// 
			// lblResults
			// 
			this.lblResults.Location = new System.Drawing.Point(8, 440);
			this.lblResults.Name = "lblResults";
			this.lblResults.Size = new System.Drawing.Size(200, 16);
			this.lblResults.TabIndex = 11;
			this.lblResults.Text = "Matches:";
			// 
			// lvResults
			// 
			this.lvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chPage,
																						this.chText});
			this.lvResults.Location = new System.Drawing.Point(8, 456);
			this.lvResults.Name = "lvResults";
			this.lvResults.Size = new System.Drawing.Size(616, 152);
			this.lvResults.TabIndex = 12;
			// 
			// chPage
			// 
			this.chPage.Text = "Page";
			this.chPage.Width = 240;
			// 
			// chText
			// 
			this.chText.Text = "Text";
			this.chText.Width = 372;
			// 
			// sbStatus
			// 
			this.sbStatus.Location = new System.Drawing.Point(0, 616);
			this.sbStatus.Name = "sbStatus";
			this.sbStatus.Size = new System.Drawing.Size(632, 22);
			this.sbStatus.TabIndex = 13;
			this.sbStatus.Text = "Ready.";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Finder projects (*.proj)|*.proj";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "proj";
			this.saveFileDialog1.Filter = "Finder projects (*.proj)|*.proj";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 638);
			this.Controls.Add(this.lblRootURL);
			this.Controls.Add(this.tbRootURL);
			this.Controls.Add(this.lblFindWhat);
			this.Controls.Add(this.tbFindWhat);
			this.Controls.Add(this.bFind);
			this.Controls.Add(this.bStop);
			this.Controls.Add(this.gbOptions);
			this.Controls.Add(this.gbCrawler);
			this.Controls.Add(this.gbExclusions);
			this.Controls.Add(this.lblCrawled);
			this.Controls.Add(this.lbCrawled);
			this.Controls.Add(this.lblResults);
			this.Controls.Add(this.lvResults);
			this.Controls.Add(this.sbStatus);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Quavitix Finder";
			this.gbOptions.ResumeLayout(false);
			this.gbCrawler.ResumeLayout(false);
			this.gbExclusions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Makes a project the current one and shows it in the inputs.
		/// </summary>
		private void ShowProject(FinderProject proj)
		{
			project = proj;
			tbRootURL.Text = proj.RootURL;
			cbCheckHTML.Checked = proj.CheckHTML;
			cbCheckComments.Checked = proj.CheckComments;
			cbCheckCSS.Checked = proj.CheckCSS;
			cbCheckScript.Checked = proj.CheckScript;
			cbIgnoreCase.Checked = proj.IgnoreCase;
			cbUseRegex.Checked = proj.UseRegex;
			cbWholeWordOnly.Checked = proj.WholeWordOnly;
			crawlerOptions.SetValues(proj);
			lvExcluded.Clear();
			lvExcluded.AddRange(proj.ExcludedURLs);
		}

		/// <summary>
		/// Copies the inputs into the current project.
		/// </summary>
		private void StoreInputs()
		{
			project.RootURL = tbRootURL.Text;
			project.CheckHTML = cbCheckHTML.Checked;
			project.CheckComments = cbCheckComments.Checked;
			project.CheckCSS = cbCheckCSS.Checked;
			project.CheckScript = cbCheckScript.Checked;
			project.IgnoreCase = cbIgnoreCase.Checked;
			project.UseRegex = cbUseRegex.Checked;
			project.WholeWordOnly = cbWholeWordOnly.Checked;
			project.UserAgent = crawlerOptions.UserAgent;
			project.ExcludedURLs = lvExcluded.ExclusionPaths;
		}

		/// <summary>
		/// Folder the projects are kept in, created when missing.
		/// </summary>
		private string ProjectDir
		{
			get
			{
				string dir = Globals.COMMON_APP_DIR + Globals.PROJ_DIR;
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				return dir;
			}
		}

		private void bFind_Click(object sender, System.EventArgs e)
		{
			StoreInputs();
			lbCrawled.Items.Clear();
			lvResults.Clear();
			bFind.Enabled = false;

			worker = new Worker(project, this, tbFindWhat.Text);
			Thread thread = new Thread(new ThreadStart(worker.Run));
			thread.IsBackground = true;
			thread.Start();
		}

		private void bStop_Click(object sender, System.EventArgs e)
		{
			if (worker != null)
				worker.Stop();
		}

		private void bAddExclude_Click(object sender, System.EventArgs e)
		{
			if (tbExclude.Text != string.Empty)
			{
				lvExcluded.Add(new ExclusionPath(tbExclude.Text, ExclusionType.Exclude));
				tbExclude.Text = string.Empty;
			}
		}

		private void lvExcluded_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && lvExcluded.SelectedIndex >= 0)
				lvExcluded.DeleteSelected();
		}

		private void miOpen_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.InitialDirectory = ProjectDir;
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				FinderProject proj = new FinderProject();
				if (proj.ReadProject(openFileDialog1.FileName))
					ShowProject(proj);
				else
					MessageBox.Show("The project could not be read.", "Open Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miSave_Click(object sender, System.EventArgs e)
		{
			StoreInputs();
			saveFileDialog1.InitialDirectory = ProjectDir;
			saveFileDialog1.FileName = project.Name + Globals.PROJ_EXT;
			if (saveFileDialog1.ShowDialog(this) == DialogResult.OK && !project.WriteProject(saveFileDialog1.FileName))
				MessageBox.Show("The project could not be saved.", "Save Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void miAbout_Click(object sender, System.EventArgs e)
		{
			ObneNex.About about = new ObneNex.About(
				new JalriVia.QuavitixVersion("Finder", "Trial Edition", Application.ProductVersion, Application.ExecutablePath),
				Globals.HELP_FILE, "Finds text on every page of a web site.");
			about.ShowDialog(this);
		}

		#region Worker callbacks
		// The Worker runs on its own thread, so each callback hands itself to the window's thread.

		public void SetStatus(string status)
		{
			if (InvokeRequired)
			{
				Invoke(new TextHandler(SetStatus), new object[] { status });
				return;
			}
			sbStatus.Text = status;
		}

		public void AddCrawled(string url)
		{
			if (InvokeRequired)
			{
				Invoke(new TextHandler(AddCrawled), new object[] { url });
				return;
			}
			lbCrawled.Items.Add(url);
		}

		public void AddFindMatch(string url, string context)
		{
			if (InvokeRequired)
			{
				Invoke(new MatchHandler(AddFindMatch), new object[] { url, context });
				return;
			}
			lvResults.Add(new FindMatch(url, context));
		}

		public void WorkerFinished()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(WorkerFinished));
				return;
			}
			bFind.Enabled = true;
		}
		#endregion
	}
}
