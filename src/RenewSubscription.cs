/*
 * Presents a modal renewal dialog where the user keeps the current license plan or picks another,
 * optionally adds the iW8 add-on, pays by card, and has the new subscription created and
 * registered. The constructor loads prices from LicenseManagerEx and then preselects the plan that
 * matches the current license by calling that plan's click handler directly. The plan handlers and
 * the add-on checkbox share m_Total, subscriptionType and licType. Each plan handler overwrites
 * the total, while the checkbox handler adds or subtracts the add-on price on every change.
 * btnRenewNow_Click reads those fields to charge the card, create the subscription, send the email
 * notice and close the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.ComponentModel;
using System.Diagnostics;
using static TelreTia.Common.AppManagement.ManagerLibrary;
using static TelreTia.Common.BusinessObjects.BOLibrary;
using TelreTia.Devices.Common;
using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Summary description for RenewSubscription.
    /// </summary>
    public class RenewSubscription : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnRenewNow;
        private System.Windows.Forms.Button btnRenewLater;
        private System.Windows.Forms.RadioButton rbRenewCurrent;
        private System.Windows.Forms.RadioButton rbRenewNew;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.TextBox txtTotal;
        private System.Windows.Forms.CheckBox chkIW8;

        /// <summary>
        /// Running amount shown in txtTotal and charged at renewal. Plan handlers assign it
        /// outright, while chkIW8_CheckedChanged changes it step by step, so every add-on toggle
        /// shifts it by one add-on price.
        /// </summary>
        private decimal m_Total = 0;
        /// <summary>
        /// Display text of the chosen plan, and empty until a plan handler runs. The add-on handler
        /// compares it to the exact text "Quarterly Subscription" to choose the add-on price, and
        /// the email reports it as written.
        /// </summary>
        private string subscriptionType = "";
        /// <summary>
        /// LicenseType value of the chosen plan, cast to int and passed to CreateNewSubscription.
        /// It stays 0 if no plan button has been chosen.
        /// </summary>
        private int licType = 0;

        /// <summary>
        /// Filled by GetSubscriptionPrices. Any price whose Id row is missing stays 0. The two iW8
        /// fields hold the annual and quarterly add-on prices.
        /// </summary>
        private decimal m_iW8_A_price = 0;
        private decimal m_iW8_Q_price = 0;
        private decimal m_500_price = 0;
        private decimal m_1000_price = 0;
        private decimal m_2000_price = 0;
        private decimal m_5000_price = 0;
        private decimal m_Quarterly_price = 0;
        private decimal m_Annual_price = 0;
        /// <summary>
        /// Set from RegisterNewLicense after a successful payment and left at 0 otherwise. It is
        /// public so the opener can read it once the dialog has closed.
        /// </summary>
        public int RegisteredAmount = 0;
        private System.Windows.Forms.LinkLabel lnkIW8;
        private System.Windows.Forms.Button btn1Year;
        private System.Windows.Forms.Button btn5000;
        private System.Windows.Forms.Button btn2000;
        private System.Windows.Forms.Button btn3Months;
        private System.Windows.Forms.Button btn1000;
        private System.Windows.Forms.LinkLabel lnkOnline;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RenewSubscription()
        {
            InitializeComponent();

            // Set here rather than in the designer so the button text breaks across two lines.
            btn1Year.Text = "1 Year" + Environment.NewLine + "Unlimited Tickets";
            btn3Months.Text = "3 Months" + Environment.NewLine + "Unlimited Tickets";

            // Prices must load before GetCurrentSubscription, because the plan handlers it calls
            // copy a price into m_Total.
            GetSubscriptionPrices();
            GetCurrentSubscription();

            // Shows whatever total GetCurrentSubscription left behind, such as the annual price
            // when the current license is the one-year plan.
            txtTotal.Text = m_Total.ToString("C");

            // rbRenewCurrent starts checked from the designer, and GetCurrentSubscription unchecks
            // it for license types it cannot renew. So the plan buttons are locked only when the
            // current plan is kept.
            if (rbRenewCurrent.Checked)
            {
                btn1Year.Enabled = false;
                btn3Months.Enabled = false;
                btn1000.Enabled = false;
                btn2000.Enabled = false;
                btn5000.Enabled = false;
            }
            else
            {
                btn1Year.Enabled = true;
                btn3Months.Enabled = true;
                btn1000.Enabled = true;
                btn2000.Enabled = true;
                btn5000.Enabled = true;
            }
        }

        #region Misc

        private void btnRenewLater_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lnkIW8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the add-on description with the shell's default handler.
            System.Diagnostics.Process.Start("http://www.vendor.example/iW8Release.pdf");
        }

        #endregion

        #region Calculations

        private void RefreshTotal()
        {
            txtTotal.Text = m_Total.ToString("C");
        }

        /// <summary>
        /// Adjusts the total by the add-on price instead of recomputing it: checking adds and
        /// unchecking subtracts. The quarterly add-on price is used only when subscriptionType is
        /// exactly "Quarterly Subscription"; otherwise the annual price is used, including before
        /// any plan is chosen. Example: a plan at 300 with an add-on at 100 gives 400 on check and
        /// 300 on uncheck.
        /// </summary>
        private void chkIW8_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIW8.Checked)
            {
                if (subscriptionType == "Quarterly Subscription") m_Total += m_iW8_Q_price;
                else m_Total += m_iW8_A_price;

            }
            else
            {
                if (subscriptionType == "Quarterly Subscription") m_Total -= m_iW8_Q_price;
                else m_Total -= m_iW8_A_price;
            }

            RefreshTotal();
        }

        #endregion

        #region Renew Current

        /// <summary>
        /// Fires on both check and uncheck, but only the check case does anything.
        /// </summary>
        private void rbRenewCurrent_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRenewCurrent.Checked)
            {
                //disable
                btn1Year.Enabled = false;
                btn3Months.Enabled = false;
                btn1000.Enabled = false;
                btn2000.Enabled = false;
                btn5000.Enabled = false;

                //form purposes
                chkIW8.Checked = false;

                // Clearing the checkbox just above fires its handler, which subtracts the add-on
                // price. The plan handler reached through GetCurrentSubscription then overwrites
                // m_Total, and it re-checks the add-on if the license already has it, which adds
                // that price back.
                GetCurrentSubscription();
                RefreshTotal();
            }
            
        }

        #endregion

        #region Renew New

        /// <summary>
        /// Fires on both check and uncheck, but only the check case does anything. It unlocks every
        /// plan button and clears any highlight.
        /// </summary>
        private void rbRenewNew_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRenewNew.Checked)
            {
                //enable
                btn1Year.Enabled = true;
                btn3Months.Enabled = true;
                btn1000.Enabled = true;
                btn2000.Enabled = true;
                btn5000.Enabled = true;
                btn1Year.BackColor = Color.White;
                btn3Months.BackColor = Color.White;
                btn1000.BackColor = Color.White;
                btn2000.BackColor = Color.White;
                btn5000.BackColor = Color.White;
                lnkIW8.Visible = false;

                //form purposes
                chkIW8.Visible = false;
                // Unchecking first lets the checkbox handler subtract the add-on, and the reset to
                // 0 right after discards that result. The total therefore starts from 0 until a
                // plan button is pressed.
                chkIW8.Checked = false;
                chkIW8.Enabled = true;
                m_Total = 0;

                rbRenewNew.Focus();

                RefreshTotal();
            }
        }

        #endregion

        #region Subscription Prices

        /// <summary>
        /// Reads all price rows in one call and maps each recognised Id to one price field.
        /// Unrecognised Ids are ignored, and a later row with the same Id overwrites an earlier
        /// one.
        /// </summary>
        private void GetSubscriptionPrices()
        {
            DataSet dtsPrice = LicenseManagerEx.GetSubscriptionPrices();
            foreach (DataRow row in dtsPrice.Tables[0].Rows)
            {
                switch (row["Id"].ToString())
                {
                    case "26":
                        m_500_price = Convert.ToDecimal(row["Price"]);
                        break;
                    case "27":
                        m_1000_price = Convert.ToDecimal(row["Price"]);
                        break;
                    case "28":
                        m_2000_price = Convert.ToDecimal(row["Price"]);
                        break;
                    case "29":
                        m_5000_price = Convert.ToDecimal(row["Price"]);
                        break;
                    case "36":
                        m_Quarterly_price = Convert.ToDecimal(row["Price"]);
                        break;
                    case "31":
                        m_Annual_price = Convert.ToDecimal(row["Price"]);
                        break;
                    case "39":
                        m_iW8_A_price = Convert.ToDecimal(row["Price"]);
                        break;
                    case "40":
                        m_iW8_Q_price = Convert.ToDecimal(row["Price"]);
                        break;
                    
                    default: break;
                }
            }

            // The checkbox label starts with the annual add-on price; btn3Months_Click switches it
            // to the quarterly price.
            chkIW8.Text = "Add iW8 to my subscription for $" + m_iW8_A_price + " per year!";

            // An empty price table leaves every price at 0, so the user is told and the form
            // closes.
            if (dtsPrice.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("Error retrieving prices!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); this.Close();
            }
        }



        /// <summary>
        /// Preselects the plan that matches the current license by calling that button's click
        /// handler with null arguments, which the handlers never read. License types with no
        /// matching button, and any unknown value, switch the choice to picking a new plan. That
        /// fires rbRenewNew_CheckedChanged and sets the total to 0.
        /// </summary>
        private void GetCurrentSubscription()
        {
            this.Cursor = Cursors.WaitCursor;

            switch (LicenseManagerEx.GetCurrentLicense())
            {
                case (int)AppConstants.LicenseType._1000: btn1000_Click(null, null); break;
                case (int)AppConstants.LicenseType._2000: btn2000_Click(null, null); break;
                case (int)AppConstants.LicenseType._5000: btn5000_Click(null, null); break;
                case (int)AppConstants.LicenseType._3MONTHS: btn3Months_Click(null, null); break;
                case (int)AppConstants.LicenseType._1YEAR: btn1Year_Click(null, null); break;

                case (int)AppConstants.LicenseType._1DAY:
                case (int)AppConstants.LicenseType._100:
                case (int)AppConstants.LicenseType._200:
                case (int)AppConstants.LicenseType._500:
                case (int)AppConstants.LicenseType._CANCELLED:
                case (int)AppConstants.LicenseType._DEVELOPER: rbRenewCurrent.Enabled = false; rbRenewCurrent.Checked = false; rbRenewNew.Enabled = true; rbRenewNew.Checked = true; break;

                default: rbRenewCurrent.Enabled = false; rbRenewCurrent.Checked = false; rbRenewNew.Enabled = true; rbRenewNew.Checked = true; break;
            }

            // If the license already includes the add-on, the checkbox is shown checked and
            // locked. Checking it fires chkIW8_CheckedChanged, so the add-on price is added to
            // whatever total the plan set.
            if (LicenseManagerEx.LicenseIW8Enabled)
            {
                chkIW8.Checked = true; 
                chkIW8.Visible = true; 
                chkIW8.Enabled = false;
            }

            this.Cursor = Cursors.Default;
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Each plan handler highlights its own button, sets the plan text and licType, and
        /// replaces m_Total with the plan price. The time-based plans show the add-on checkbox and
        /// its link, and re-enable the checkbox.
        /// </summary>
        private void btn1Year_Click(object sender, EventArgs e)
        {
            subscriptionType = "Annual Subscription";
            chkIW8.Text = "Add iW8 to my subscription for $" + m_iW8_A_price + " per year!";
            chkIW8.Enabled = true;

            btn1Year.BackColor = Color.LightBlue;
            btn3Months.BackColor = Color.White;
            btn1000.BackColor = Color.White;
            btn2000.BackColor = Color.White;
            btn5000.BackColor = Color.White;

            // The checkbox must be cleared before m_Total is assigned. Its handler subtracts the
            // add-on price, and the assignment right after discards that change. Example: a total
            // of 1300 with the add-on checked drops to 1000 on uncheck, then becomes the annual
            // price.
            chkIW8.Checked = false;
            m_Total = m_Annual_price;
            chkIW8.Visible = true;
            lnkIW8.Visible = true;

            if (chkIW8.Checked)
                m_Total += m_iW8_A_price;

            licType = (int)AppConstants.LicenseType._1YEAR;

            RefreshTotal();
        }

        /// <summary>
        /// Follows the same steps as btn1Year_Click but uses the quarterly prices, and the add-on
        /// label quotes the quarterly add-on price.
        /// </summary>
        private void btn3Months_Click(object sender, EventArgs e)
        {
            subscriptionType = "Quarterly Subscription";
            chkIW8.Text = "Add iW8 to my subscription for $" + m_iW8_Q_price + " per quarter!";
            chkIW8.Enabled = true;

            btn1Year.BackColor = Color.White;
            btn3Months.BackColor = Color.LightBlue;
            btn1000.BackColor = Color.White;
            btn2000.BackColor = Color.White;
            btn5000.BackColor = Color.White;

            chkIW8.Checked = false;
            m_Total = m_Quarterly_price;
            chkIW8.Visible = true;

            lnkIW8.Visible = true;
            
            if (chkIW8.Checked)
                m_Total += m_iW8_Q_price;

            licType = (int)AppConstants.LicenseType._3MONTHS;

            RefreshTotal();
        }

        /// <summary>
        /// Ticket plans clear and hide the add-on checkbox and its link, so the add-on is never
        /// charged with them. The rest mirrors the time-based handlers.
        /// </summary>
        private void btn5000_Click(object sender, EventArgs e)
        {
            subscriptionType = "5000 Ticket Subscription";

            btn1Year.BackColor = Color.White;
            btn3Months.BackColor = Color.White;
            btn1000.BackColor = Color.White;
            btn2000.BackColor = Color.White;
            btn5000.BackColor = Color.LightBlue;

            chkIW8.Checked = false;
            m_Total = m_5000_price;
            chkIW8.Visible = false;

            lnkIW8.Visible = false;

            licType = (int)AppConstants.LicenseType._5000; ;

            RefreshTotal();
        }

        /// <summary>
        /// Same steps as btn5000_Click, using the 2000-ticket price and license type.
        /// </summary>
        private void btn2000_Click(object sender, EventArgs e)
        {
            subscriptionType = "2000 Ticket Subscription";

            btn1Year.BackColor = Color.White;
            btn3Months.BackColor = Color.White;
            btn1000.BackColor = Color.White;
            btn2000.BackColor = Color.LightBlue;
            btn5000.BackColor = Color.White;

            chkIW8.Checked = false;
            m_Total = m_2000_price;
            chkIW8.Visible = false;

            lnkIW8.Visible = false;

            licType = (int)AppConstants.LicenseType._2000; ;

            RefreshTotal();
        }

        /// <summary>
        /// Same steps as btn5000_Click, using the 1000-ticket price and license type.
        /// </summary>
        private void btn1000_Click(object sender, EventArgs e)
        {
            subscriptionType = "1000 Ticket Subscription";

            btn1Year.BackColor = Color.White;
            btn3Months.BackColor = Color.White;
            btn1000.BackColor = Color.LightBlue;
            btn2000.BackColor = Color.White;
            btn5000.BackColor = Color.White;

            chkIW8.Checked = false;
            m_Total = m_1000_price;
            chkIW8.Visible = false;

            lnkIW8.Visible = false;

            licType = (int)AppConstants.LicenseType._1000; ;

            RefreshTotal();
        }

        #endregion

        #region Renewal Process

        /// <summary>
        /// Charges m_Total through the modal card dialog, then records the outcome and closes the
        /// form on every path.
        /// </summary>
        private void btnRenewNow_Click(object sender, EventArgs e)
        {
            // Disabled before the dialog opens and never re-enabled, because the form always
            // closes at the end.
            btnRenewNow.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            //obtain authorization
            CreditCardNotPresent ccp = new CreditCardNotPresent(m_Total);
            // ShowDialog blocks until the card dialog closes; its Successful, Name and
            // AmountCharged values are read afterwards.
            ccp.ShowDialog();

            //if authorized then create new license
            if (ccp.Successful)
            {

                //log subscription change and payment
                int goodSub = LicenseManagerEx.CreateNewSubscription(ccp.Name, licType, ccp.AmountCharged);
                // A result of -1 from CreateNewSubscription means the subscription was not
                // recorded. The user is warned, but the email and license registration still
                // follow.
                if (goodSub == -1)
                    MessageBox.Show("There is an issue registering you new subscription!\r\n\r\n" + "Please call 555.010.0100.", "Register Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // The email goes out whether or not the subscription was recorded, and goodSub is
                // passed along so the message can say which.
                SendEmail(ccp.Name, ccp.AmountCharged, "True", goodSub);

                //send and register new subscription
                RegisteredAmount = LicenseManagerEx.RegisterNewLicense();

            }
            else
            {
                // A failed authorisation still sends a notice, with goodSub set to -1 so the email
                // reports that no subscription was created.
                SendEmail(ccp.Name, ccp.AmountCharged, "False", -1);
                MessageBox.Show("There was an issue renewing your subscription.\r\n\r\n" + "Please call 555.010.0100 to renew now.", "Card Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.Cursor = Cursors.Default;
            this.Close();
        }

        /// <summary>
        /// Builds an HTML summary of the purchase and sends it over SMTP. The add-on flag is read
        /// from chkIW8 at send time. approved is the text "True" or "False" and chooses the
        /// subject. goodSub reports the subscription as created only when it is exactly 1.
        /// </summary>
        private void SendEmail(string customerName, decimal amountPaid, string approved, int goodSub)
        {
            string iW8;

            if (chkIW8.Checked)
                iW8 = "True";
            else
                iW8 = "False";

            // Any failure while building or sending the mail is caught and ignored, so a mail
            // error never interrupts the renewal or the closing of the form.
            try
            {
                MailMessage message = new MailMessage();
                message.From = new MailAddress("mailer@vendor.example");
                message.To.Add("sales@vendor.example");
                message.To.Add("billing@vendor.example");

                if (approved == "True")
                    message.Subject = "Vendor in App Purchase";
                else
                    message.Subject = "Vendor in App Purchase - Failed";

                //create and associate table
                string body = string.Empty;

                body += "<html>";
                body += "<body>";
                body += "<table>";
                body += "<tr>";
                body += "<td><h2>Subscription Purchase Details</h2></td>";
                body += "</tr>";
                body += "<tr>";
                body += "<td></td>";
                body += "</tr>";
                body += "<tr>";
                // CurrentDepartment comes from the statically imported libraries and supplies the
                // company name.
                body += "<td>Company: " + CurrentDepartment.Name + "</td>";
                body += "</tr>";
                body += "<tr>";
                body += "<td>Contact: " + customerName + "</td>";
                body += "</tr>";
                body += "<tr>";
                body += "<td>Subscription: " + subscriptionType + "</td>";
                body += "</tr>";
                body += "<tr>";
                body += "<td>iW8: " + iW8 + "</td>";
                body += "</tr>";
                body += "<tr>";
                body += "<td>Amount Paid: " + amountPaid.ToString("C") + "</td>";
                body += "</tr>";
                body += "<tr>";
                body += "<td>Approved: " + approved + "</td>";
                body += "</tr>";
                if (goodSub == 1)
                {
                    body += "<tr>";
                    body += "<td>Subscription Create: True</td>";
                    body += "</tr>";
                }
                else
                {
                    body += "<tr>";
                    body += "<td>Subscription Created: False</td>";
                    body += "</tr>";
                }
                body += "</table>";
                body += "</body>";
                body += "</html>";

                message.Body = body;
                message.IsBodyHtml = true;

                // Port 587 is the standard SMTP submission port and is used with the credentials
                // set on the next lines.
                SmtpClient smtp = new SmtpClient("smtp.sendgrid.net", Convert.ToInt32(587));
                NetworkCredential cred = new NetworkCredential("SMTP_USERNAME", "SMTP_PASSWORD");
                smtp.Credentials = cred;
                smtp.Send(message);
            }

            catch (Exception) { }
        }

        private void lnkOnline_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the online store with the shell's default handler.
            System.Diagnostics.Process.Start("http://www.vendor.example/shop/shop-all-products");
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only when Dispose is called explicitly, not on the
            // finalizer path.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRenewNow = new System.Windows.Forms.Button();
            this.btnRenewLater = new System.Windows.Forms.Button();
            this.rbRenewCurrent = new System.Windows.Forms.RadioButton();
            this.rbRenewNew = new System.Windows.Forms.RadioButton();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.txtTotal = new System.Windows.Forms.TextBox();
            this.chkIW8 = new System.Windows.Forms.CheckBox();
            this.lnkIW8 = new System.Windows.Forms.LinkLabel();
            this.btn1Year = new System.Windows.Forms.Button();
            this.btn5000 = new System.Windows.Forms.Button();
            this.btn2000 = new System.Windows.Forms.Button();
            this.btn3Months = new System.Windows.Forms.Button();
            this.btn1000 = new System.Windows.Forms.Button();
            this.lnkOnline = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // btnRenewNow
            // 
            this.btnRenewNow.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnRenewNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRenewNow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRenewNow.Location = new System.Drawing.Point(267, 250);
            this.btnRenewNow.Name = "btnRenewNow";
            this.btnRenewNow.Size = new System.Drawing.Size(130, 34);
            this.btnRenewNow.TabIndex = 5;
            this.btnRenewNow.Text = "Renew Now";
            this.btnRenewNow.UseVisualStyleBackColor = false;
            this.btnRenewNow.Click += new System.EventHandler(this.btnRenewNow_Click);
            // 
            // btnRenewLater
            // 
            this.btnRenewLater.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRenewLater.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRenewLater.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRenewLater.Location = new System.Drawing.Point(12, 250);
            this.btnRenewLater.Name = "btnRenewLater";
            this.btnRenewLater.Size = new System.Drawing.Size(130, 34);
            this.btnRenewLater.TabIndex = 4;
            this.btnRenewLater.Text = "Renew Later";
            this.btnRenewLater.UseVisualStyleBackColor = false;
            this.btnRenewLater.Click += new System.EventHandler(this.btnRenewLater_Click);
            // 
            // rbRenewCurrent
            // 
            this.rbRenewCurrent.AutoSize = true;
            this.rbRenewCurrent.Checked = true;
            this.rbRenewCurrent.Location = new System.Drawing.Point(12, 52);
            this.rbRenewCurrent.Name = "rbRenewCurrent";
            this.rbRenewCurrent.Size = new System.Drawing.Size(180, 17);
            this.rbRenewCurrent.TabIndex = 6;
            this.rbRenewCurrent.TabStop = true;
            this.rbRenewCurrent.Text = "Renew your current subscription.";
            this.rbRenewCurrent.UseVisualStyleBackColor = true;
            this.rbRenewCurrent.CheckedChanged += new System.EventHandler(this.rbRenewCurrent_CheckedChanged);
            // 
            // rbRenewNew
            // 
            this.rbRenewNew.AutoSize = true;
            this.rbRenewNew.Location = new System.Drawing.Point(12, 77);
            this.rbRenewNew.Name = "rbRenewNew";
            this.rbRenewNew.Size = new System.Drawing.Size(221, 17);
            this.rbRenewNew.TabIndex = 7;
            this.rbRenewNew.Text = "Choose a new subscription to renew with:";
            this.rbRenewNew.UseVisualStyleBackColor = true;
            this.rbRenewNew.CheckedChanged += new System.EventHandler(this.rbRenewNew_CheckedChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(-4, -6);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(419, 52);
            this.lblHeader.TabIndex = 8;
            this.lblHeader.Text = "Subscription Renewal";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.Location = new System.Drawing.Point(213, 221);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(48, 20);
            this.lblTotal.TabIndex = 9;
            this.lblTotal.Text = "Total ";
            // 
            // txtTotal
            // 
            this.txtTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTotal.Location = new System.Drawing.Point(267, 218);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(130, 26);
            this.txtTotal.TabIndex = 10;
            this.txtTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chkIW8
            // 
            this.chkIW8.AutoSize = true;
            this.chkIW8.Location = new System.Drawing.Point(32, 195);
            this.chkIW8.Name = "chkIW8";
            this.chkIW8.Size = new System.Drawing.Size(246, 17);
            this.chkIW8.TabIndex = 12;
            this.chkIW8.Text = "Add iW8 to my subscription for $1200 per year!";
            this.chkIW8.UseVisualStyleBackColor = true;
            this.chkIW8.CheckedChanged += new System.EventHandler(this.chkIW8_CheckedChanged);
            // 
            // lnkIW8
            // 
            this.lnkIW8.AutoSize = true;
            this.lnkIW8.Location = new System.Drawing.Point(273, 196);
            this.lnkIW8.Name = "lnkIW8";
            this.lnkIW8.Size = new System.Drawing.Size(71, 13);
            this.lnkIW8.TabIndex = 13;
            this.lnkIW8.TabStop = true;
            this.lnkIW8.Text = "What is iW8?";
            this.lnkIW8.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkIW8_LinkClicked);
            // 
            // btn1Year
            // 
            this.btn1Year.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn1Year.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn1Year.Location = new System.Drawing.Point(32, 100);
            this.btn1Year.Name = "btn1Year";
            this.btn1Year.Size = new System.Drawing.Size(115, 86);
            this.btn1Year.TabIndex = 14;
            this.btn1Year.Text = "1 Year";
            this.btn1Year.UseVisualStyleBackColor = true;
            this.btn1Year.Click += new System.EventHandler(this.btn1Year_Click);
            // 
            // btn5000
            // 
            this.btn5000.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn5000.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn5000.Location = new System.Drawing.Point(153, 146);
            this.btn5000.Name = "btn5000";
            this.btn5000.Size = new System.Drawing.Size(115, 40);
            this.btn5000.TabIndex = 15;
            this.btn5000.Text = "5000 Tickets";
            this.btn5000.UseVisualStyleBackColor = true;
            this.btn5000.Click += new System.EventHandler(this.btn5000_Click);
            // 
            // btn2000
            // 
            this.btn2000.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn2000.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn2000.Location = new System.Drawing.Point(274, 100);
            this.btn2000.Name = "btn2000";
            this.btn2000.Size = new System.Drawing.Size(115, 40);
            this.btn2000.TabIndex = 16;
            this.btn2000.Text = "2000 Tickets";
            this.btn2000.UseVisualStyleBackColor = true;
            this.btn2000.Click += new System.EventHandler(this.btn2000_Click);
            // 
            // btn3Months
            // 
            this.btn3Months.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn3Months.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn3Months.Location = new System.Drawing.Point(153, 99);
            this.btn3Months.Name = "btn3Months";
            this.btn3Months.Size = new System.Drawing.Size(115, 40);
            this.btn3Months.TabIndex = 17;
            this.btn3Months.Text = "3 Months";
            this.btn3Months.UseVisualStyleBackColor = true;
            this.btn3Months.Click += new System.EventHandler(this.btn3Months_Click);
            // 
            // btn1000
            // 
            this.btn1000.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn1000.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn1000.Location = new System.Drawing.Point(274, 146);
            this.btn1000.Name = "btn1000";
            this.btn1000.Size = new System.Drawing.Size(115, 40);
            this.btn1000.TabIndex = 18;
            this.btn1000.Text = "1000 Tickets";
            this.btn1000.UseVisualStyleBackColor = true;
            this.btn1000.Click += new System.EventHandler(this.btn1000_Click);
            // 
            // lnkOnline
            // 
            this.lnkOnline.Location = new System.Drawing.Point(12, 288);
            this.lnkOnline.Name = "lnkOnline";
            this.lnkOnline.Size = new System.Drawing.Size(385, 23);
            this.lnkOnline.TabIndex = 20;
            this.lnkOnline.TabStop = true;
            this.lnkOnline.Text = "Check out our online store!";
            this.lnkOnline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkOnline.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOnline_LinkClicked);
            // 
            // RenewSubscription
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(409, 312);
            this.ControlBox = false;
            this.Controls.Add(this.lnkOnline);
            this.Controls.Add(this.btn1000);
            this.Controls.Add(this.btn3Months);
            this.Controls.Add(this.btn2000);
            this.Controls.Add(this.btn5000);
            this.Controls.Add(this.btn1Year);
            this.Controls.Add(this.lnkIW8);
            this.Controls.Add(this.chkIW8);
            this.Controls.Add(this.txtTotal);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.rbRenewNew);
            this.Controls.Add(this.rbRenewCurrent);
            this.Controls.Add(this.btnRenewNow);
            this.Controls.Add(this.btnRenewLater);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenewSubscription";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Renew Subscription";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
