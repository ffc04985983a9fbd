/*
 * Shows a support agreement text from resources and records acceptance as an app setting for the
 * current user. On load the setting decides whether the agree button is still usable. Until the
 * user has agreed, the window's control box is removed, leaving the agree button as the visible
 * way out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Weighing_System
{
    public class SupportAgreementForm : Form
    {
        private Label label1;
        private Button btnSupportAgreement;
        private RichTextBox richTextBox1;
        private IContainer components;

        public SupportAgreementForm()
        {
            InitializeComponent();
        }

        private void SupportAgreementForm_Load(object sender, EventArgs e)
        {
            richTextBox1.AppendText(Weighing_System.Properties.Resources.SUPPORT);

            // The "0" argument is passed with the key, and only a value of exactly "1" is treated
            // as agreed.
            TelreTia.Common.BusinessObjects.AppSetting setting = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("SupportAgreement", "0", null, null, TelreTia.Common.Editors.EDLibrary.CurrentUser);

            if (setting.Value == "1")
            {
                btnSupportAgreement.Enabled = false;
                // Shows when the setting was last edited, which is the moment the agreement click
                // stored it.
                btnSupportAgreement.Text = "Agreed to on: " + setting.RecordEdited.ToString("MM/dd/yyyy hh:mm tt");
            }
            else
            {
                ControlBox = false;
            }
        }

        private void btnSupportAgreement_Click(object sender, EventArgs e)
        {
            Close();

            // Rereads the setting and stamps it with "1" and the current time, which the load
            // handler later displays.
            TelreTia.Common.BusinessObjects.AppSetting setting = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("SupportAgreement", "0", null, null, TelreTia.Common.Editors.EDLibrary.CurrentUser);

            setting.Value = "1";
            setting.RecordEdited = DateTime.Now;
            setting.Write();
        }

        private void BackupDisagreeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            btnSupportAgreement = new System.Windows.Forms.Button();
            richTextBox1 = new System.Windows.Forms.RichTextBox();
            SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Location = new System.Drawing.Point(41, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(454, 42);
            this.label1.TabIndex = 1;
            this.label1.Text = "Contoso Support Agreement";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSupportAgreement
            // 
            btnSupportAgreement.BackColor = System.Drawing.SystemColors.HotTrack;
            btnSupportAgreement.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnSupportAgreement.Location = new System.Drawing.Point(12, 377);
            btnSupportAgreement.Name = "btnSupportAgreement";
            btnSupportAgreement.Size = new System.Drawing.Size(512, 56);
            btnSupportAgreement.TabIndex = 4;
            btnSupportAgreement.Text = "I AGREE";
            btnSupportAgreement.UseVisualStyleBackColor = false;
            btnSupportAgreement.Click += new System.EventHandler(btnSupportAgreement_Click);
            // 
            // richTextBox1
            // 
            richTextBox1.BackColor = System.Drawing.SystemColors.Window;
            richTextBox1.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            richTextBox1.Location = new System.Drawing.Point(12, 54);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.ReadOnly = true;
            richTextBox1.Size = new System.Drawing.Size(512, 317);
            richTextBox1.TabIndex = 6;
            richTextBox1.Text = "";
            // 
            // SupportAgreementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(536, 445);
            this.Controls.Add(richTextBox1);
            this.Controls.Add(btnSupportAgreement);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SupportAgreementForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Support Agreement";
            this.Load += new System.EventHandler(this.SupportAgreementForm_Load);
            ResumeLayout(false);
        }
    }
}
