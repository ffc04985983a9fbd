namespace Weighing_System
{
    partial class CreditCardNotPresent
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label9 = new System.Windows.Forms.Label();
            this.txtCVC = new TelreTia.Common.UIControls.InputTextBox();
            this.txtZIP = new TelreTia.Common.UIControls.InputTextBox();
            this.txtState = new TelreTia.Common.UIControls.InputTextBox();
            this.txtCity = new TelreTia.Common.UIControls.InputTextBox();
            this.txtAddress = new TelreTia.Common.UIControls.InputTextBox();
            this.txtTotalAmount = new TelreTia.Common.UIControls.InputTextBox();
            this.cmbCardExprYear = new TelreTia.Common.UIControls.ACComboBox();
            this.cmbCardExprMonth = new TelreTia.Common.UIControls.ACComboBox();
            this.txtCardNumber = new TelreTia.Common.UIControls.InputTextBox();
            this.txtFirstName = new TelreTia.Common.UIControls.InputTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtLastName = new TelreTia.Common.UIControls.InputTextBox();
            this.btnSwipe = new System.Windows.Forms.Button();
            this.txtData = new TelreTia.Common.UIControls.InputTextBox();
            this.qsClient = new System.Windows.Forms.Label();
            this.lblContactCard = new System.Windows.Forms.Label();
            this.cmbCreditCard = new TelreTia.Common.UIControls.ACComboBox();
            this.clientQuickSelector = new TelreTia.Common.Editors.QuickSelectorControl();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(344, 174);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 23);
            this.label9.TabIndex = 85;
            this.label9.Text = "CCV";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCVC
            // 
            this.txtCVC.BackColor = System.Drawing.SystemColors.Window;
            this.txtCVC.DisplayMask = null;
            this.txtCVC.ErrorIconOnLeft = false;
            this.txtCVC.Location = new System.Drawing.Point(390, 172);
            this.txtCVC.MaskColor = System.Drawing.Color.Yellow;
            this.txtCVC.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtCVC.MaskedDecimalDigits = 0;
            this.txtCVC.Name = "txtCVC";
            this.txtCVC.Required = false;
            this.txtCVC.Size = new System.Drawing.Size(66, 20);
            this.txtCVC.TabIndex = 11;
            this.txtCVC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtZIP
            // 
            this.txtZIP.BackColor = System.Drawing.SystemColors.Window;
            this.txtZIP.DisplayMask = null;
            this.txtZIP.ErrorIconOnLeft = false;
            this.txtZIP.Location = new System.Drawing.Point(390, 120);
            this.txtZIP.MaskColor = System.Drawing.Color.Yellow;
            this.txtZIP.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtZIP.MaskedDecimalDigits = 0;
            this.txtZIP.Name = "txtZIP";
            this.txtZIP.Required = false;
            this.txtZIP.Size = new System.Drawing.Size(66, 20);
            this.txtZIP.TabIndex = 7;
            // 
            // txtState
            // 
            this.txtState.BackColor = System.Drawing.SystemColors.Window;
            this.txtState.DisplayMask = null;
            this.txtState.ErrorIconOnLeft = false;
            this.txtState.Location = new System.Drawing.Point(344, 120);
            this.txtState.MaskColor = System.Drawing.Color.Yellow;
            this.txtState.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtState.MaskedDecimalDigits = 0;
            this.txtState.Name = "txtState";
            this.txtState.Required = false;
            this.txtState.Size = new System.Drawing.Size(38, 20);
            this.txtState.TabIndex = 6;
            // 
            // txtCity
            // 
            this.txtCity.BackColor = System.Drawing.SystemColors.Window;
            this.txtCity.DisplayMask = null;
            this.txtCity.ErrorIconOnLeft = false;
            this.txtCity.Location = new System.Drawing.Point(166, 120);
            this.txtCity.MaskColor = System.Drawing.Color.Yellow;
            this.txtCity.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtCity.MaskedDecimalDigits = 0;
            this.txtCity.Name = "txtCity";
            this.txtCity.Required = false;
            this.txtCity.Size = new System.Drawing.Size(172, 20);
            this.txtCity.TabIndex = 5;
            // 
            // txtAddress
            // 
            this.txtAddress.BackColor = System.Drawing.SystemColors.Window;
            this.txtAddress.DisplayMask = null;
            this.txtAddress.ErrorIconOnLeft = false;
            this.txtAddress.Location = new System.Drawing.Point(166, 94);
            this.txtAddress.MaskColor = System.Drawing.Color.Yellow;
            this.txtAddress.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtAddress.MaskedDecimalDigits = 0;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Required = false;
            this.txtAddress.Size = new System.Drawing.Size(290, 20);
            this.txtAddress.TabIndex = 4;
            // 
            // txtTotalAmount
            // 
            this.txtTotalAmount.BackColor = System.Drawing.SystemColors.Window;
            this.txtTotalAmount.DisplayMask = null;
            this.txtTotalAmount.ErrorIconOnLeft = false;
            this.txtTotalAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTotalAmount.Location = new System.Drawing.Point(166, 199);
            this.txtTotalAmount.MaskColor = System.Drawing.Color.Yellow;
            this.txtTotalAmount.Masked = TelreTia.Common.UIControls.Mask.Decimal;
            this.txtTotalAmount.MaskedDecimalDigits = 2;
            this.txtTotalAmount.Name = "txtTotalAmount";
            this.txtTotalAmount.ReadOnly = true;
            this.txtTotalAmount.Required = true;
            this.txtTotalAmount.Size = new System.Drawing.Size(115, 26);
            this.txtTotalAmount.TabIndex = 12;
            this.txtTotalAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cmbCardExprYear
            // 
            this.cmbCardExprYear.AllowDrop = true;
            this.cmbCardExprYear.AutoComplete = true;
            this.cmbCardExprYear.BackColor = System.Drawing.Color.LightPink;
            this.cmbCardExprYear.DisplayMember = "ItemText";
            this.cmbCardExprYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCardExprYear.FormattingEnabled = true;
            this.cmbCardExprYear.GroupMember = "";
            this.cmbCardExprYear.Location = new System.Drawing.Point(243, 172);
            this.cmbCardExprYear.MaskColor = System.Drawing.Color.Yellow;
            this.cmbCardExprYear.MaxDropDownItems = 20;
            this.cmbCardExprYear.Name = "cmbCardExprYear";
            this.cmbCardExprYear.Required = true;
            this.cmbCardExprYear.Size = new System.Drawing.Size(95, 21);
            this.cmbCardExprYear.TabIndex = 10;
            this.cmbCardExprYear.ValueMember = "ItemValue";
            // 
            // cmbCardExprMonth
            // 
            this.cmbCardExprMonth.AutoComplete = true;
            this.cmbCardExprMonth.BackColor = System.Drawing.Color.LightPink;
            this.cmbCardExprMonth.DisplayMember = "ItemText";
            this.cmbCardExprMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCardExprMonth.FormattingEnabled = true;
            this.cmbCardExprMonth.GroupMember = "";
            this.cmbCardExprMonth.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12"});
            this.cmbCardExprMonth.Location = new System.Drawing.Point(166, 172);
            this.cmbCardExprMonth.MaskColor = System.Drawing.Color.Yellow;
            this.cmbCardExprMonth.MaxDropDownItems = 20;
            this.cmbCardExprMonth.Name = "cmbCardExprMonth";
            this.cmbCardExprMonth.Required = true;
            this.cmbCardExprMonth.Size = new System.Drawing.Size(71, 21);
            this.cmbCardExprMonth.TabIndex = 9;
            this.cmbCardExprMonth.ValueMember = "ItemValue";
            // 
            // txtCardNumber
            // 
            this.txtCardNumber.BackColor = System.Drawing.Color.LightPink;
            this.txtCardNumber.DisplayMask = null;
            this.txtCardNumber.ErrorIconOnLeft = false;
            this.txtCardNumber.Location = new System.Drawing.Point(166, 146);
            this.txtCardNumber.MaskColor = System.Drawing.Color.Yellow;
            this.txtCardNumber.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtCardNumber.MaskedDecimalDigits = 0;
            this.txtCardNumber.Name = "txtCardNumber";
            this.txtCardNumber.Required = true;
            this.txtCardNumber.Size = new System.Drawing.Size(290, 20);
            this.txtCardNumber.TabIndex = 8;
            this.txtCardNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtFirstName
            // 
            this.txtFirstName.BackColor = System.Drawing.Color.LightPink;
            this.txtFirstName.DisplayMask = null;
            this.txtFirstName.ErrorIconOnLeft = false;
            this.txtFirstName.Location = new System.Drawing.Point(166, 68);
            this.txtFirstName.MaskColor = System.Drawing.Color.Yellow;
            this.txtFirstName.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtFirstName.MaskedDecimalDigits = 0;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Required = true;
            this.txtFirstName.Size = new System.Drawing.Size(135, 20);
            this.txtFirstName.TabIndex = 2;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(27, 94);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(133, 20);
            this.label16.TabIndex = 79;
            this.label16.Text = "Billing Address:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSubmit.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSubmit.Location = new System.Drawing.Point(166, 236);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(290, 39);
            this.btnSubmit.TabIndex = 13;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(18, 201);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(142, 23);
            this.label11.TabIndex = 76;
            this.label11.Text = "Amount to Charge:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(27, 172);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(133, 20);
            this.label13.TabIndex = 71;
            this.label13.Text = "Expiration Date:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(27, 146);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(133, 20);
            this.label14.TabIndex = 70;
            this.label14.Text = "Card Number:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(2, 68);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(158, 20);
            this.label15.TabIndex = 69;
            this.label15.Text = "Name on Card (F,L):";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLastName
            // 
            this.txtLastName.BackColor = System.Drawing.Color.LightPink;
            this.txtLastName.DisplayMask = null;
            this.txtLastName.ErrorIconOnLeft = false;
            this.txtLastName.Location = new System.Drawing.Point(321, 68);
            this.txtLastName.MaskColor = System.Drawing.Color.Yellow;
            this.txtLastName.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtLastName.MaskedDecimalDigits = 0;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Required = true;
            this.txtLastName.Size = new System.Drawing.Size(135, 20);
            this.txtLastName.TabIndex = 3;
            // 
            // btnSwipe
            // 
            this.btnSwipe.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnSwipe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSwipe.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Bold);
            this.btnSwipe.Location = new System.Drawing.Point(11, 236);
            this.btnSwipe.Name = "btnSwipe";
            this.btnSwipe.Size = new System.Drawing.Size(94, 39);
            this.btnSwipe.TabIndex = 14;
            this.btnSwipe.Text = "Swipe";
            this.btnSwipe.UseVisualStyleBackColor = false;
            this.btnSwipe.Click += new System.EventHandler(this.btnSwipe_Click);
            // 
            // txtData
            // 
            this.txtData.BackColor = System.Drawing.SystemColors.Window;
            this.txtData.DisplayMask = null;
            this.txtData.ErrorIconOnLeft = false;
            this.txtData.ForeColor = System.Drawing.Color.White;
            this.txtData.Location = new System.Drawing.Point(11, 146);
            this.txtData.MaskColor = System.Drawing.Color.Yellow;
            this.txtData.Masked = TelreTia.Common.UIControls.Mask.None;
            this.txtData.MaskedDecimalDigits = 0;
            this.txtData.Name = "txtData";
            this.txtData.PasswordChar = '0';
            this.txtData.ReadOnly = true;
            this.txtData.Required = false;
            this.txtData.Size = new System.Drawing.Size(1, 20);
            this.txtData.TabIndex = 1;
            this.txtData.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtData_KeyPress);
            // 
            // qsClient
            // 
            this.qsClient.BackColor = System.Drawing.Color.Transparent;
            this.qsClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.qsClient.Location = new System.Drawing.Point(2, 15);
            this.qsClient.Name = "qsClient";
            this.qsClient.Size = new System.Drawing.Size(158, 20);
            this.qsClient.TabIndex = 86;
            this.qsClient.Text = "Customer:";
            this.qsClient.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblContactCard
            // 
            this.lblContactCard.BackColor = System.Drawing.Color.Transparent;
            this.lblContactCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContactCard.Location = new System.Drawing.Point(2, 42);
            this.lblContactCard.Name = "lblContactCard";
            this.lblContactCard.Size = new System.Drawing.Size(158, 20);
            this.lblContactCard.TabIndex = 88;
            this.lblContactCard.Text = "Credit Card:";
            this.lblContactCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbCreditCard
            // 
            this.cmbCreditCard.AutoComplete = true;
            this.cmbCreditCard.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCreditCard.DisplayMember = "ItemText";
            this.cmbCreditCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCreditCard.FormattingEnabled = true;
            this.cmbCreditCard.GroupMember = "";
            this.cmbCreditCard.Location = new System.Drawing.Point(166, 41);
            this.cmbCreditCard.MaskColor = System.Drawing.Color.Yellow;
            this.cmbCreditCard.MaxDropDownItems = 20;
            this.cmbCreditCard.Name = "cmbCreditCard";
            this.cmbCreditCard.Required = false;
            this.cmbCreditCard.Size = new System.Drawing.Size(290, 21);
            this.cmbCreditCard.TabIndex = 89;
            this.cmbCreditCard.ValueMember = "ItemValue";
            this.cmbCreditCard.SelectedIndexChanged += new System.EventHandler(this.cmbCreditCard_SelectedIndexChanged);
            // 
            // clientQuickSelector
            // 
            this.clientQuickSelector.AutoShowSelector = true;
            this.clientQuickSelector.BackColor = System.Drawing.SystemColors.Info;
            this.clientQuickSelector.Criteria = "";
            this.clientQuickSelector.DisplayMask = null;
            this.clientQuickSelector.ErrorIconOnLeft = true;
            this.clientQuickSelector.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clientQuickSelector.KeyPressDisabled = false;
            this.clientQuickSelector.Location = new System.Drawing.Point(166, 13);
            this.clientQuickSelector.MaskColor = System.Drawing.Color.Yellow;
            this.clientQuickSelector.Masked = TelreTia.Common.UIControls.Mask.None;
            this.clientQuickSelector.MaskedDecimalDigits = 0;
            this.clientQuickSelector.Name = "clientQuickSelector";
            this.clientQuickSelector.ObjectType = TelreTia.Common.Editors.Editors.Client;
            this.clientQuickSelector.ParentObject = null;
            this.clientQuickSelector.QuickFilterColumns = "RefNo:int,Name:string,OrgNo:string";
            this.clientQuickSelector.Required = false;
            this.clientQuickSelector.SelectedObject = null;
            this.clientQuickSelector.SelectedObjects = null;
            this.clientQuickSelector.SelectionTypes = TelreTia.Common.Editors.ObjectSelectionTypes.Single;
            this.clientQuickSelector.ShowOnlyRefNo = false;
            this.clientQuickSelector.Size = new System.Drawing.Size(290, 22);
            this.clientQuickSelector.TabIndex = 87;
            this.clientQuickSelector.TextColumn = null;
            this.clientQuickSelector.SelectedObjectChanged += new System.EventHandler(this.clientQuickSelector_SelectedObjectChanged);
            // 
            // CreditCardNotPresent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(468, 288);
            this.Controls.Add(this.cmbCreditCard);
            this.Controls.Add(this.lblContactCard);
            this.Controls.Add(this.clientQuickSelector);
            this.Controls.Add(this.qsClient);
            this.Controls.Add(this.txtData);
            this.Controls.Add(this.btnSwipe);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtCVC);
            this.Controls.Add(this.txtZIP);
            this.Controls.Add(this.txtState);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.txtTotalAmount);
            this.Controls.Add(this.cmbCardExprYear);
            this.Controls.Add(this.cmbCardExprMonth);
            this.Controls.Add(this.txtCardNumber);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CreditCardNotPresent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Process Payment";
            this.Load += new System.EventHandler(this.CreditCardNotPresent_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label9;
        private TelreTia.Common.UIControls.InputTextBox txtCVC;
        private TelreTia.Common.UIControls.InputTextBox txtZIP;
        private TelreTia.Common.UIControls.InputTextBox txtState;
        private TelreTia.Common.UIControls.InputTextBox txtCity;
        private TelreTia.Common.UIControls.InputTextBox txtAddress;
        private TelreTia.Common.UIControls.InputTextBox txtTotalAmount;
        private TelreTia.Common.UIControls.ACComboBox cmbCardExprYear;
        private TelreTia.Common.UIControls.ACComboBox cmbCardExprMonth;
        private TelreTia.Common.UIControls.InputTextBox txtCardNumber;
        private TelreTia.Common.UIControls.InputTextBox txtFirstName;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private TelreTia.Common.UIControls.InputTextBox txtLastName;
        private System.Windows.Forms.Button btnSwipe;
        private TelreTia.Common.UIControls.InputTextBox txtData;
        private System.Windows.Forms.Label qsClient;
        private TelreTia.Common.Editors.QuickSelectorControl clientQuickSelector;
        private System.Windows.Forms.Label lblContactCard;
        private TelreTia.Common.UIControls.ACComboBox cmbCreditCard;
    }
}
