using System.Windows.Forms;
using PELVEDEX.DataAcquisition.ThirdPartyLogic.Helpers;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls
{
    partial class UCLookup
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.tbVIN = new System.Windows.Forms.TextBox();
            this.tbPlateState = new System.Windows.Forms.TextBox();
            this.tbLicensePlate = new System.Windows.Forms.TextBox();
            this.btnMyCarfax = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblError = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tbEmail
            // 
            this.tbEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbEmail.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbEmail.Location = new System.Drawing.Point(130, 463);
            this.tbEmail.MaxLength = 50;
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(199, 17);
            this.tbEmail.TabIndex = 9;
            this.tbEmail.TextChanged += new System.EventHandler(this.CustomerEmailChanged);
            // 
            // tbVIN
            // 
            this.tbVIN.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbVIN.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbVIN.Location = new System.Drawing.Point(134, 127);
            this.tbVIN.MaxLength = 17;
            this.tbVIN.Name = "tbVIN";
            this.tbVIN.Size = new System.Drawing.Size(239, 17);
            this.tbVIN.TabIndex = 8;
            this.tbVIN.TextChanged += new System.EventHandler(this.SearchVehicle_TextChanged);
            // 
            // tbPlateState
            // 
            this.tbPlateState.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPlateState.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPlateState.Location = new System.Drawing.Point(314, 63);
            this.tbPlateState.MaxLength = 3;
            this.tbPlateState.Name = "tbPlateState";
            this.tbPlateState.Size = new System.Drawing.Size(137, 17);
            this.tbPlateState.TabIndex = 7;
            this.tbPlateState.Text = "WI";
            this.tbPlateState.TextChanged += new System.EventHandler(this.SearchVehicle_TextChanged);
            // 
            // tbLicensePlate
            // 
            this.tbLicensePlate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbLicensePlate.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLicensePlate.Location = new System.Drawing.Point(134, 63);
            this.tbLicensePlate.MaxLength = 12;
            this.tbLicensePlate.Name = "tbLicensePlate";
            this.tbLicensePlate.Size = new System.Drawing.Size(137, 17);
            this.tbLicensePlate.TabIndex = 6;
            this.tbLicensePlate.Text = "License Plate";
            this.tbLicensePlate.TextChanged += new System.EventHandler(this.SearchVehicle_TextChanged);
            // 
            // btnMyCarfax
            // 
            this.btnMyCarfax.BackgroundImage = global::PELVEDEX.DataAcquisition.ThirdPartyLogic.Properties.Resources.myCF_default30;
            this.btnMyCarfax.FlatAppearance.BorderSize = 0;
            this.btnMyCarfax.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMyCarfax.Location = new System.Drawing.Point(353, 456);
            this.btnMyCarfax.Name = "btnMyCarfax";
            this.btnMyCarfax.Size = new System.Drawing.Size(132, 30);
            this.btnMyCarfax.TabIndex = 11;
            this.btnMyCarfax.UseVisualStyleBackColor = true;
            this.btnMyCarfax.Click += new System.EventHandler(this.btnMyCarfax_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PELVEDEX.DataAcquisition.ThirdPartyLogic.Properties.Resources.myCF_LookupBG;
            this.pictureBox1.Location = new System.Drawing.Point(114, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(388, 465);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(111, 4);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(63, 16);
            this.lblError.TabIndex = 12;
            this.lblError.Text = "No Errors";
            this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UCLookup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnMyCarfax);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.tbVIN);
            this.Controls.Add(this.tbPlateState);
            this.Controls.Add(this.tbLicensePlate);
            this.Controls.Add(this.pictureBox1);
            this.Name = "UCLookup";
            this.Size = new System.Drawing.Size(635, 500);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox tbEmail;
        private TextBox tbVIN;
        private TextBox tbPlateState;
        private TextBox tbLicensePlate;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnMyCarfax;
        private System.Windows.Forms.Label lblError;

    }
}
