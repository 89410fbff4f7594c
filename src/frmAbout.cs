/*
 * An About dialog whose link label opens a web page through the shell when clicked. Any failure to
 * launch the page is caught and shown in a message box instead.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ADM_Dataflow
{
    public class frmAbout : System.Windows.Forms.Form
    {
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.LinkLabel lblAboutText;
		private System.ComponentModel.Container components = null;

		public frmAbout()
		{
			InitializeComponent();			
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.btnOK = new System.Windows.Forms.Button();
            this.lblAboutText = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(383, 161);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(105, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            // 
            // lblAboutText
            // 
            this.lblAboutText.AutoSize = true;
            this.lblAboutText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAboutText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lblAboutText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAboutText.Location = new System.Drawing.Point(48, 18);
            this.lblAboutText.Name = "lblAboutText";
            this.lblAboutText.Size = new System.Drawing.Size(54, 22);
            this.lblAboutText.TabIndex = 3;
            this.lblAboutText.TabStop = true;
            this.lblAboutText.UseCompatibleTextRendering = true;
            this.lblAboutText.Text = "About";
            this.lblAboutText.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAboutText_LinkClicked);
            // 
            // frmAbout
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 17);
            this.ClientSize = new System.Drawing.Size(532, 200);
            this.Controls.Add(this.lblAboutText);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About ADM DataFlow";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		public string AboutText
		{
			get
			{
				return this.lblAboutText.Text;
			}
			set
			{
				this.lblAboutText.Text = value;
			}
		}

		/// <summary>
		/// Chooses which span of AboutText is clickable; only clicks inside that span raise
		/// LinkClicked.
		/// </summary>
		public LinkArea AboutLinkArea
		{
			get
			{
				return this.lblAboutText.LinkArea;
			}
			set
			{
				this.lblAboutText.LinkArea = value;
			}
		}

		private void AboutForm_Load(object sender, System.EventArgs e)
		{}

		private void VisitLink()
		{
			// Mark the link as visited
			lblAboutText.LinkVisited = true;
			// Process.Start hands the address to the system's default handler and can throw, which
			// the click handler catches.
			System.Diagnostics.Process.Start("http://www.garleto.example");
		}

		private void lblAboutText_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				VisitLink(); 
			}
			catch
			{
				MessageBox.Show("Unable to open link that was clicked.");
			}
		}
	}
}
