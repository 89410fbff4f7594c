/*
 * A dialog that lists the serial port names the system reports and preselects the one saved in
 * AppConfig. Choosing Select writes the name back through AppConfig.ComPort, which saves the
 * settings file at once; Cancel closes without changing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace ADM_Dataflow
{
    /// <summary>
    /// Lets the user pick the serial port.
    /// </summary>
    public class frmComPortSelect : System.Windows.Forms.Form
    {
		AppConfig myAppConfig;
		private System.Windows.Forms.ListBox lb_Ports;
		private System.Windows.Forms.Button b_Cancel;
		private System.Windows.Forms.Button b_Select;

        private System.ComponentModel.IContainer components = null;

		public frmComPortSelect(AppConfig Config)
		{
			InitializeComponent();
			myAppConfig=Config;
		}

		private void frmComPortSelect_Load(object sender, System.EventArgs e)
		{
			string[] ports = SerialPort.GetPortNames();
			string cp = myAppConfig.ComPort;

			lb_Ports.BeginUpdate();
			foreach(string s in ports)
			{
				lb_Ports.Items.Add(s);
				if(cp==s)
				{
					// The item just added is last, so its index is Count-1. If the saved port is
					// not listed, nothing is selected and Select stays disabled until the user
					// picks a port.
					lb_Ports.SelectedIndex=lb_Ports.Items.Count-1;
				}
			}
			lb_Ports.EndUpdate();
            this.Invalidate();
		}

		private void lb_Ports_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Select is disabled at design time, so b_Select_Click can run only after an item has
			// been chosen.
			b_Select.Enabled=true;
		}

		private void b_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void b_Select_Click(object sender, System.EventArgs e)
		{
			myAppConfig.ComPort=(string)lb_Ports.Items[lb_Ports.SelectedIndex];
			this.Close();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lb_Ports = new System.Windows.Forms.ListBox();
            this.b_Cancel = new System.Windows.Forms.Button();
            this.b_Select = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_Ports
            // 
            this.lb_Ports.FormattingEnabled = true;
            this.lb_Ports.ItemHeight = 16;
            this.lb_Ports.Location = new System.Drawing.Point(113, 46);
            this.lb_Ports.Name = "lb_Ports";
            this.lb_Ports.Size = new System.Drawing.Size(120, 84);
            this.lb_Ports.TabIndex = 0;
            this.lb_Ports.SelectedIndexChanged += new System.EventHandler(this.lb_Ports_SelectedIndexChanged);
            // 
            // b_Cancel
            // 
            this.b_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_Cancel.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_Cancel.Location = new System.Drawing.Point(222, 183);
            this.b_Cancel.Name = "b_Cancel";
            this.b_Cancel.Size = new System.Drawing.Size(84, 32);
            this.b_Cancel.TabIndex = 1;
            this.b_Cancel.Text = "&Cancel";
            this.b_Cancel.UseVisualStyleBackColor = true;
            this.b_Cancel.Click += new System.EventHandler(this.b_Cancel_Click);
            // 
            // b_Select
            // 
            this.b_Select.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.b_Select.Enabled = false;
            this.b_Select.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.b_Select.Location = new System.Drawing.Point(40, 183);
            this.b_Select.Name = "b_Select";
            this.b_Select.Size = new System.Drawing.Size(85, 32);
            this.b_Select.TabIndex = 2;
            this.b_Select.Text = "&Select";
            this.b_Select.UseVisualStyleBackColor = true;
            this.b_Select.Click += new System.EventHandler(this.b_Select_Click);
            // 
            // frmComPortSelect
            // 
            this.AcceptButton = this.b_Select;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.b_Cancel;
            this.ClientSize = new System.Drawing.Size(347, 244);
            this.Controls.Add(this.b_Select);
            this.Controls.Add(this.b_Cancel);
            this.Controls.Add(this.lb_Ports);
            this.Name = "frmComPortSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Port Selection";
            this.Load += new System.EventHandler(this.frmComPortSelect_Load);
            this.ResumeLayout(false);

        }
    }
}
