/*
 * Shows an about dialog that fills version, edition and product text from the version object given
 * to the constructor, and marks the copy as unlicensed. The company, product and version strings
 * are kept in fields so the link handlers can pass them to the version web service. A fresh client
 * is created on each click. Addresses the service returns go through ToWebUrl before anything is
 * opened, and every handler turns a failure into a message box.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using NETXP.Controls;
using NETXP.Forms;
using WebServices = System.Web.Services.Protocols;

namespace ObneNex {
    /// <summary>
    /// Quavitix's about box.. Extends the NETXP About box.
    /// </summary>
    public class About : NETXP.Forms.About {
        private NETXP.Controls.XPButton bHelp;
        private System.ComponentModel.Container components = null;
        #region Variables
        private string productVersion;
        private string companyName;
        private string productName;
        private string helpFile;
        #endregion

        #region Constructor and Destructors
        /// <summary>
        /// The fields must be filled here because the link handlers read them later; the serial
        /// label is blanked here and also hidden by the designer code.
        /// </summary>
        public About(JalriVia.QuavitixVersion iv, string helpFile, string desc): base() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Fill in the Dlg
            ProdVer.Text = iv.VersionNumber();
            productVersion = iv.VersionNumber();
            companyName = iv.CompanyName();
            productName = iv.ProductName();
            AppName.Text = iv.CompanyName() + " " + iv.ProductName();
            AppDesc.Text = desc;
            this.helpFile = helpFile;
            ProdEdition.Text = iv.ProductEdition();
            LicTo.Text = "Unlicensed";
            Company.Text = "Unlicensed";
            SerialNo.Text = String.Empty;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region About Dialog Designer
        /// <summary>
        /// Each SetChildIndex(…, 0) call moves that control to the front, so the help button, set
        /// last, sits above the others; the images are read from this type's resources under the
        /// keys given.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(About));
            this.bHelp = new NETXP.Controls.XPButton();
            this.VerInfoGrp.SuspendLayout();
            this.AssembliesGrp.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BigTitle
            // 
            this.BigTitle.Name = "BigTitle";
            this.BigTitle.Text = "Quavitix Software Inc.";
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(424, 264);
            this.CloseButton.Name = "CloseButton";
            // 
            // VerInfoGrp
            // 
            this.VerInfoGrp.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.VerInfoGrp.Name = "VerInfoGrp";
            this.VerInfoGrp.Size = new System.Drawing.Size(490, 161);
            // 
            // ProdEdition
            // 
            this.ProdEdition.Location = new System.Drawing.Point(224, 32);
            this.ProdEdition.Name = "ProdEdition";
            this.ProdEdition.Text = "";
            this.ProdEdition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SerialNo
            // 
            this.SerialNo.Location = new System.Drawing.Point(224, 104);
            this.SerialNo.Name = "SerialNo";
            this.SerialNo.Size = new System.Drawing.Size(256, 19);
            this.SerialNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SerialNo.Visible = false;
            // 
            // Company
            // 
            this.Company.Location = new System.Drawing.Point(304, 80);
            this.Company.Name = "Company";
            this.Company.Size = new System.Drawing.Size(176, 19);
            this.Company.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CompanyLabel
            // 
            this.CompanyLabel.Location = new System.Drawing.Point(224, 80);
            this.CompanyLabel.Name = "CompanyLabel";
            this.CompanyLabel.Size = new System.Drawing.Size(76, 19);
            this.CompanyLabel.Text = "Email Address:";
            this.CompanyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LicTo
            // 
            this.LicTo.Location = new System.Drawing.Point(304, 56);
            this.LicTo.Name = "LicTo";
            this.LicTo.Size = new System.Drawing.Size(176, 19);
            this.LicTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LicToLabel
            // 
            this.LicToLabel.Location = new System.Drawing.Point(224, 56);
            this.LicToLabel.Name = "LicToLabel";
            this.LicToLabel.Size = new System.Drawing.Size(76, 19);
            this.LicToLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OrderOnlineLink
            // 
            this.OrderOnlineLink.Name = "OrderOnlineLink";
            this.OrderOnlineLink.Click += new System.EventHandler(this.OrderOnlineLink_Click);
            // 
            // LookForUpdatesLink
            // 
            this.LookForUpdatesLink.Name = "LookForUpdatesLink";
            this.LookForUpdatesLink.Click += new System.EventHandler(this.LookForUpdatesLink_Click);
            // 
            // ProdInfoLink
            // 
            this.ProdInfoLink.Name = "ProdInfoLink";
            this.ProdInfoLink.Click += new System.EventHandler(this.ProdInfoLink_Click);
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.Location = new System.Drawing.Point(19, 135);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(240, 16);
            this.CopyrightLabel.Text = "Copyright © 2005-2007 Quavitix Software Inc.";
            // 
            // ProdVer
            // 
            this.ProdVer.Location = new System.Drawing.Point(112, 32);
            this.ProdVer.Name = "ProdVer";
            this.ProdVer.Size = new System.Drawing.Size(104, 16);
            this.ProdVer.Text = "1.0.0";
            this.ProdVer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProdVerLabel
            // 
            this.ProdVerLabel.Name = "ProdVerLabel";
            this.ProdVerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AssembliesGrp
            // 
            this.AssembliesGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.AssembliesGrp.Location = new System.Drawing.Point(19, 183);
            this.AssembliesGrp.Name = "AssembliesGrp";
            this.AssembliesGrp.Size = new System.Drawing.Size(490, 56);
            this.AssembliesGrp.Visible = false;
            // 
            // ListOfAssemblies
            // 
            this.ListOfAssemblies.Name = "ListOfAssemblies";
            this.ListOfAssemblies.Size = new System.Drawing.Size(471, 23);
            // 
            // AppDesc
            // 
            this.AppDesc.Location = new System.Drawing.Point(120, 48);
            this.AppDesc.Name = "AppDesc";
            this.AppDesc.Size = new System.Drawing.Size(368, 16);
            this.AppDesc.Text = "Product Description";
            // 
            // AppName
            // 
            this.AppName.Name = "AppName";
            this.AppName.Size = new System.Drawing.Size(296, 48);
            this.AppName.Text = "Product Name";
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.bHelp);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(530, 295);
            this.MainPanel.Controls.SetChildIndex(this.Logo, 0);
            this.MainPanel.Controls.SetChildIndex(this.AppName, 0);
            this.MainPanel.Controls.SetChildIndex(this.AppDesc, 0);
            this.MainPanel.Controls.SetChildIndex(this.AssembliesGrp, 0);
            this.MainPanel.Controls.SetChildIndex(this.VerInfoGrp, 0);
            this.MainPanel.Controls.SetChildIndex(this.CloseButton, 0);
            this.MainPanel.Controls.SetChildIndex(this.bHelp, 0);
            // 
            // Logo
            // 
            this.Logo.Image = ((System.Drawing.Bitmap)(resources.GetObject("Logo.Image")));
            this.Logo.Name = "Logo";
            // 
            // bHelp
            // 
            this.bHelp.BackColor = System.Drawing.SystemColors.Control;
            this.bHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bHelp.Image = ((System.Drawing.Image)(resources.GetObject("bHelp.Image")));
            this.bHelp.Location = new System.Drawing.Point(424, 16);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(88, 23);
            this.bHelp.TabIndex = 1;
            this.bHelp.Text = "Manual";
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // About
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(530, 343);
            this.Name = "About";
            this.VerInfoGrp.ResumeLayout(false);
            this.AssembliesGrp.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Yields the normalized address only for an absolute http or https value; null, relative
        /// text or any other scheme gives null, so the caller opens nothing.
        /// </summary>
        private static string ToWebUrl(string url) {
            Uri uri;
            if (url != null && Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return uri.AbsoluteUri;
            return null;
        }

        private void ProdInfoLink_Click(object sender, EventArgs e) {
            //
            // Get the Product Info URL
            //
            Cursor.Current = Cursors.WaitCursor;
            try {
                QuavitixRemoting.QuavitixWS iws = new QuavitixRemoting.QuavitixWS();
                // Takes the system proxy settings and the current user's credentials so the call
                // can get through a proxy that asks for authentication.
                iws.Proxy = WebProxy.GetDefaultProxy();
                iws.Proxy.Credentials = CredentialCache.DefaultCredentials;
                string url = ToWebUrl(iws.GetProductInfoURL(companyName, productName));
                if (url != null)
                    Process.Start(url);
            } catch {
                // Any exception, whether from the service call or from starting the page, lands
                // here; the cursor is still reset after this block.
                MessageBox.Show("An error occurred while contacting the server, please try again later.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        private void LookForUpdatesLink_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                string currentVersion;
                QuavitixRemoting.QuavitixWS iws = new QuavitixRemoting.QuavitixWS();
                iws.Proxy = WebProxy.GetDefaultProxy();
                iws.Proxy.Credentials = CredentialCache.DefaultCredentials;
                currentVersion = iws.GetCurrentVersion(companyName, productName);
                // Version compares each part as a number, so a server "1.10.0" against a local
                // "1.2.0" gives 10 > 2 and the download offer appears; an equal or lower server
                // version counts as up to date, and null or malformed text throws into the catch.
                if (new Version(currentVersion).CompareTo(new Version(productVersion)) <= 0)
                    MessageBox.Show("This software is up to date.", "Version Check", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                else {
                    if (DialogResult.Yes == MessageBox.Show(
                        "A newer version of this software exists. Download it now?", "Version Check",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                        string url = ToWebUrl(iws.GetDownloadURL(companyName, productName));
                        if (url != null)
                            Process.Start("iexplore.exe", url);
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show("An error occurred while contacting the server, please try again later." + 
                    Environment.NewLine + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the same product page as the info link.
        /// </summary>
        private void OrderOnlineLink_Click(object sender, System.EventArgs e) {
            ProdInfoLink_Click(sender, e);
        }

        private void bHelp_Click(object sender, System.EventArgs e) {
            try {
                // Path.Combine keeps helpFile unchanged when it is already rooted; any failure to
                // start it, such as a missing file, shows the reinstall message.
                System.Diagnostics.Process.Start(
                    System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, this.helpFile));
            } catch {
                System.Windows.Forms.MessageBox.Show("Unable to load the help file. Please reinstall this application.", "Help Error", 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
