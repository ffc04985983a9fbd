/*
 * Reacts to events from the main window's collection of open order editors. When the active order
 * changes, it sets toolbar and menu states; if the order belongs to another department, it makes
 * that company and department current. When an order is finished, it collects payment through cash
 * machines, card dialogs or the point-of-sale window, and reverts the order to Ready_To_Finish if
 * a step fails; only a ticket that stays finished is then emailed, counted, printed and exported.
 * Camera handlers answer picture requests for the scales form and rename stored pictures, and a
 * timer blinks and then clears status-bar messages. m_CurrentOrder, set on each active-order
 * change, is the order that the finish and payment methods work on.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DDL;
using TelreTia.Common.AppManagement;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.iW8Sync;
using TelreTia.Common.Settings;
using TelreTia.Devices;
using TelreTia.Devices.Controller;
using TelreTia.Devices.Common;
using Weighing_System.Properties;
using Stimulsoft.Report;
using System.Web.Services;

namespace Weighing_System
{
    public partial class MainForm : Content, IUICustomize
    {
        /// <summary>
        /// Keeps m_CurrentOrder in step with the active editor and derives each order-dependent
        /// toolbar and menu state from it. A sender that is not an Order sets m_CurrentOrder to
        /// null and returns early, leaving all buttons as they were.
        /// </summary>
        private void EditedOrdersCollections_ActiveOrderChanged(object sender, EventArgs e)
        {
            
            m_CurrentOrder = sender as Order;
            if (m_CurrentOrder == null) return;

            // IsValidToUnCloseUSA alone decides whether the order can be reopened, while saving is
            // always enabled for an active order.
            tsbOpenOrder.Enabled = unfinishOrderToolStripMenuItem.Enabled = m_CurrentOrder.IsValidToUnCloseUSA;
            tsbSaveOrder.Enabled = saveOrderToolStripMenuItem.Enabled = saveAndPrintOrderToolStripMenuItem.Enabled = true;

            // In the Recycling application the close button doubles as a Status button. It shows
            // Status with image _031 while the order can't be closed yet, and turns into Finish
            // with _030 once IsValidToClose holds, subject to the user's finish permission. Other
            // applications only enable or disable it by IsValidToClose.
            if (EDLibrary.CurrentApplication == TelreTiaApplications.Recycling)
            {
                // An order that can't be closed but is New, Saving or Finishing keeps the Status
                // button enabled; an order in any other status that can't be closed gets it
                // disabled.
                if (!m_CurrentOrder.IsValidToClose && (m_CurrentOrder.Status == OrderStatuses.Finishing || m_CurrentOrder.Status == OrderStatuses.Saving || m_CurrentOrder.Status == OrderStatuses.New))
                {
                    tsbCloseOrder.Enabled = true;
                    tsbCloseOrder.Text = "Status";
                    tsbCloseOrder.Image = Resources._031;
                    tsbCloseOrder.ToolTipText = "Ticket Status (F4)";
                }
                else if (m_CurrentOrder.IsValidToClose)
                {
                    //if user isnt authorized to finsh tickets disable finish
                    if (EDLibrary.CurrentUser.AllowUserToFinishTickets)
                    {
                        tsbCloseOrder.Enabled = true;
                        finishOrderToolStripMenuItem.Enabled = true;
                        tsbCloseOrder.ToolTipText = "Finish Ticket (F4)";
                    }
                    else
                    {
                        tsbCloseOrder.Enabled = false;
                        finishOrderToolStripMenuItem.Enabled = false;
                        tsbCloseOrder.ToolTipText = "Unable to finsih ticket due to security settings.";
                    }
                    tsbCloseOrder.Text = "Finish";
                    tsbCloseOrder.Image = Resources._030;
                }
                else
                {
                    tsbCloseOrder.Enabled = false;
                    tsbCloseOrder.Text = "Status";
                    tsbCloseOrder.Image = Resources._031;
                    tsbCloseOrder.ToolTipText = "Ticket Status (F4)";
                }
                
            }
            else
                tsbCloseOrder.Enabled = finishOrderToolStripMenuItem.Enabled = m_CurrentOrder.IsValidToClose;

            tsbSaveAllOrders.Enabled = saveAllOrdersToolStripMenuItem.Enabled = EDLibrary.EditedOrdersCollections.HasDirtyObjects;
            // Printing is allowed for finished orders or when a label printer is active for this
            // order; the single | evaluates LabelPrinterActivated every time, even for finished
            // orders.
            tsbPrintOrder.Enabled = printOrderToolStripMenuItem.Enabled = m_CurrentOrder.Status == OrderStatuses.Finished | LabelPrinterActivated(m_CurrentOrder);

            // Reprinting a check needs all of: user permission, a department that prints checks, a
            // finished and undeleted order, and a check issue date that was actually set.
            if (EDLibrary.CurrentUser.AllowUserToReprintChecks && BOLibrary.CurrentDepartment.UsePrintChecks && m_CurrentOrder.Status == OrderStatuses.Finished && !m_CurrentOrder.IsDeleted && m_CurrentOrder.CheckIssuedDate != DateTime.MinValue)
                printCheckToolStripMenuItem.Enabled = true;
            else
                printCheckToolStripMenuItem.Enabled = false;

            try
            {
                // Selecting an order of another department makes that department current. Cached
                // app settings are used during the switch and turned off in finally, which runs
                // whether or not a switch happened.
                if (m_CurrentOrder.Department.ID != BOLibrary.CurrentDepartment.ID)
                {
                    DBAccess.UseCachedAppSettings = true;

                    // The combo handlers are detached while LoadCombos and SetCurrentDepartment
                    // refill the combos, so they don't run from that refill; they are reattached
                    // before the message is shown.
                    cmbCompany.SelectedIndexChanged -= new EventHandler(cmbCompany_SelectedValueChanged);
                    cmbDepartment.SelectedIndexChanged -= new EventHandler(cmbDepartment_SelectedValueChanged);

                    AppLibrary.CurrentCompany = m_CurrentOrder.Department.Company;
                    AppLibrary.CurrentDepartment = m_CurrentOrder.Department;

                    LoadCombos();
                    SetCurrentDepartment();

                    // The active editor is told about the new department first, then gets focus
                    // back after the message.
                    if (EDLibrary.EditedOrdersCollections.GetActiveOrderEditor != null)
                        EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.RefreshObjectOnNewDepartment();

                    cmbCompany.SelectedIndexChanged += new EventHandler(cmbCompany_SelectedValueChanged);
                    cmbDepartment.SelectedIndexChanged += new EventHandler(cmbDepartment_SelectedValueChanged);

                    EditedOrdersCollections_ShowMessage(this, new MessageEventArgs("Your current department has been changed!", 5000));

                    if (EDLibrary.EditedOrdersCollections.GetActiveOrderEditor != null)
                        EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.Focus();
                }
            }
            finally
            {
                DBAccess.UseCachedAppSettings = false;
            }

            UpdateSecurity();
        }

        /// <summary>
        /// Runs after the active order has been marked finished and turns it into a completed sale:
        /// recycling payouts by cash machine or voucher, card charges and point-of-sale payment,
        /// then receipts, activity count, printing and export. Each payment step that fails or is
        /// cancelled writes the order back as Ready_To_Finish with no finish time or finisher.
        /// </summary>
        private void EditedOrdersCollections_ActiveOrderFinished(object sender, EventArgs e)
        {            
            // stayedFinished stays true only if no payment step reopened the ticket; everything
            // inside "if (stayedFinished)" depends on it.
            bool bDespensed = true;
            bool stayedFinished = true;
            decimal amouintpaids = 0;
            if (BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Recycling)
            {
                // Orders paid by check, or large enough to reach the department's check threshold,
                // skip the cash machines. Math.Round here rounds half to even: with threshold 500,
                // a net 499.5 becomes 500 and goes to checks, while 498.5 becomes 498 and goes to
                // cash.
                if (m_CurrentOrder.PaymentCheck || (m_CurrentOrder.Department.UsePrintChecks && m_CurrentOrder.Department.CheckThreshold <= (Math.Round(m_CurrentOrder.Lines.TotalNetPrice()))))
                {

                    // printed with print shop checks
                }
                else
                {
                    // Only cash machines running on AC or DC power are used, and only while the
                    // order has no CashMachineUsed mark. A machine whose name contains TranAct
                    // issues a voucher; any other dispenses cash. With several eligible machines,
                    // bDespensed holds the last one's result.
                    foreach (Device cm in CTLLibrary.Devices)
                    {
                        if (cm is CashMachine)
                        {
                            if (!m_CurrentOrder.CashMachineUsed && (((cm as CashMachine).CashMachineStatus == TelreTia.Devices.CashMachineStatus.Running_On_AC) || ((cm as CashMachine).CashMachineStatus == TelreTia.Devices.CashMachineStatus.Running_On_DC)))
                            {
                                if ((cm as CashMachine).Name.Contains("TranAct"))
                                    bDespensed = SendATMData(cm as CashMachine);
                                else
                                    bDespensed = DespenseCash(cm as CashMachine);
                            }
                        }
                    }

                    // Cash or a voucher that was not paid out leaves the ticket to be finished
                    // again, as a declined card does.
                    if (!bDespensed)
                    {
                        m_CurrentOrder.Status = OrderStatuses.Ready_To_Finish;
                        m_CurrentOrder.Finish_DateTime = DateTime.MinValue;
                        m_CurrentOrder.FinishedById = null;
                        m_CurrentOrder.Write();
                        stayedFinished = false;
                    }
                }
            }

            // Card payment runs for orders marked PaymentCard when the department processes cards,
            // after any recycling payout and regardless of whether that payout reopened the
            // ticket.
            if (m_CurrentOrder.PaymentCard && m_CurrentOrder.Department.UseCreditCardProcessing)
            {
                // CardProcessingType 1 selects the card-not-present dialog and every other value
                // the card-present dialog; both branches apply the same payment rules afterwards.
                if (m_CurrentOrder.Department.CardProcessingType == 1)
                {
                    CreditCardNotPresent ccnp = new CreditCardNotPresent(m_CurrentOrder);
                    ccnp.ShowDialog();
                    ccnp.Dispose();
                    if (ccnp.Successful)
                    {
                        // updates card paid amount on successful payment
                        m_CurrentOrder.AmountPaidCard += ccnp.AmountCharged;
                        m_CurrentOrder.PaymentCard = true;
                        m_CurrentOrder.Write();
                        if (BOLibrary.AllowMultiplePayments)
                        {
                            // With multiple payments allowed, the ticket stays finished only when
                            // the recorded payments exactly match the order total. Otherwise it
                            // returns to Ready_To_Finish and stayedFinished stops printing, export
                            // and the activity record below.
                            amouintpaids = DBAccess.GetSum("Payments", "Value", "RecordDeleted = 0 AND OrderId = " + m_CurrentOrder.ID);
                            if(amouintpaids != m_CurrentOrder.Lines.TotalOrder())
                            {
                                m_CurrentOrder.Status = OrderStatuses.Ready_To_Finish;
                                m_CurrentOrder.Finish_DateTime = DateTime.MinValue;
                                m_CurrentOrder.FinishedById = null;
                                m_CurrentOrder.Write();
                                stayedFinished = false;                                
                            }
                        }                        
                    }
                    else
                    {
                        m_CurrentOrder.Status = OrderStatuses.Ready_To_Finish;
                        m_CurrentOrder.Finish_DateTime = DateTime.MinValue;
                        m_CurrentOrder.FinishedById = null;
                        m_CurrentOrder.Write();
                        stayedFinished = false;
                    }
                }
                else
                {
                    CreditCardPresent ccp = new CreditCardPresent(m_CurrentOrder);
                    ccp.ShowDialog();
                    ccp.Dispose();
                    if (ccp.Successful)
                    {
                        // updates card paid amount on successful payment
                        m_CurrentOrder.AmountPaidCard += ccp.AmountCharged;
                        m_CurrentOrder.PaymentCard = true;
                        m_CurrentOrder.Write();
                        if (BOLibrary.AllowMultiplePayments)
                        {
                            // Same check as on the card-not-present path: the sum of undeleted
                            // Payments rows for this order must equal TotalOrder exactly. For
                            // example, 100.00 paid against 100.00 keeps the ticket finished, while
                            // 60.00 reopens it.
                            amouintpaids = DBAccess.GetSum("Payments", "Value", "RecordDeleted = 0 AND OrderId = " + m_CurrentOrder.ID);
                            if (amouintpaids != m_CurrentOrder.Lines.TotalOrder())
                            {
                                m_CurrentOrder.Status = OrderStatuses.Ready_To_Finish;
                                m_CurrentOrder.Finish_DateTime = DateTime.MinValue;
                                m_CurrentOrder.FinishedById = null;
                                m_CurrentOrder.Write();
                                stayedFinished = false;
                            }
                        }
                    }
                    else
                    {
                        m_CurrentOrder.Status = OrderStatuses.Ready_To_Finish;
                        m_CurrentOrder.Finish_DateTime = DateTime.MinValue;
                        m_CurrentOrder.FinishedById = null;
                        m_CurrentOrder.Write();
                        stayedFinished = false;
                    }
                }
            }

            // A cash drawer ID of 0 means no drawer is assigned, so no balance is shown. Otherwise
            // the drawer is reloaded to pick up this sale, and balance and warning level are both
            // rounded to two places before comparing, so 49.996 against 50.00 compares as 50.00
            // and gives no warning.
            if (BOLibrary.CashDrawer.ID != 0)
            {
                BOLibrary.CashDrawer.Reload();
                decimal balance = Math.Round(BOLibrary.CashDrawer.Balance, 2);
                decimal warning = Math.Round(BOLibrary.CashDrawer.WarningLevel, 2);
                if (balance < warning)
                {
                    MessageBox.Show("Warning - Cash Drawer Balance: " + balance.ToString("0.00"),
                        "Cash Drawer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lblCashMachine.ForeColor = Color.Red;
                }
                else
                    lblCashMachine.ForeColor = Color.Black;

                lblCashMachine.Text = balance.ToString("0.00");
            }

            // The point-of-sale window appears only for orders with Payment set when the POS
            // window is enabled, and any result other than OK reopens the ticket. AmountPaidCash
            // is set from the charged amount, replacing any earlier value rather than adding to
            // it.
            if (m_CurrentOrder.Payment && BOLibrary.EnablePOSWindow)
            {
                PointOfSale pos = new PointOfSale(m_CurrentOrder);
                DialogResult dr = pos.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    m_CurrentOrder.AmountTendered = pos.AmountTendered;
                    m_CurrentOrder.AmountPaidCash = pos.AmountCharged;
                    m_CurrentOrder.Write();

                    if (BOLibrary.AllowMultiplePayments)
                    {
                        amouintpaids = DBAccess.GetSum("Payments", "Value", "RecordDeleted = 0 AND OrderId = " + m_CurrentOrder.ID);
                        if (amouintpaids != m_CurrentOrder.Lines.TotalOrder())
                        {
                            m_CurrentOrder.Status = OrderStatuses.Ready_To_Finish;
                            m_CurrentOrder.Finish_DateTime = DateTime.MinValue;
                            m_CurrentOrder.FinishedById = null;
                            m_CurrentOrder.Write();
                            stayedFinished = false;
                        }
                    }

                }
                else
                {
                    m_CurrentOrder.Status = OrderStatuses.Ready_To_Finish;
                    m_CurrentOrder.Finish_DateTime = DateTime.MinValue;
                    m_CurrentOrder.FinishedById = null;
                    m_CurrentOrder.Write();
                    stayedFinished = false;
                }
            }

            // Everything below needs a ticket that is still finished after payment. m_NoPrint
            // suppresses only the email, media and SMS sending, not the activity record,
            // licensing, printing or export.
            if (stayedFinished)
            {
                if (!m_NoPrint)
                {

                    AppSetting sa = SetLibrary.GetAppSetting(AppSettingsItems.NagAllowSendEmail);
                    // The receipt email goes out when the NagAllowSendEmail setting equals 1 or
                    // EDLibrary.SendReceiptByEmail is set; the setting's value must convert to an
                    // integer.
                    if (Convert.ToInt32(sa.Value) == 1 | EDLibrary.SendReceiptByEmail)
                        tsbPrintOrderAndSendEmail_Click(null, null);
                    // send email with media
                    if (EDLibrary.SendMediaByEmail)
                        sendMedialByEmailToolStripMenuItem_Click(null, null);

                    // sending SMS receipt to client when SendSMS is enabled
                    AppSetting smsOption = DBAccess.GetAppSetting("SendSMS", false, null, m_CurrentOrder.Department, null);
                    if (m_CurrentOrder != null && Convert.ToBoolean(smsOption.Value))
                        sendReceiptBySMSToolStripMenuItem_Click(null, null);
                }


                #region transaction counter

                // Each finished ticket adds one Activities row of type 1, numbered with the
                // department's next reference number and tied to the current user and the order.
                Activities act = new Activities();
                act.RefNo = DBAccess.GetNextRefNo("Activities", BOLibrary.CurrentDepartment);
                act.UserID = EDLibrary.CurrentUser.ID;
                act.OrderID = m_CurrentOrder.ID;
                act.Type = 1;
                act.Write();

                #endregion

                // The license manager is told of every completed weighing. The settings form, if
                // it has been created, then reloads its registration information.
                ManagerLibrary.LicenseManagerEx.WeighingDone(m_CurrentOrder);


                if (m_SettingsForm!=null)
                    m_SettingsForm.LoadRegistrationInfo();



                #region Print ShippingNotes

                // Printer errors are shown as warnings and don't stop the export or the remaining
                // steps.
                try
                {
                    if (EDLibrary.ShippingNotesPrinterActivated)
                        PrintShippingNotes(m_CurrentOrder);

                    if (EDLibrary.InvoicePrinterActivated)
                        PrintInvoice(m_CurrentOrder);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                #endregion

                #region Export

                try
                {

                    if (BOLibrary.CurrentDepartment.ExportType != ExportTypes.None)
                    {
                        // EndWeighing gets the finished order from sender, and a failed export is
                        // reported only when export is manual. The order list is refreshed
                        // whenever any export type is configured.
                        if ((!EDLibrary.CurrentRemoteOrder.EndWeighing(sender as Order)) && (BOLibrary.CurrentDepartment.ExportType == ExportTypes.Manual))
                            MessageBox.Show(Resources.WeighingNotExported, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        //Refresh because status an nrs could be changed
                        RefreshOrderList(0);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                #endregion

                #region Close editor if editing a consumption order


                // When the finished order is linked to a saved order, each open editor for that
                // linked order is closed.
                if (!((sender as Order).LinkedOrder).IsNew)
                {
                    for (int i = 0; i < EDLibrary.EditedOrdersCollections.Count; i++)
                    {
                        MainOrderEditor ed = EDLibrary.EditedOrdersCollections[i];
                        if (ed.EditedOrder.ID == (sender as Order).LinkedOrder.ID)
                            ed.ContentEditor.Close();
                    }
                }


                #endregion

            }

            // These steps run whether or not the ticket stayed finished. With a sync interval of
            // 5, a sync starts at once on the background worker unless one is already running,
            // because RunWorkerAsync throws while busy. The active editor is then closed, and in
            // the single-weighing interface a new weighing is opened. The empty catch discards any
            // exception here, so a failure while closing skips AddNewWeighing.
            try
            {
                if (EDLibrary.TelretiaSyncEnabled && (BOLibrary.CurrentCompany.iW8_SyncInterval == 5))
                {
                    if (!iW8BackGroundWorker.IsBusy)
                    {
                        iW8BackGroundWorker.RunWorkerAsync();
                    }
                }
                EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.ContentEditor.Close();
                if (EDLibrary.SingleWeighingInterface)
                    AddNewWeighing();
            }
            catch { }
        }

        /// <summary>
        /// Pays the rounded net total out of a cash machine and reports whether the payout counts
        /// as done. It returns false when the machine holds too little, the override is refused,
        /// the user declines an uneconomical payout, or the amounts match but the reply is not
        /// good. An incorrect amount still returns true after being recorded.
        /// </summary>
        private bool DespenseCash(CashMachine cm)
        {
            string retVal = "";
            cm.AmountDispensed = 0;



            // Amounts are whole units rounded with midpoints away from zero, so 87.50 dispenses
            // 88.
            int dispenseAmount = Convert.ToInt32(Math.Round(m_CurrentOrder.Lines.TotalNetPrice(), MidpointRounding.AwayFromZero));
            int count = 0;

            if (cm.TotalAmount < dispenseAmount)
            {
                MessageBox.Show("Insufficient Funds in Cash Machine!\r\nNO CASH DISPENSED!", "Cash Machine Message",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }

            // A threshold of 0 turns the override off. Otherwise, payouts at or above the
            // threshold need an override login, and only a No result from that dialog cancels.
            if (cm.Threshold != 0 && cm.Threshold <= dispenseAmount)
            {
                CashOverrideLogin ol = new CashOverrideLogin();
                DialogResult ol_dr = ol.ShowDialog();
                if (ol_dr == DialogResult.No)
                    return false;
            }

            cm.CheckStatus();
            cm.AmountDispensed = 0;
            // The first try passes 0 as the second argument of Dispense. If the reply, compared
            // case-insensitively, is not good but the machine holds enough, the user may retry
            // with 1 after the warning about uneconomical amounts.
            retVal = cm.Dispense(dispenseAmount, 0);

            if (retVal.ToLower() != "good" && cm.TotalAmount >= dispenseAmount)
            {
                DialogResult dr = MessageBox.Show("The cash machine has enough money for this order, but may not " +
                    "be dispensed in the most economical amounts.  Would you like to continue?",
                    "Cash Machine Message", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                if (dr == DialogResult.Yes)
                    retVal = cm.Dispense(dispenseAmount, 1);
                else
                    return false;
            }

            // AmountDispensed is polled every 500 ms for up to 60 rounds, so the UI thread waits
            // at most about 30 seconds for the machine to report the full amount.
            while (cm.AmountDispensed != dispenseAmount && count < 60)
            {
                Thread.Sleep(500);
                count++;
            }

            // A short or over dispense is written to a freshly read copy of the order, which
            // gets the dispensed amount and a note in Notes, and CashMachineUsed is set so no
            // machine is used again for this ticket. m_CurrentOrder is then read again to hold
            // them too.
            if (dispenseAmount != cm.AmountDispensed)
            {
                MessageBox.Show("WARNING!   Incorrect Amount Dispensed from Cash Machine for ticket #" + m_CurrentOrder.DepRunningNo + "!",
                    "Cash Machine Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                Order order = new Order();
                order.Read(m_CurrentOrder.ID);
                order.CashMachineUsed = true;
                order.AmountDispensed = cm.AmountDispensed;
                order.Notes += "\r\n***CASH MACHINE DID NOT DISPENSE CORRECT AMOUNT*** \r\nAmount Dispensed: " + cm.AmountDispensed + "\r\nAmount should have been dispensed: " + dispenseAmount + "!";
                order.Write();
            }
            else
            {
                // With a matching amount, only a good reply is recorded on the order; any other
                // reply is shown and returns false without marking the order.
                if (retVal.ToLower() == "good")
                {
                    Order order = new Order();
                    order.Read(m_CurrentOrder.ID);
                    order.CashMachineUsed = true;
                    order.AmountDispensed = dispenseAmount;
                    order.Write();
                }
                else
                {
                    MessageBox.Show(retVal + "\r\nNO CASH DISPENSED!", "Cash Machine Messasge", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            // Reload brings the marks written through the separate Order object into
            // m_CurrentOrder, which the caller goes on writing to.
            m_CurrentOrder.Reload();

            // The low-cash and level messages are informational and don't change the result, and
            // the cash-machine label is reset to a bare currency sign.
            if (cm.TotalAmount <= cm.TotalWarning)
                MessageBox.Show("Low cash warning! You have $" + cm.TotalAmount + " left!",
                "Cash Machine Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            string levels = cm.CheckLevels();
            if (levels != String.Empty)
                MessageBox.Show(levels, "Cash Machine Message", MessageBoxButtons.OK, MessageBoxIcon.Information);

            lblCashMachine.Text = "$";
            return true;
        }

        /// <summary>
        /// Sends a voucher request to the machine instead of dispensing cash, and reports success
        /// only when the response is exactly SUCCESS. The request carries the ticket number, the
        /// rounded amount and today's date as yyyy-MM-dd.
        /// </summary>
        private bool SendATMData(CashMachine atm)
        {
            string sData = "";
            // The voucher is for whole units, rounded as the cash machine rounds them, midpoint
            // away from zero: 12.50 gives 13 and 12.49 gives 12.
            int dispenseAmount = Convert.ToInt32(Math.Round(m_CurrentOrder.Lines.TotalNetPrice(), MidpointRounding.AwayFromZero));

            sData = "encode payment_nbr=<" + m_CurrentOrder.DepRunningNo + "> amount=<" +
                dispenseAmount + "> date=<" + DateTime.Now.ToString("yyyy-MM-dd") + ">!";
            atm.SendATM(sData);

            // Allow some sort of feedback from the ATM before the ticket is finished
            Thread.Sleep(500);
            // On SUCCESS, the barcode the machine returned is stored on the order. Any other
            // response, including one that has not arrived within the 500 ms wait, is shown and
            // makes the caller reopen the ticket.
            if(atm.ATM_Response == "SUCCESS")
            {
                m_CurrentOrder.OrderBarcode = atm.ATM_Response_Barcode;
                m_CurrentOrder.Write();
            }
            else
                MessageBox.Show("ATM Response: " + atm.ATM_Response + " - " + atm.ATM_Response_Barcode);
            return atm.ATM_Response == "SUCCESS";
        }

        /// <summary>
        /// Each tick toggles the message colour and adds one interval to the shown time, and once
        /// that time exceeds ten intervals the message is cleared. With 5000 ms the interval is
        /// 500: the colour toggles on ticks 1 to 11 and tick 12 clears the message, about 6 seconds
        /// after it appeared.
        /// </summary>
        private void m_MessageTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (m_MessageShowTime > m_MessageTimer.Interval * 10)
                MessageClear();
            else
            {
                ChangeMessageColor();
                m_MessageShowTime += m_MessageTimer.Interval;
            }
        }

        /// <summary>
        /// Any previous message is cleared and the timer restarted, so each new message gets its
        /// full display time. The interval is a tenth of the requested duration.
        /// </summary>
        private void EditedOrdersCollections_ShowMessage(object sender, MessageEventArgs e)
        {
            MessageClear();
            m_MessageShowTime = 0;
            m_MessageTimer.Interval = e.DisplayMiliseconds / 10;
            m_MessageTimer.Start();
            tslMessage.Text = e.Message;
        }

        /// <summary>
        /// The System.Timers Elapsed event can run off the UI thread, so the call is marshalled
        /// back with Invoke. Exceptions from Invoke, for example after the form has closed, are
        /// ignored.
        /// </summary>
        private void MessageClear()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    MessageClearCallback d = new MessageClearCallback(MessageClear);
                    this.Invoke(d);
                }
                catch
                {
                }
            }
            else
            {
                tslMessage.Text = string.Empty;
                m_MessageTimer.Stop();
            }
        }

        private void ChangeMessageColor()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    ChangeMessageColorCallback d = new ChangeMessageColorCallback(ChangeMessageColor);
                    this.Invoke(d);
                }
                catch
                {
                }
            }
            else
            {
                // Toggles between red and black; any colour other than red becomes red.
                tslMessage.ForeColor = tslMessage.ForeColor == Color.Red ? Color.Black : Color.Red;
            }
        }

        /// <summary>
        /// Answers a picture request from the pipe-separated string given by sender. Field 0 names
        /// either a camera target by its Guid or a camera by its name, and fields 1 and 2 are
        /// passed back unchanged to the scales form, together with the string AquirePhotoAndSave
        /// returns and PictureAquired. A string without separators is ignored, and a field 4 equal
        /// to 0 skips the request.
        /// </summary>
        private void EditedOrdersCollections_ActiveOrderPictureRequest(object sender, EventArgs e)
        {
            string[] fields = sender.ToString().Split('|');

            if (fields.GetUpperBound(0) == 0)//no camera stuff
                return;

            if (fields[4] == "0")
                return;

            // Only started cameras are asked. A camera with several targets matching the same
            // Guid, or whose name also matches, takes and reports one photo per match: target N
            // uses index N, and a name match uses index 1.
            foreach (Device cam in CTLLibrary.Devices)
            {
                if (cam is Camera)
                {
                    Camera c = cam as Camera;
                    if (c.IsStarted)
                    {
                        if (c.Target1 != null && c.Target1.Guid.ToString() == fields[0])
                        {
                            string photo = c.AquirePhotoAndSave(1);
                            m_ScalesForm.OnSocketEventHandler(null, new SocketMessageEventArgs(fields[0] + "|" + fields[1] + "|" + fields[2] + "|" + photo + "|PictureAquired" + ManagerLibrary.EOF));
                        }
                        if (c.Target2 != null && c.Target2.Guid.ToString() == fields[0])
                        {
                            string photo = c.AquirePhotoAndSave(2);
                            m_ScalesForm.OnSocketEventHandler(null, new SocketMessageEventArgs(fields[0] + "|" + fields[1] + "|" + fields[2] + "|" + photo + "|PictureAquired" + ManagerLibrary.EOF));
                        }
                        if (c.Target3 != null && c.Target3.Guid.ToString() == fields[0])
                        {
                            string photo = c.AquirePhotoAndSave(3);
                            m_ScalesForm.OnSocketEventHandler(null, new SocketMessageEventArgs(fields[0] + "|" + fields[1] + "|" + fields[2] + "|" + photo + "|PictureAquired" + ManagerLibrary.EOF));
                        }
                        if (c.Target4 != null && c.Target4.Guid.ToString() == fields[0])
                        {
                            string photo = c.AquirePhotoAndSave(4);
                            m_ScalesForm.OnSocketEventHandler(null, new SocketMessageEventArgs(fields[0] + "|" + fields[1] + "|" + fields[2] + "|" + photo + "|PictureAquired" + ManagerLibrary.EOF));
                        }
                        if (fields[0] == c.Name)
                        {
                            string photo = c.AquirePhotoAndSave(1);
                            m_ScalesForm.OnSocketEventHandler(null, new SocketMessageEventArgs(fields[0] + "|" + fields[1] + "|" + fields[2] + "|" + photo + "|PictureAquired" + ManagerLibrary.EOF));
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Gathers the media names of every order line into one comma-separated list. Each camera
        /// then renames its pictures to the order's running number and moves them, and afterwards
        /// each media record is renamed the same way. An error at any step is shown as a warning,
        /// and the steps after it are skipped.
        /// </summary>
        private void EditedOrdersCollections_ActiveOrderPictureRequestSave(object sender, EventArgs e)
        {
            try
            {
                Order order = sender as Order;
                string pictures = string.Empty;
                foreach (OrderLine o in order.Lines)
                {
                    foreach (OrderMedia m in o.Media)
                    {
                        pictures += m.MediaName + ",";
                    }
                }
                foreach (Device cam in CTLLibrary.Devices)
                {
                    if (cam is Camera)
                    {
                        (cam as Camera).RenamePictures(pictures.TrimEnd(','), order.DepRunningNo.ToString());
                        (cam as Camera).MovePictures();
                    }
                }
                foreach (OrderLine o in order.Lines)
                    foreach (OrderMedia m in o.Media)
                        m.Rename(order.DepRunningNo.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// These menu items reuse the toolbar handlers or open the shared docked windows and
        /// selectors.
        /// </summary>
        private void showOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbOrders_Click(null, null);
        }

        private void ordersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbAddOrder_Click(null, null);
        }

        private void scalesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_ScalesForm.Show(dockManager);
        }

        private void moistureReadersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_MoistureReaderForm.Show(dockManager);
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            m_RFIDReaders.Show(dockManager);
        }

        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The log viewer docks at the bottom when end-user docking is allowed and floats
            // otherwise.
            m_LogViewer.Show(dockManager, EDLibrary.MainDockManager.AllowEndUserDocking ? DockState.DockBottom : DockState.Float);
        }

        private void unitsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each of these items opens the selector for one editor type through AppLibrary.
            AppLibrary.ShowSelector(Editors.Units);
        }

        private void companiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Companies);
        }

        private void priceListsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.PriceLists);
        }

        private void vehicleGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.VehicleGroups);
        }

        private void tsmVehicleTypes_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.VehicleTypes);
        }

        private void vehiclesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Vehicles);
        }

        private void cardsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Cards);
        }
    }
}
