namespace Weighing_System
{
    partial class BackupAgreementForm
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupAgreementForm));
            this.label1 = new System.Windows.Forms.Label();
            this.BackupAgreeButton = new System.Windows.Forms.Button();
            this.BackupDisagreeButton = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(41, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(454, 42);
            this.label1.TabIndex = 1;
            this.label1.Text = "Database Backup Agreement";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BackupAgreeButton
            // 
            this.BackupAgreeButton.Location = new System.Drawing.Point(12, 289);
            this.BackupAgreeButton.Name = "BackupAgreeButton";
            this.BackupAgreeButton.Size = new System.Drawing.Size(75, 23);
            this.BackupAgreeButton.TabIndex = 4;
            this.BackupAgreeButton.Text = "I AGREE";
            this.BackupAgreeButton.UseVisualStyleBackColor = true;
            this.BackupAgreeButton.Click += new System.EventHandler(this.BackupContinueButton_Click);
            // 
            // BackupDisagreeButton
            // 
            this.BackupDisagreeButton.Location = new System.Drawing.Point(443, 289);
            this.BackupDisagreeButton.Name = "BackupDisagreeButton";
            this.BackupDisagreeButton.Size = new System.Drawing.Size(81, 23);
            this.BackupDisagreeButton.TabIndex = 5;
            this.BackupDisagreeButton.Text = "I DISAGREE";
            this.BackupDisagreeButton.UseVisualStyleBackColor = true;
            this.BackupDisagreeButton.Click += new System.EventHandler(this.BackupDisagreeButton_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox1.Location = new System.Drawing.Point(12, 54);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(512, 229);
            this.richTextBox1.TabIndex = 6;
            this.richTextBox1.Text = "";
            // 
            // BackupAgreementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 324);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.BackupDisagreeButton);
            this.Controls.Add(this.BackupAgreeButton);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BackupAgreementForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database Backup Agreement";
            this.Load += new System.EventHandler(this.BackupAgreementForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BackupAgreeButton;
        private System.Windows.Forms.Button BackupDisagreeButton;
        private System.Windows.Forms.RichTextBox richTextBox1;
    }
}
