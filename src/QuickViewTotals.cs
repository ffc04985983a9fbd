/*
 * Shows the current department's totals for today in a borderless pop-up of three side-by-side
 * panels. The figures are reloaded every time the form is shown or hidden, and the form hides
 * itself once it loses focus. Toll departments see a count, cash and check sums, and their sum.
 * Other departments see the count and a VAT-inclusive total taken from order lines. Every query
 * uses the same rule to decide which day an order belongs to.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Devices.Camera;
using TelreTia.Devices.Common;

namespace Weighing_System
{
    public class QuickViewTotals : Form
    {
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer3;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lblTicketCount;
        private Label lblCash;
        private Label lblTotal;
        private Label lblCheck;
        private IContainer components;

        public QuickViewTotals()
        {
            InitializeComponent();

            lblTotal.Select();
        }

        /// <summary>
        /// Picks the layout and the queries from the current department's business type. In every
        /// query an order counts when RecordDeleted = 0, Status = 2, it belongs to the department,
        /// and its effective date is today. The effective date is DeliveryDate, else
        /// Finished_DateTime, else the later of S1_DateTime and S2_DateTime, or S1_DateTime when
        /// S2_DateTime is null. It is compared through convert style 102 (yyyy.mm.dd), so only the
        /// day part against the server's getdate() matters.
        /// </summary>
        private void LoadList()
        {
            if (BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Toll)
            {
                splitContainer2.Visible = true;
                // Toll layout shows the cash/check panel, and the total panel keeps its designed
                // 195 width beside it.
                splitContainer3.Width = 195;

                int cTemp = DBAccess.GetCount("Orders", "RecordDeleted = 0 AND Status = 2 AND DepartmentID = " + BOLibrary.CurrentDepartment.ID + " AND (CASE WHEN NOT DeliveryDate IS NULL THEN convert(varchar(10), DeliveryDate, 102) ELSE (CASE WHEN NOT Finished_DateTime IS NULL THEN convert(varchar(10), Finished_DateTime, 102) ELSE (CASE WHEN S1_DateTime > S2_DateTime OR S2_DateTime IS NULL THEN convert(varchar(10), S1_DateTime, 102) ELSE convert(varchar(10), S2_DateTime, 102) END) END) END) = convert(varchar(10), getdate(), 102)");
                lblTicketCount.Text = cTemp.ToString();

                decimal cashTemp = DBAccess.GetSum("Orders", "AmountPaidCash", "RecordDeleted = 0 AND Status = 2 AND DepartmentID = " + BOLibrary.CurrentDepartment.ID + " AND (CASE WHEN NOT DeliveryDate IS NULL THEN convert(varchar(10), DeliveryDate, 102) ELSE (CASE WHEN NOT Finished_DateTime IS NULL THEN convert(varchar(10), Finished_DateTime, 102) ELSE (CASE WHEN S1_DateTime > S2_DateTime OR S2_DateTime IS NULL THEN convert(varchar(10), S1_DateTime, 102) ELSE convert(varchar(10), S2_DateTime, 102) END) END) END) = convert(varchar(10), getdate(), 102)");
                decimal checkTemp = DBAccess.GetSum("Orders", "AmountPaidCheck", "RecordDeleted = 0 AND Status = 2 AND DepartmentID = " + BOLibrary.CurrentDepartment.ID + " AND (CASE WHEN NOT DeliveryDate IS NULL THEN convert(varchar(10), DeliveryDate, 102) ELSE (CASE WHEN NOT Finished_DateTime IS NULL THEN convert(varchar(10), Finished_DateTime, 102) ELSE (CASE WHEN S1_DateTime > S2_DateTime OR S2_DateTime IS NULL THEN convert(varchar(10), S1_DateTime, 102) ELSE convert(varchar(10), S2_DateTime, 102) END) END) END) = convert(varchar(10), getdate(), 102)");

                // Total is summed locally from the two query results, e.g. 300.00 cash + 120.50
                // check = 420.50.
                decimal totalTemp = cashTemp + checkTemp;

                // Up to two currency decimals set the number of fraction digits, e.g. 2 gives
                // "###,###,##0.00" and 1234.5 shows as "$1,234.50". Three or more fall back to two
                // digits.
                if (EDLibrary.DefaultCurrencyDecimals < 3)
                {
                    lblCash.Text = "$" + cashTemp.ToString("###,###,##0." + new String('0', EDLibrary.DefaultCurrencyDecimals));
                    lblCheck.Text = "$" + checkTemp.ToString("###,###,##0." + new String('0', EDLibrary.DefaultCurrencyDecimals));
                    lblTotal.Text = "$" + totalTemp.ToString("###,###,##0." + new String('0', EDLibrary.DefaultCurrencyDecimals));
                }
                else
                {
                    lblCash.Text = "$" + cashTemp.ToString("###,###,##0.00");
                    lblCheck.Text = "$" + checkTemp.ToString("###,###,##0.00");
                    lblTotal.Text = "$" + totalTemp.ToString("###,###,##0.00");
                }
            }
            else
            {
                splitContainer2.Visible = false;
                // The cash/check panel is hidden, so the total panel widens to 390 and takes
                // roughly both panels' space.
                splitContainer3.Width = 390;

                int cTemp = DBAccess.GetCount("Orders", "RecordDeleted = 0 AND Status = 2 AND DepartmentID = " + BOLibrary.CurrentDepartment.ID + " AND (CASE WHEN NOT DeliveryDate IS NULL THEN convert(varchar(10), DeliveryDate, 102) ELSE (CASE WHEN NOT Finished_DateTime IS NULL THEN convert(varchar(10), Finished_DateTime, 102) ELSE (CASE WHEN S1_DateTime > S2_DateTime OR S2_DateTime IS NULL THEN convert(varchar(10), S1_DateTime, 102) ELSE convert(varchar(10), S2_DateTime, 102) END) END) END) = convert(varchar(10), getdate(), 102)");

                lblTicketCount.Text = cTemp.ToString();

                // Adds VAT per line before summing, e.g. lines of 100 at 20% and 50 at 0% give 150
                // + (2000 + 0)/100 = 170.
                string strTemp = "SELECT SUM(BaseAmount) + SUM(BaseAmount * VATPercent)/100 as Total FROM OrderLines WHERE RecordDeleted = 0 AND OrderID in (SELECT ID FROM Orders WHERE RecordDeleted = 0 AND Status = 2 AND DepartmentID = " + BOLibrary.CurrentDepartment.ID + " AND (CASE WHEN NOT DeliveryDate IS NULL THEN convert(varchar(10), DeliveryDate, 102) ELSE (CASE WHEN NOT Finished_DateTime IS NULL THEN convert(varchar(10), Finished_DateTime, 102) ELSE (CASE WHEN S1_DateTime > S2_DateTime OR S2_DateTime IS NULL THEN convert(varchar(10), S1_DateTime, 102) ELSE convert(varchar(10), S2_DateTime, 102) END) END) END) = convert(varchar(10), getdate(), 102))";
                string str = Engine.ExtecuteSQLReturnResult(strTemp);
                decimal totalTemp;

                totalTemp = 0;
                // An empty result leaves the total at 0 rather than passing an empty string to
                // Convert.ToDecimal.
                if (str != string.Empty)
                {
                    totalTemp = Convert.ToDecimal(str);
                }
                if (EDLibrary.DefaultCurrencyDecimals < 3)
                {
                    lblTotal.Text = "$" + totalTemp.ToString("###,###,##0." + new String('0', EDLibrary.DefaultCurrencyDecimals));
                }
                else
                {
                    lblTotal.Text = "$" + totalTemp.ToString("###,###,##0.00");
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fires on both show and hide, so the totals are requeried each time the form appears.
        /// </summary>
        private void QuickViewTotals_VisibleChanged(object sender, EventArgs e)
        {
            LoadList();
        }

        /// <summary>
        /// Hiding rather than closing keeps the instance reusable, and the next show triggers a
        /// fresh LoadList.
        /// </summary>
        private void QuickViewTotals_LostFocus(object sender, EventArgs e)
        {
            this.Hide();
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
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            label1 = new System.Windows.Forms.Label();
            lblTicketCount = new System.Windows.Forms.Label();
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            label2 = new System.Windows.Forms.Label();
            lblCheck = new System.Windows.Forms.Label();
            lblCash = new System.Windows.Forms.Label();
            splitContainer3 = new System.Windows.Forms.SplitContainer();
            label3 = new System.Windows.Forms.Label();
            lblTotal = new System.Windows.Forms.Label();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Left;
            splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Margin = new System.Windows.Forms.Padding(5);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Highlight;
            splitContainer1.Panel1.Controls.Add(label1);
            splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(lblTicketCount);
            splitContainer1.Size = new System.Drawing.Size(118, 113);
            splitContainer1.SplitterDistance = 30;
            splitContainer1.TabIndex = 0;
            // 
            // label1
            // 
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.SystemColors.HighlightText;
            label1.Location = new System.Drawing.Point(1, 1);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(114, 26);
            label1.TabIndex = 0;
            label1.Text = "Tickets";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTicketCount
            // 
            lblTicketCount.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTicketCount.Font = new System.Drawing.Font("DS-Digital", 28F, System.Drawing.FontStyle.Bold);
            lblTicketCount.ForeColor = System.Drawing.SystemColors.WindowText;
            lblTicketCount.Location = new System.Drawing.Point(0, 0);
            lblTicketCount.Name = "lblTicketCount";
            lblTicketCount.Size = new System.Drawing.Size(116, 77);
            lblTicketCount.TabIndex = 1;
            lblTicketCount.Text = "11";
            lblTicketCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer2
            // 
            splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            splitContainer2.Dock = System.Windows.Forms.DockStyle.Left;
            splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainer2.IsSplitterFixed = true;
            splitContainer2.Location = new System.Drawing.Point(118, 0);
            splitContainer2.Margin = new System.Windows.Forms.Padding(5);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Highlight;
            splitContainer2.Panel1.Controls.Add(label2);
            splitContainer2.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(lblCheck);
            splitContainer2.Panel2.Controls.Add(lblCash);
            splitContainer2.Size = new System.Drawing.Size(192, 113);
            splitContainer2.SplitterDistance = 30;
            splitContainer2.TabIndex = 1;
            // 
            // label2
            // 
            label2.Dock = System.Windows.Forms.DockStyle.Fill;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label2.ForeColor = System.Drawing.SystemColors.HighlightText;
            label2.Location = new System.Drawing.Point(1, 1);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(188, 26);
            label2.TabIndex = 2;
            label2.Text = "Cash/Check";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCheck
            // 
            lblCheck.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            lblCheck.Dock = System.Windows.Forms.DockStyle.Bottom;
            lblCheck.Font = new System.Drawing.Font("DS-Digital", 21F, System.Drawing.FontStyle.Bold);
            lblCheck.ForeColor = System.Drawing.SystemColors.WindowText;
            lblCheck.Location = new System.Drawing.Point(0, 40);
            lblCheck.Margin = new System.Windows.Forms.Padding(0);
            lblCheck.Name = "lblCheck";
            lblCheck.Size = new System.Drawing.Size(190, 37);
            lblCheck.TabIndex = 2;
            lblCheck.Text = "$123,456.00";
            lblCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCash
            // 
            lblCash.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            lblCash.Dock = System.Windows.Forms.DockStyle.Top;
            lblCash.Font = new System.Drawing.Font("DS-Digital", 21F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblCash.ForeColor = System.Drawing.SystemColors.WindowText;
            lblCash.Location = new System.Drawing.Point(0, 0);
            lblCash.Margin = new System.Windows.Forms.Padding(0);
            lblCash.Name = "lblCash";
            lblCash.Size = new System.Drawing.Size(190, 40);
            lblCash.TabIndex = 1;
            lblCash.Text = "$123,456.00";
            lblCash.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer3
            // 
            splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            splitContainer3.Dock = System.Windows.Forms.DockStyle.Left;
            splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainer3.IsSplitterFixed = true;
            splitContainer3.Location = new System.Drawing.Point(310, 0);
            splitContainer3.Margin = new System.Windows.Forms.Padding(5);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            splitContainer3.Panel1.BackColor = System.Drawing.SystemColors.Highlight;
            splitContainer3.Panel1.Controls.Add(label3);
            splitContainer3.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainer3.Panel2
            // 
            splitContainer3.Panel2.Controls.Add(lblTotal);
            splitContainer3.Size = new System.Drawing.Size(195, 113);
            splitContainer3.SplitterDistance = 30;
            splitContainer3.TabIndex = 2;
            // 
            // label3
            // 
            label3.Dock = System.Windows.Forms.DockStyle.Fill;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label3.ForeColor = System.Drawing.SystemColors.HighlightText;
            label3.Location = new System.Drawing.Point(1, 1);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(191, 26);
            label3.TabIndex = 2;
            label3.Text = "Total";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTotal
            // 
            lblTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            lblTotal.Font = new System.Drawing.Font("DS-Digital", 21F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblTotal.ForeColor = System.Drawing.SystemColors.WindowText;
            lblTotal.Location = new System.Drawing.Point(0, 0);
            lblTotal.Name = "lblTotal";
            lblTotal.Size = new System.Drawing.Size(193, 77);
            lblTotal.TabIndex = 2;
            lblTotal.Text = "$123,456.00";
            lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // QuickViewTotals
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.HighlightText;
            ClientSize = new System.Drawing.Size(507, 113);
            ControlBox = false;
            Controls.Add(splitContainer3);
            Controls.Add(splitContainer2);
            Controls.Add(splitContainer1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "QuickViewTotals";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Daily Totals";
            VisibleChanged += QuickViewTotals_VisibleChanged;
            LostFocus += QuickViewTotals_LostFocus;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            splitContainer3.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
