/*
 * Charges a card for an order or a renewal through the AuthorizeNet library, either from keyed or
 * swiped card details or from a stored customer profile chosen among the selected client's saved
 * cards. The constructor used picks the mode: a non-zero renewal amount means fixed gateway
 * credentials and no payment record, while an order means department credentials and a Payment
 * written on approval. Load fills the expiration years and the amount, and Submit builds and sends
 * the charge, then exposes the outcome in Successful and AmountCharged for the caller. Reader
 * keystrokes collect in ccTrack1 and a one-second timer hands the buffer to ParseCard, which fills
 * the card fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;
using AuthorizeNet;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using System.Collections;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    public partial class CreditCardNotPresent : Form
    {
        /// <summary>
        /// Order being paid; only the order constructor replaces this empty one, and renewal mode
        /// never reads it in Load or Submit.
        /// </summary>
        private Order m_Order = new Order();
        /// <summary>
        /// Results for the caller once the form closes; AmountCharged is the amount the gateway
        /// reports, not the text typed in the amount box.
        /// </summary>
        public bool Successful = false;
        public decimal AmountCharged = 0;
        /// <summary>
        /// Set to "first last" from the name boxes, only on keyed charges.
        /// </summary>
        public string Name = string.Empty;
        /// <summary>
        /// Keystroke buffer for card reader input, emptied after each parse by swipeTimer_Tick.
        /// </summary>
        public string ccTrack1 = string.Empty;
        public string ccTrack2 = string.Empty;
        /// <summary>
        /// Ticks once a second after the first buffered key and is stopped only once a non-empty
        /// buffer has been parsed.
        /// </summary>
        private Timer swipeTimer = new Timer();
        /// <summary>
        /// Non-zero selects renewal mode throughout: fixed credentials, a fixed customer on the
        /// request, no Payment record, and the form closes whatever the result.
        /// </summary>
        private decimal renewalAmount = 0;
        /// <summary>
        /// Set together with m_customerID when a stored card is chosen; when both are non-empty,
        /// Submit charges the stored profile and sends no card data.
        /// </summary>
        private string m_paymentID = string.Empty;
        private string m_customerID = string.Empty;

        public CreditCardNotPresent()
        {
            InitializeComponent();
            // Lets the amount be edited so a partial payment can be charged instead of the
            // computed balance.
            if (BOLibrary.AllowMultiplePayments)
            {
                this.txtTotalAmount.ReadOnly = false;
            }
            // KeyPreview routes every key to the form before the focused box, so a swipe lands in
            // the buffer wherever focus is; only this constructor hooks the form-level handler.
            this.KeyPreview = true;
            KeyPress += new KeyPressEventHandler(txtData_KeyPress);
            swipeTimer.Interval = 1000;
            swipeTimer.Tick += new EventHandler(swipeTimer_Tick);
        }

        /// <summary>
        /// Renewal mode: the amount is fixed, CVC becomes required, and the swipe button is hidden;
        /// no swipe timer handler is attached here.
        /// </summary>
        public CreditCardNotPresent(decimal amount)
        {
            InitializeComponent();
            renewalAmount = amount;
            this.txtCVC.Required = true;
            btnSwipe.Visible = false;
            txtFirstName.Focus();
        }

        public CreditCardNotPresent(Order order)
        {
            // Kept before InitializeComponent so the order is in place for Load and the selector
            // code below.
            m_Order = order;

            InitializeComponent();
            if (BOLibrary.AllowMultiplePayments)
            {
                this.txtTotalAmount.ReadOnly = false;
            }

            // A client with a non-zero ID takes priority; the supplier is used only when there is
            // no such client.
            if (order.Client != null && order.Client.ID != 0)
            { 
                this.clientQuickSelector.SelectedObject = order.Client; 
            }
            else if (order.Supplier != null && order.Supplier.ID != 0)
            { 
                this.clientQuickSelector.SelectedObject = order.Supplier; 
            }

            swipeTimer.Interval = 1000;
            swipeTimer.Tick += new EventHandler(swipeTimer_Tick);
        }

        private void CreditCardNotPresent_Load(object sender, EventArgs e)
        {
            // Populate the year field with years.
            int year = DateTime.Now.Year;
            // Offers 51 years, from the current year through fifty years ahead, added as integers.
            for (int i = 0; i < 51; i++)
            {
                cmbCardExprYear.Items.Add(year);
                year++;
            }

            // Amount precedence: the renewal amount if set; otherwise, with multiple payments
            // allowed, the order total less the sum of non-deleted payments already stored for
            // this order (total 100 with 40 paid shows 60), using the waste total for recycling
            // departments; otherwise the full total to two decimals.
            if (renewalAmount != 0)
                txtTotalAmount.Text = renewalAmount.ToString("0.00");
            else
            {
                if (BOLibrary.AllowMultiplePayments)
                {
                    if (BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Recycling)
                        txtTotalAmount.Text =
                            (Convert.ToString(m_Order.Lines.TotalOrderWaste() - DBAccess.GetSum("Payments", "Value",
                                                                                                "RecordDeleted = 0 AND OrderId = " +
                                                                                                m_Order.ID)));
                    else
                        txtTotalAmount.Text =
                            (Convert.ToString(m_Order.Lines.TotalOrder() - DBAccess.GetSum("Payments", "Value",
                                "RecordDeleted = 0 AND OrderId = " +
                                m_Order.ID)));
                }
                else
                    txtTotalAmount.Text = (BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Recycling) ? m_Order.Lines.TotalOrderWaste().ToString("0.00") : m_Order.Lines.TotalOrder().ToString("0.00");
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            string description = BOLibrary.CurrentDepartment.Name;
            
            decimal amount = 0;

            string loginID = string.Empty;
            string transactionKey = String.Empty;

            // Sets TLS 1.2 for every connection in the process before any gateway call is made.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            IGatewayResponse response = null;

            // Renewals use one of two fixed credential pairs, picked by whether a debugger is
            // attached; orders use the department's login key and its decrypted transaction key.
            if (renewalAmount != 0)
            {
                if (Debugger.IsAttached)
                {
                    // Test Application Id's
                    loginID = "TEST_API_LOGIN_ID";
                    transactionKey = "TEST_TRANSACTION_KEY";
                }
                else
                {
                    // Production Application Id's
                    loginID = "PRODUCTION_API_LOGIN_ID";
                    transactionKey = "PRODUCTION_TRANSACTION_KEY";
                }

            }
            else
            {
                loginID = m_Order.Department.APILoginKey;
                transactionKey = Engine.Encryptor.Decrypt(m_Order.Department.TransactionKey);
            }

            // If this is not a payment for a renewal
            if (renewalAmount == 0)
                description = "Ticket Nbr." + m_Order.DepRunningNo;

            // Amount Area
            if (!decimal.TryParse(txtTotalAmount.Text, out amount))
            {
                MessageBox.Show("\"" + txtTotalAmount.Text + "\" is not a valid amount.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Cursor = Cursors.Default;
                return;
            }

            // Stored profile path: charges the saved customer and payment profile IDs, in the
            // gateway's test mode when a debugger is attached, live otherwise.
            if (m_paymentID != string.Empty && m_customerID != string.Empty)
            {
                CustomerGateway cg = new CustomerGateway(loginID, transactionKey, ServiceMode.Live);

                if (Debugger.IsAttached)
                    cg = new CustomerGateway(loginID, transactionKey, ServiceMode.Test);

                // process the request
                response = cg.AuthorizeAndCapture(m_customerID, m_paymentID, amount);
            }
            else
            {
                // Expiration is the month combo text, a slash, then the year combo text; the card
                // number box text is sent as it stands.
                AuthorizationRequest request = new AuthorizationRequest(this.txtCardNumber.Text, this.cmbCardExprMonth.Text + "/" + this.cmbCardExprYear.Text, amount, description);

                request.AddCardCode(txtCVC.Text);

                //Add customer name
                if (renewalAmount == 0)
                {
                    // Customer ID is the RefNo of the supplier when its ID is non-zero, else of
                    // the client; the invoice number is the department ticket number.
                    if (m_Order.Supplier.ID != 0)
                        request.AddCustomer(m_Order.Supplier.RefNo.ToString(), m_Order.Supplier.Email, txtFirstName.Text,
                                              txtLastName.Text, txtAddress.Text, txtCity.Text, txtState.Text,
                                              txtZIP.Text);
                    else
                        request.AddCustomer(m_Order.Client.RefNo.ToString(), m_Order.Client.Email,
                                              txtFirstName.Text, txtLastName.Text, txtAddress.Text, txtCity.Text,
                                              txtState.Text,
                                              txtZIP.Text);

                    request.AddInvoice(m_Order.DepRunningNo.ToString());
                }
                else
                {
                    // Renewals always send the same fixed customer ID and email with the typed
                    // name and address.
                    request.AddCustomer("42", "billing@vendor.example",
                                      txtFirstName.Text, txtLastName.Text, txtAddress.Text, txtCity.Text, txtState.Text, txtZIP.Text);
                }

                // Include the Name on Card Area
                Name = txtFirstName.Text + " " + txtLastName.Text;

                // The third argument puts the gateway in test mode while a debugger is attached.
                Gateway gw = new Gateway(loginID, transactionKey, Debugger.IsAttached);

                // Send the Transaction
                response = gw.Send(request);
            }

            // If this is a payment for a renewal
            if (renewalAmount != 0)
            {
                // A declined renewal shows no message; the form still closes and the caller must
                // check Successful.
                if (response.Approved)
                {
                    Successful = true;
                    AmountCharged = response.Amount;
                }
                else
                {
                    Successful = false;
                }

                this.Cursor = Cursors.Default;
                Close();
            }
            else
            {
                if (response.Approved)
                {
                    // The payment is booked to the supplier when its ID is non-zero, mirroring the
                    // customer choice on the request.
                    Payment payment = new Payment();
                    if (m_Order.Supplier.ID != 0)
                        payment.Client = m_Order.Supplier;
                    else
                        payment.Client = m_Order.Client;
                    payment.Order = m_Order;
                    payment.PaymentDateTime = DateTime.Now;
                    // Any charged amount other than the order's net total is marked partial: a net
                    // total of 100 charged at 60 gives remarks starting "Partial Payment - ".
                    if (response.Amount != m_Order.Lines.TotalNetPrice())
                        payment.Remarks = "Partial Payment - " + response.ResponseCode + " : " + response.Message;
                    else
                        payment.Remarks = response.ResponseCode + " : " + response.Message;
                    
                    // Stores the profile pair as "customerID-paymentID" so a stored-card charge
                    // can be traced back.
                    if (m_customerID != String.Empty && m_paymentID != String.Empty)
                    {
                        payment.Info = m_customerID + "-" + m_paymentID;    
                    }

                    payment.Type = Payment.PaymentTypes.CreditCard;
                    payment.Value = response.Amount;
                    payment.Write();

                    Successful = true;
                    AmountCharged = response.Amount;
                    MessageBox.Show("Sucessful Charge!", "Sucess", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.Cursor = Cursors.Default;
                    Close();
                }
                else
                {
                    // On a decline the form stays open so the details can be corrected and
                    // submitted again.
                    MessageBox.Show(response.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Successful = false;
                }
            }
            // Restores the cursor on every path that reaches here, including after Close.
            this.Cursor = Cursors.Default;
        }

        private void btnSwipe_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // Shows the swipe dialog modally, then copies its number, names and expiration into
            // the fields; CVC and address are left as they were.
            CreditCardSwipe ccForm = new CreditCardSwipe(false);
            ccForm.ShowDialog();
            ccForm.Dispose();

            this.Cursor = Cursors.Default;

            this.txtCardNumber.Text = ccForm.CreditCardNumber;
            this.txtFirstName.Text = ccForm.FirstName;
            this.txtLastName.Text = ccForm.LastName;
            this.cmbCardExprMonth.Text = ccForm.ExpirationDateMonth;
            this.cmbCardExprYear.Text = ccForm.ExpirationDateYear;
        }

        private void ParseCard(string data)
        {
            string[] sections = data.Split(new[] { ';' });

            //determine if swipe card input or keyed input
            bool contains_carrot = false;
            bool contains_equals = false;
            contains_carrot = data.Contains("^");
            contains_equals = data.Contains("=");
            // A '^' means track-1 layout: number, then name as "LAST/FIRST", then YYMM at the
            // start of the third section. "%B1234^DOE/JOHN^3108..." gives number 1234, first JOHN,
            // last DOE, month 08, year 31. It is tested first, so a buffer holding both tracks is
            // read this way.
            if (contains_carrot)
            {
                string[] isoSections = data.Split(new[] { '^' });
                if (isoSections[1].Contains("/"))
                {
                    string[] Name = isoSections[1].Split(new[] { '/' });

                    txtFirstName.Text = Name[1];
                    txtLastName.Text = Name[0];

                }
                else
                {
                    txtFirstName.Text = isoSections[1];

                }
                // FormatCardNumber drops the leading "%B" along with any other non-digit.
                txtCardNumber.Text = FormatCardNumber(isoSections[0]);
                cmbCardExprMonth.Text = isoSections[2].Substring(2, 2);
                cmbCardExprYear.Text = isoSections[2].Substring(0, 2);

            }
            else if (contains_equals)
            {
                // Without '^', the number is everything before the first '=', digits only, and
                // YYMM is read from the start of the third '='-separated section.
                string[] swipeSections = data.Split(new[] { '=' });
                txtCardNumber.Text = FormatCardNumber(swipeSections[0]);
                cmbCardExprMonth.Text = swipeSections[2].Substring(2, 2);
                cmbCardExprYear.Text = swipeSections[2].Substring(0, 2);
            }
        }

        /// <summary>
        /// Removes every non-digit, so "%B1234 5678" becomes "12345678".
        /// </summary>
        private string FormatCardNumber(string o)
        {
            return System.Text.RegularExpressions.Regex.Replace(o, "[^0-9]", string.Empty, System.Text.RegularExpressions.RegexOptions.None);
        }

        /// <summary>
        /// Turns "DOE/JOHN" into "JOHN DOE"; text without a slash is returned unchanged.
        /// </summary>
        private string FormatName(string o)
        {
            string result = string.Empty;

            // Test to see if Name is first and last
            if (o.Contains("/"))
            {
                string[] parts = o.Split(new[] { '/' });
                result = parts[1] + " " + parts[0];
            }
            else
            {
                result = o;
            }

            return result;
        }

        /// <summary>
        /// With KeyPreview on, every character typed on the form except carriage return is
        /// buffered as swipe data. Keys of a swipe, which begins with a track's start sentinel ('%'
        /// or ';'), are marked handled so they don't reach the focused text box; typed keys do.
        /// </summary>
        void txtData_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                ccTrack1 += e.KeyChar.ToString();
            e.Handled = ccTrack1.StartsWith("%") || ccTrack1.StartsWith(";");
            // Parsing waits for the timer tick, so a whole burst of reader keys is buffered first.
            swipeTimer.Start();
        }

        void swipeTimer_Tick(object sender, EventArgs e)
        {
            // Ticks with an empty buffer do nothing and leave the timer running.
            if (ccTrack1 != string.Empty)
            {
                // Parses the whole buffer so far, then empties it, so a later swipe is read on its
                // own.
                ParseCard(ccTrack1);
                ccTrack1 = string.Empty;
                swipeTimer.Stop();
            }
        }

        private void clientQuickSelector_SelectedObjectChanged(object sender, EventArgs e)
        {
            string cardType = string.Empty;

            if (clientQuickSelector.SelectedObject != null)
            {
                Client client = (Client)clientQuickSelector.SelectedObject;
                ArrayList theItems = new ArrayList();
                // A blank item with value 0 comes first, so choosing it switches back to manual
                // entry.
                theItems.Add(new ACComboBoxItem(0, ""));
                foreach (ClientContact cContact in client.Contacts)
                {
                    // Lists each non-deleted card of each contact under its AuthorizeID, masking
                    // all but the last four digits.
                    foreach (ClientContactCreditCard cc in cContact.ContactCreditCards)
                    {
                        // Credit Card Docs (http://developer.authorize.net/api/sim/cfm/DataDictionary.cfm#type_of_card)
                        switch (cc.TypeOfCard)
                        {
                            // Card type codes 0 to 3 map to a brand name; any other code leaves
                            // the brand blank.
                            case 0: cardType = "Visa"; break;
                            case 1: cardType = "MasterCard"; break;
                            case 2: cardType = "Discover"; break;
                            case 3: cardType = "American Express"; break;
                            default: cardType = string.Empty; break;
                        }
                        if (!cc.IsDeleted)
                            theItems.Add(new ACComboBoxItem(cc.AuthorizeID, cContact.Name + " " + cContact.SurName + " - " + cardType + " - ************" + cc.LastFourDigits + " - " + cc.ExpirationMonth + "/" + cc.ExpirationYear));
                    }
                }
                if (theItems.Count > 0)
                    this.cmbCreditCard.DataSource = theItems;

                // Only a client with no contacts has its own address copied into the billing
                // fields.
                if ( (client != null && client.Contacts.Count == 0) )
                {
                    this.txtAddress.Text = client.Address1;
                    this.txtCity.Text = client.PostOffice;
                    this.txtState.Text = client.State;
                    this.txtZIP.Text = client.PostCode.Code;
                }

            }
        }

        private void cmbCreditCard_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Blank or "0" means manual entry: every field is enabled and cleared, and both
            // profile IDs are emptied so Submit takes the keyed path.
            if(cmbCreditCard.SelectedValue.ToString() == String.Empty || cmbCreditCard.SelectedValue.ToString() == "0")
            {
                //Resets the values
                txtCardNumber.Enabled = txtCVC.Enabled = cmbCardExprMonth.Enabled = cmbCardExprYear.Enabled = txtAddress.Enabled = txtCity.Enabled = txtFirstName.Enabled = txtLastName.Enabled = txtState.Enabled = txtZIP.Enabled = true;
                txtCardNumber.Text = txtCVC.Text = txtAddress.Text = txtCity.Text = txtFirstName.Text = txtLastName.Text = txtState.Text = txtZIP.Text = String.Empty;;
                cmbCardExprMonth.SelectedIndex = -1;
                cmbCardExprYear.SelectedIndex = -1;
                this.m_customerID = String.Empty;
                this.m_paymentID = String.Empty;

            }
            else
            {
                // A stored card locks the fields, since they only display the saved card and the
                // charge uses the profile IDs.
                txtCardNumber.Enabled = txtCVC.Enabled = cmbCardExprMonth.Enabled = cmbCardExprYear.Enabled = txtAddress.Enabled = txtCity.Enabled = txtFirstName.Enabled = txtLastName.Enabled = txtState.Enabled = txtZIP.Enabled = false;
                GenericCollection clientCards = new GenericCollection("ClientContactsCreditCards");
                clientCards.Criteria = "AuthorizeID = " + cmbCreditCard.SelectedValue;
                clientCards.ReadCollection();
                // Rows matching the AuthorizeID fill the fields in turn, so when several match the
                // last one read wins; CVC and number show only masks.
                foreach (ClientContactCreditCard card in clientCards)
                {
                    txtFirstName.Text = card.ClientContact.Name;
                    txtLastName.Text = card.ClientContact.SurName;
                    txtState.Text = card.ClientContact.State;
                    txtZIP.Text = card.ClientContact.PostCode.Code;
                    txtCVC.Text = "***";
                    txtCity.Text = card.ClientContact.PostOffice;
                    txtCardNumber.Text = "************" + card.LastFourDigits;
                    txtAddress.Text = card.ClientContact.Address1;
                    cmbCardExprMonth.Text = card.ExpirationMonth;
                    cmbCardExprYear.Text = card.ExpirationYear;
                    // The contact's AuthorizeID becomes the customer profile ID and the card's
                    // AuthorizeID the payment profile ID used by Submit.
                    this.m_customerID = card.ContactAuthorizeID.ToString();
                    this.m_paymentID = card.AuthorizeID.ToString();
                }
            }
        }       
    }
}
