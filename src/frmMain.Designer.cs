namespace ADM_Dataflow
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.m_Menu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.portToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_About = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ts_Progress = new System.Windows.Forms.ToolStripProgressBar();
            this.ts_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.b_Connect = new System.Windows.Forms.Button();
            this.b_Download = new System.Windows.Forms.Button();
            this.b_Cancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_Menu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Menu
            // 
            this.m_Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.portToolStripMenuItem,
            this.m_About});
            this.m_Menu.Location = new System.Drawing.Point(0, 0);
            this.m_Menu.Name = "m_Menu";
            this.m_Menu.Size = new System.Drawing.Size(562, 26);
            this.m_Menu.TabIndex = 0;
            this.m_Menu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 22);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.m_Exit_Click);
            // 
            // portToolStripMenuItem
            // 
            this.portToolStripMenuItem.Name = "portToolStripMenuItem";
            this.portToolStripMenuItem.Size = new System.Drawing.Size(46, 22);
            this.portToolStripMenuItem.Text = "Port";
            this.portToolStripMenuItem.Click += new System.EventHandler(this.m_Port_Click);
            // 
            // m_About
            // 
            this.m_About.Name = "m_About";
            this.m_About.Size = new System.Drawing.Size(58, 22);
            this.m_About.Text = "About";
            this.m_About.Click += new System.EventHandler(this.m_About_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ts_Progress,
            this.ts_Status});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 243);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(562, 27);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.Stretch = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "Testing 1 -2 -3 - 4 - 5 - 5 - 6";
            // 
            // ts_Progress
            // 
            this.ts_Progress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ts_Progress.Name = "ts_Progress";
            this.ts_Progress.Size = new System.Drawing.Size(140, 21);
            this.ts_Progress.Visible = false;
            // 
            // ts_Status
            // 
            this.ts_Status.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.ts_Status.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ts_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ts_Status.Name = "ts_Status";
            this.ts_Status.Size = new System.Drawing.Size(137, 22);
            this.ts_Status.Text = "Waiting to connect...";
            this.ts_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // b_Connect
            // 
            this.b_Connect.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_Connect.Location = new System.Drawing.Point(384, 54);
            this.b_Connect.Name = "b_Connect";
            this.b_Connect.Size = new System.Drawing.Size(128, 37);
            this.b_Connect.TabIndex = 3;
            this.b_Connect.Text = "&Connect";
            this.b_Connect.UseVisualStyleBackColor = true;
            this.b_Connect.Click += new System.EventHandler(this.b_Connect_Click);
            // 
            // b_Download
            // 
            this.b_Download.Enabled = false;
            this.b_Download.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_Download.Location = new System.Drawing.Point(384, 117);
            this.b_Download.Name = "b_Download";
            this.b_Download.Size = new System.Drawing.Size(128, 37);
            this.b_Download.TabIndex = 4;
            this.b_Download.Text = "&Download";
            this.b_Download.UseVisualStyleBackColor = true;
            this.b_Download.Click += new System.EventHandler(this.b_Download_Click);
            // 
            // b_Cancel
            // 
            this.b_Cancel.Enabled = false;
            this.b_Cancel.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_Cancel.Location = new System.Drawing.Point(384, 180);
            this.b_Cancel.Name = "b_Cancel";
            this.b_Cancel.Size = new System.Drawing.Size(128, 37);
            this.b_Cancel.TabIndex = 5;
            this.b_Cancel.Text = "&Cancel";
            this.b_Cancel.UseVisualStyleBackColor = true;
            this.b_Cancel.Click += new System.EventHandler(this.b_Cancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(50, 42);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(218, 186);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 270);
            this.Controls.Add(this.b_Cancel);
            this.Controls.Add(this.b_Download);
            this.Controls.Add(this.b_Connect);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.m_Menu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_Menu;
            this.MaximumSize = new System.Drawing.Size(570, 310);
            this.MinimumSize = new System.Drawing.Size(570, 310);
            this.Name = "frmMain";
            this.Text = "ADM DataFlow Version ";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.m_Menu.ResumeLayout(false);
            this.m_Menu.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.MenuStrip m_Menu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem portToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar ts_Progress;
        private System.Windows.Forms.ToolStripStatusLabel ts_Status;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button b_Connect;
        private System.Windows.Forms.Button b_Download;
        private System.Windows.Forms.Button b_Cancel;
        private System.Windows.Forms.ToolStripMenuItem m_About;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    }
}
