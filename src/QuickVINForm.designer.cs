using System.ComponentModel;
using System.Windows.Forms;
using PELVEDEX.Utility.Configuration;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    partial class QuickVINForm
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private UCSignup ucSignup1;
        private Controls.UCLookup ucLookup1;
        private System.ComponentModel.IContainer components = null;
        private Controls.UCServiceHistory ucServiceHistory1;
        private Controls.UCSignupSuccess ucSignupSuccess1;
        private LinkLabel linkLabel1;
        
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
        	this.linkLabel1 = new System.Windows.Forms.LinkLabel();
        	this.ucSignupSuccess1 = new PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls.UCSignupSuccess();
        	this.ucLookup1 = new PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls.UCLookup();
        	this.ucServiceHistory1 = new PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls.UCServiceHistory();
        	this.ucSignup1 = new PELVEDEX.DataAcquisition.ThirdPartyLogic.UCSignup();
        	this.pictureBox1 = new System.Windows.Forms.PictureBox();
        	((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// linkLabel1
        	// 
        	this.linkLabel1.AutoSize = true;
        	this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
        	this.linkLabel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.linkLabel1.Location = new System.Drawing.Point(60, 559);
        	this.linkLabel1.Name = "linkLabel1";
        	this.linkLabel1.Size = new System.Drawing.Size(110, 14);
        	this.linkLabel1.TabIndex = 6;
        	this.linkLabel1.TabStop = true;
        	this.linkLabel1.Text = "Terms and Conditions";
        	this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TermsAndConditionsClicked);
        	// 
        	// ucSignupSuccess1
        	// 
        	this.ucSignupSuccess1.BackColor = System.Drawing.Color.White;
        	this.ucSignupSuccess1.Location = new System.Drawing.Point(237, 72);
        	this.ucSignupSuccess1.MaximumSize = new System.Drawing.Size(635, 500);
        	this.ucSignupSuccess1.MinimumSize = new System.Drawing.Size(635, 500);
        	this.ucSignupSuccess1.Name = "ucSignupSuccess1";
        	this.ucSignupSuccess1.Size = new System.Drawing.Size(635, 500);
        	this.ucSignupSuccess1.TabIndex = 5;
        	this.ucSignupSuccess1.Visible = false;
        	// 
        	// ucLookup1
        	// 
        	this.ucLookup1.Location = new System.Drawing.Point(237, 72);
        	this.ucLookup1.Name = "ucLookup1";
        	this.ucLookup1.Size = new System.Drawing.Size(635, 500);
        	this.ucLookup1.TabIndex = 3;
        	// 
        	// ucServiceHistory1
        	// 
        	this.ucServiceHistory1.BackColor = System.Drawing.Color.White;
        	this.ucServiceHistory1.Location = new System.Drawing.Point(237, 72);
        	this.ucServiceHistory1.MaximumSize = new System.Drawing.Size(635, 500);
        	this.ucServiceHistory1.MinimumSize = new System.Drawing.Size(635, 500);
        	this.ucServiceHistory1.Name = "ucServiceHistory1";
        	this.ucServiceHistory1.Size = new System.Drawing.Size(635, 500);
        	this.ucServiceHistory1.TabIndex = 4;
        	// 
        	// ucSignup1
        	// 
        	this.ucSignup1.BackColor = System.Drawing.Color.Transparent;
        	this.ucSignup1.Location = new System.Drawing.Point(237, 72);
        	this.ucSignup1.Name = "ucSignup1";
        	this.ucSignup1.Size = new System.Drawing.Size(635, 500);
        	this.ucSignup1.TabIndex = 2;
        	// 
        	// pictureBox1
        	// 
        	this.pictureBox1.Image = global::PELVEDEX.DataAcquisition.ThirdPartyLogic.Properties.Resources.QuickVINFormBG;
        	this.pictureBox1.Location = new System.Drawing.Point(0, 0);
        	this.pictureBox1.Name = "pictureBox1";
        	this.pictureBox1.Size = new System.Drawing.Size(895, 600);
        	this.pictureBox1.TabIndex = 1;
        	this.pictureBox1.TabStop = false;
        	// 
        	// QuickVINForm
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.BackColor = System.Drawing.Color.White;
        	this.ClientSize = new System.Drawing.Size(892, 598);
        	this.Controls.Add(this.linkLabel1);
        	this.Controls.Add(this.ucSignupSuccess1);
        	this.Controls.Add(this.ucLookup1);
        	this.Controls.Add(this.ucServiceHistory1);
        	this.Controls.Add(this.ucSignup1);
        	this.Controls.Add(this.pictureBox1);
        	this.MaximizeBox = false;
        	this.MaximumSize = new System.Drawing.Size(900, 625);
        	this.MinimizeBox = false;
        	this.MinimumSize = new System.Drawing.Size(900, 625);
        	this.Name = "QuickVINForm";
        	this.ShowIcon = false;
        	this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        	this.Text = " myCarfax";
        	((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
    }
}
