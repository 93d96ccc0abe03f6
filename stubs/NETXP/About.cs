// Stand-in for NETXP.Forms.About from the NETXP control library, which no package registry
// serves: a plain about box holding the controls that a derived about box fills in.
using System.Windows.Forms;

namespace NETXP.Forms
{
	/// <summary>
	/// About box: a title strip above a panel with the logo, the product name and description,
	/// the version and licence group, the assemblies group and the close button.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Label BigTitle;
		protected NETXP.Controls.XPButton CloseButton;
		protected System.Windows.Forms.GroupBox VerInfoGrp;
		protected System.Windows.Forms.Label ProdEdition;
		protected System.Windows.Forms.Label SerialNo;
		protected System.Windows.Forms.Label Company;
		protected System.Windows.Forms.Label CompanyLabel;
		protected System.Windows.Forms.Label LicTo;
		protected System.Windows.Forms.Label LicToLabel;
		protected System.Windows.Forms.LinkLabel OrderOnlineLink;
		protected System.Windows.Forms.LinkLabel LookForUpdatesLink;
		protected System.Windows.Forms.LinkLabel ProdInfoLink;
		protected System.Windows.Forms.Label CopyrightLabel;
		protected System.Windows.Forms.Label ProdVer;
		protected System.Windows.Forms.Label ProdVerLabel;
		protected System.Windows.Forms.GroupBox AssembliesGrp;
		protected System.Windows.Forms.ComboBox ListOfAssemblies;
		protected System.Windows.Forms.Label AppDesc;
		protected System.Windows.Forms.Label AppName;
		protected System.Windows.Forms.Panel MainPanel;
		protected System.Windows.Forms.PictureBox Logo;

		public About()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.BigTitle = new System.Windows.Forms.Label();
			this.MainPanel = new System.Windows.Forms.Panel();
			this.Logo = new System.Windows.Forms.PictureBox();
			this.AppName = new System.Windows.Forms.Label();
			this.AppDesc = new System.Windows.Forms.Label();
			this.VerInfoGrp = new System.Windows.Forms.GroupBox();
			this.ProdVerLabel = new System.Windows.Forms.Label();
			this.ProdVer = new System.Windows.Forms.Label();
			this.ProdEdition = new System.Windows.Forms.Label();
			this.LicToLabel = new System.Windows.Forms.Label();
			this.LicTo = new System.Windows.Forms.Label();
			this.CompanyLabel = new System.Windows.Forms.Label();
			this.Company = new System.Windows.Forms.Label();
			this.SerialNo = new System.Windows.Forms.Label();
			this.ProdInfoLink = new System.Windows.Forms.LinkLabel();
			this.LookForUpdatesLink = new System.Windows.Forms.LinkLabel();
			this.OrderOnlineLink = new System.Windows.Forms.LinkLabel();
			this.CopyrightLabel = new System.Windows.Forms.Label();
			this.AssembliesGrp = new System.Windows.Forms.GroupBox();
			this.ListOfAssemblies = new System.Windows.Forms.ComboBox();
			this.CloseButton = new NETXP.Controls.XPButton();
			this.MainPanel.SuspendLayout();
			this.VerInfoGrp.SuspendLayout();
			this.AssembliesGrp.SuspendLayout();
			this.SuspendLayout();
			// 
			// BigTitle
			// 
			this.BigTitle.BackColor = System.Drawing.SystemColors.Window;
			this.BigTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.BigTitle.Location = new System.Drawing.Point(0, 0);
			this.BigTitle.Name = "BigTitle";
			this.BigTitle.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
			this.BigTitle.Size = new System.Drawing.Size(530, 48);
			this.BigTitle.TabIndex = 0;
			this.BigTitle.Text = "About";
			this.BigTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MainPanel
			// 
			this.MainPanel.Controls.Add(this.Logo);
			this.MainPanel.Controls.Add(this.AppName);
			this.MainPanel.Controls.Add(this.AppDesc);
			this.MainPanel.Controls.Add(this.VerInfoGrp);
			this.MainPanel.Controls.Add(this.AssembliesGrp);
			this.MainPanel.Controls.Add(this.CloseButton);
			this.MainPanel.Location = new System.Drawing.Point(0, 48);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Size = new System.Drawing.Size(530, 295);
			this.MainPanel.TabIndex = 1;
			// 
			// Logo
			// 
			this.Logo.Location = new System.Drawing.Point(19, 8);
			this.Logo.Name = "Logo";
			this.Logo.Size = new System.Drawing.Size(88, 56);
			this.Logo.TabIndex = 0;
			this.Logo.TabStop = false;
			// 
			// AppName
			// 
			this.AppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.AppName.Location = new System.Drawing.Point(120, 0);
			this.AppName.Name = "AppName";
			this.AppName.Size = new System.Drawing.Size(296, 48);
			this.AppName.TabIndex = 2;
			this.AppName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AppDesc
			// 
			this.AppDesc.Location = new System.Drawing.Point(120, 48);
			this.AppDesc.Name = "AppDesc";
			this.AppDesc.Size = new System.Drawing.Size(368, 16);
			this.AppDesc.TabIndex = 3;
			// 
			// VerInfoGrp
			// 
			this.VerInfoGrp.Controls.Add(this.ProdVerLabel);
			this.VerInfoGrp.Controls.Add(this.ProdVer);
			this.VerInfoGrp.Controls.Add(this.ProdEdition);
			this.VerInfoGrp.Controls.Add(this.LicToLabel);
			this.VerInfoGrp.Controls.Add(this.LicTo);
			this.VerInfoGrp.Controls.Add(this.CompanyLabel);
			this.VerInfoGrp.Controls.Add(this.Company);
			this.VerInfoGrp.Controls.Add(this.SerialNo);
			this.VerInfoGrp.Controls.Add(this.ProdInfoLink);
			this.VerInfoGrp.Controls.Add(this.LookForUpdatesLink);
			this.VerInfoGrp.Controls.Add(this.OrderOnlineLink);
			this.VerInfoGrp.Controls.Add(this.CopyrightLabel);
			this.VerInfoGrp.Location = new System.Drawing.Point(19, 72);
			this.VerInfoGrp.Name = "VerInfoGrp";
			this.VerInfoGrp.Size = new System.Drawing.Size(490, 161);
			this.VerInfoGrp.TabIndex = 4;
			this.VerInfoGrp.TabStop = false;
			this.VerInfoGrp.Text = "Version Information";
			// 
			// ProdVerLabel
			// 
			this.ProdVerLabel.Location = new System.Drawing.Point(16, 32);
			this.ProdVerLabel.Name = "ProdVerLabel";
			this.ProdVerLabel.Size = new System.Drawing.Size(88, 16);
			this.ProdVerLabel.TabIndex = 0;
			this.ProdVerLabel.Text = "Version:";
			// 
			// ProdVer
			// 
			this.ProdVer.Location = new System.Drawing.Point(112, 32);
			this.ProdVer.Name = "ProdVer";
			this.ProdVer.Size = new System.Drawing.Size(104, 16);
			this.ProdVer.TabIndex = 1;
			// 
			// ProdEdition
			// 
			this.ProdEdition.Location = new System.Drawing.Point(224, 32);
			this.ProdEdition.Name = "ProdEdition";
			this.ProdEdition.Size = new System.Drawing.Size(256, 16);
			this.ProdEdition.TabIndex = 2;
			// 
			// LicToLabel
			// 
			this.LicToLabel.Location = new System.Drawing.Point(224, 56);
			this.LicToLabel.Name = "LicToLabel";
			this.LicToLabel.Size = new System.Drawing.Size(76, 19);
			this.LicToLabel.TabIndex = 3;
			this.LicToLabel.Text = "Licensed To:";
			// 
			// LicTo
			// 
			this.LicTo.Location = new System.Drawing.Point(304, 56);
			this.LicTo.Name = "LicTo";
			this.LicTo.Size = new System.Drawing.Size(176, 19);
			this.LicTo.TabIndex = 4;
			// 
			// CompanyLabel
			// 
			this.CompanyLabel.Location = new System.Drawing.Point(224, 80);
			this.CompanyLabel.Name = "CompanyLabel";
			this.CompanyLabel.Size = new System.Drawing.Size(76, 19);
			this.CompanyLabel.TabIndex = 5;
			this.CompanyLabel.Text = "Company:";
			// 
			// Company
			// 
			this.Company.Location = new System.Drawing.Point(304, 80);
			this.Company.Name = "Company";
			this.Company.Size = new System.Drawing.Size(176, 19);
			this.Company.TabIndex = 6;
			// 
			// SerialNo
			// 
			this.SerialNo.Location = new System.Drawing.Point(224, 104);
			this.SerialNo.Name = "SerialNo";
			this.SerialNo.Size = new System.Drawing.Size(256, 19);
			this.SerialNo.TabIndex = 7;
			// 
			// ProdInfoLink
			// 
			this.ProdInfoLink.Location = new System.Drawing.Point(16, 56);
			this.ProdInfoLink.Name = "ProdInfoLink";
			this.ProdInfoLink.Size = new System.Drawing.Size(200, 19);
			this.ProdInfoLink.TabIndex = 8;
			this.ProdInfoLink.TabStop = true;
			this.ProdInfoLink.Text = "Product information";
			// 
			// LookForUpdatesLink
			// 
			this.LookForUpdatesLink.Location = new System.Drawing.Point(16, 80);
			this.LookForUpdatesLink.Name = "LookForUpdatesLink";
			this.LookForUpdatesLink.Size = new System.Drawing.Size(200, 19);
			this.LookForUpdatesLink.TabIndex = 9;
			this.LookForUpdatesLink.TabStop = true;
			this.LookForUpdatesLink.Text = "Look for updates";
			// 
			// OrderOnlineLink
			// 
			this.OrderOnlineLink.Location = new System.Drawing.Point(16, 104);
			this.OrderOnlineLink.Name = "OrderOnlineLink";
			this.OrderOnlineLink.Size = new System.Drawing.Size(200, 19);
			this.OrderOnlineLink.TabIndex = 10;
			this.OrderOnlineLink.TabStop = true;
			this.OrderOnlineLink.Text = "Order online";
			// 
			// CopyrightLabel
			// 
			this.CopyrightLabel.Location = new System.Drawing.Point(19, 135);
			this.CopyrightLabel.Name = "CopyrightLabel";
			this.CopyrightLabel.Size = new System.Drawing.Size(240, 16);
			this.CopyrightLabel.TabIndex = 11;
			// 
			// AssembliesGrp
			// 
			this.AssembliesGrp.Controls.Add(this.ListOfAssemblies);
			this.AssembliesGrp.Location = new System.Drawing.Point(19, 183);
			this.AssembliesGrp.Name = "AssembliesGrp";
			this.AssembliesGrp.Size = new System.Drawing.Size(490, 56);
			this.AssembliesGrp.TabIndex = 5;
			this.AssembliesGrp.TabStop = false;
			this.AssembliesGrp.Text = "Assemblies";
			// 
			// ListOfAssemblies
			// 
			this.ListOfAssemblies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ListOfAssemblies.Location = new System.Drawing.Point(10, 20);
			this.ListOfAssemblies.Name = "ListOfAssemblies";
			this.ListOfAssemblies.Size = new System.Drawing.Size(471, 23);
			this.ListOfAssemblies.TabIndex = 0;
			// 
			// CloseButton
			// 
			this.CloseButton.Location = new System.Drawing.Point(424, 264);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(88, 23);
			this.CloseButton.TabIndex = 6;
			this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
			// 
			// About
			// 
			this.ClientSize = new System.Drawing.Size(530, 343);
			this.Controls.Add(this.MainPanel);
			this.Controls.Add(this.BigTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.MainPanel.ResumeLayout(false);
			this.VerInfoGrp.ResumeLayout(false);
			this.AssembliesGrp.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
