/*
 * Prints, previews or emails an order's documents: check tickets, terminal or local receipts,
 * second-printer receipts, labels, invoices, shipping notes and device-manager receipts. It also
 * has a callback that refreshes the cash drawer balance, plus two toolbar handlers. Most print
 * methods first look for an activated order media viewer, and if one exists they print its media
 * instead and stop. The receipt paths make the order's department current while they read their
 * settings, then restore the saved one. The shared m_ShiftPressed flag turns a print into an
 * on-screen preview, and each preview path clears it before returning.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Security;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using AuthorizeNet;

using FileHelpers;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using TelreTia.Common.DDL;
using TelreTia.Common.Editors;
using TelreTia.Common.Settings;
using TelreTia.Common.UIControls;

using EDLibrary = TelreTia.Common.Editors.EDLibrary;
using DBEngine = TelreTia.Common.DBEngine;

namespace Weighing_System
{
	public partial class MainForm : Content, IUICustomize
	{
        #region Printing Methods

        /// <summary>
        /// Prints a check ticket and then a receipt for the order, each through an
        /// OrderTicketViewer that is shown and at once closed unless Shift is held. A preview of
        /// either ticket ends the method.
        /// </summary>
        private void PrintOrderInStimulSoftFormatForChecks(Order order, bool printReceipt, bool sendEmail, string ticketType, bool printCheck)
        {
            // printCheck alone is not enough to continue: when printReceipt and sendEmail are both
            // false, the method returns even if a check was requested.
            if (!printReceipt && !sendEmail)
                return; // Can't print or email, bail out early

            try
            {
                // The finally block resets the cursor, including after the early returns inside
                // this try.
                this.Cursor = Cursors.WaitCursor;

                // If Media Viewer is activated then print Media's of current order
                foreach (IDockContent item in EDLibrary.MainDockManager.Contents)
                {
                    // Each docked item is cast straight to Content, so an item of any other type
                    // throws and the catch below shows the message.
                    Content content = (Content)item;
                    // Only an activated viewer named "OrderMediaViewer" counts; then its media is
                    // printed and no check or receipt follows.
                    if (content.Name == "OrderMediaViewer")
                        if (content.IsActivated)
                        {
                            (content as OrderMediaViewer).PrintMedia(null, null);
                            return;
                        }
                }

                string checkTicketTemplatePath = "";
                string checkPrinter = "";

                // The template, printer and copies settings below are read while the order's
                // department is current, and the saved department is put back before any viewer is
                // built.
                Department currentDepartment = BOLibrary.CurrentDepartment;

                // Temporarily setting current department to order department
                // so we can retrieve client, supplier and haulier settings real time
                BOLibrary.CurrentDepartment = order.Department;

                // Ticket template path
                AppSetting ticketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.ManagerEmails);

                // Ticket printer name
                AppSetting ticketPrinterName = SetLibrary.GetAppSetting(AppSettingsItems.ClientPrinterName);

                // Printer copies
                AppSetting ticketPrinterCopies = DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);

                // The check template is a fixed file in the Checks folder beside the executable,
                // not a setting.
                checkTicketTemplatePath = Application.StartupPath + "\\Checks\\Check Ticket.mrt";

                // The check printer is read per computer with an empty default, and there is no
                // fallback here, so an empty value turns check printing off for this call.
                checkPrinter = DBAccess.GetAppSetting("CheckPrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value;

                if (checkPrinter == string.Empty)
                    printCheck = false;

                // Revert back to local department
                BOLibrary.CurrentDepartment = currentDepartment;

                if (printCheck)
                {
                    OrderTicketViewer frmCheckViewer = new OrderTicketViewer();
                    // Registered is true only when the license purchase count is above zero.
                    frmCheckViewer.Registered = ManagerLibrary.LicenseManagerEx.Purchased > 0;
                    frmCheckViewer.Order = order;
                    frmCheckViewer.Printer = checkPrinter;
                    frmCheckViewer.MustPrint = printReceipt;
                    // Only the exact, case-sensitive ticket type "media" marks the report as a
                    // media report.
                    frmCheckViewer.IsMediaReport = ticketType == "media";
                    frmCheckViewer.TicketTemplatePath = checkTicketTemplatePath;
                    frmCheckViewer.Icon = Properties.Resources.note_view;
                    frmCheckViewer.Text = frmCheckViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                    frmCheckViewer.Show(EDLibrary.MainDockManager);
                    // Without Shift the viewer flashes and closes after printing. With Shift it
                    // stays open as a preview, the flag is cleared, and the return skips the
                    // receipt.
                    if (!m_ShiftPressed) frmCheckViewer.Close(); // Flash the printing window behind the main screen
                    if (m_ShiftPressed)
                    {
                        m_ShiftPressed = false;
                        return;
                    }
                }

                #region Ticket Printing validation
                // bPrintReceipt turns false only when at least one party exists (ID not 0) and no
                // existing party has PrintTicket set. Example: client ID 5 with PrintTicket false
                // and no supplier or haulier gives false. All three IDs 0 gives true. A client
                // with PrintTicket true leaves it true.
                bool bPrintReceipt = true;
                if ((order.Client.PrintTicket == false || order.Client.ID == 0) && (order.Supplier.PrintTicket == false || order.Supplier.ID == 0) && (order.Haulier.PrintTicket == false || order.Haulier.ID == 0))
                    bPrintReceipt = order.Client.ID == 0 && order.Supplier.ID == 0 && order.Haulier.ID == 0;
                #endregion Ticket Printing validation

                // Printing receipt based on area level settings
                if (bPrintReceipt && order.Lines.PrintTicket)
                {
                    OrderTicketViewer frmReceiptViewer = new OrderTicketViewer();
                    frmReceiptViewer.Registered = ManagerLibrary.LicenseManagerEx.Purchased > 0;
                    frmReceiptViewer.Order = order;
                    frmReceiptViewer.Printer = ticketPrinterName.Value;
                    // The viewer also receives the Shift state, so it knows whether this is a
                    // preview.
                    frmReceiptViewer.ShiftPressed = m_ShiftPressed;
                    frmReceiptViewer.MustSendEmails = sendEmail;
                    frmReceiptViewer.MustPrint = printReceipt;
                    frmReceiptViewer.IsMediaReport = ticketType == "media";
                    frmReceiptViewer.TicketTemplatePath = ticketTemplatePath.Value;
                    frmReceiptViewer.Icon = Properties.Resources.note_view;
                    // The copies value is parsed with Convert.ToInt16. Text that is not a number,
                    // or a value above 32767, throws, and the catch below reports it.
                    frmReceiptViewer.Copies = Convert.ToInt16(ticketPrinterCopies.Value);
                    frmReceiptViewer.Text = frmReceiptViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;

                    frmReceiptViewer.Show(EDLibrary.MainDockManager);
                    // Same flash-and-close or preview-and-return rule as for the check above.
                    if (!m_ShiftPressed) frmReceiptViewer.Close(); // Flash the printing window behind the main screen
                    if (m_ShiftPressed)
                    {
                        m_ShiftPressed = false;
                        return;
                    }

                    // After a real print the flag is cleared, so the next print call is not a
                    // preview.
                    m_ShiftPressed = false;
                    sendEmail = false;
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here as an error box with an empty caption.
                // Nothing is rethrown.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Prints only the check ticket, always with MustPrint set. The printer comes from the
        /// per-computer setting and falls back to the department's check printer. An activated
        /// media viewer takes over as in the other print methods.
        /// </summary>
        private void PrintCheck(Order order)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // If Media Viewer is activated then print Media's of current order
                foreach (IDockContent item in EDLibrary.MainDockManager.Contents)
                {
                    Content content = (Content)item;
                    if (content.Name == "OrderMediaViewer")
                        if (content.IsActivated)
                        {
                            (content as OrderMediaViewer).PrintMedia(null, null);
                            return;
                        }
                }

                // Ticket template path
                string ticketTemplatePath = "";

                // Ticket printer name
                string ticketPrinterName = "";

                Department currentDepartment = BOLibrary.CurrentDepartment;

                // Temporarily setting current department to order department
                // so we can retrieve client, supplier and haulier settings real time
                BOLibrary.CurrentDepartment = order.Department;

                // Check Ticket is the one corresponding to check print out (used for recording purposes)
                ticketTemplatePath = Application.StartupPath + "\\Checks\\Check Ticket.mrt";

                // Printer name
                string CheckPrinter = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("CheckPrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value;

                // When the per-computer value is empty, the order department's CheckPrinterName is
                // used as is, even if it is empty too.
                if (CheckPrinter == string.Empty)
                    CheckPrinter = order.Department.CheckPrinterName;

                ticketPrinterName = CheckPrinter;

                // Revert back to local department
                BOLibrary.CurrentDepartment = currentDepartment;

                // The viewer is set up like the check viewer above, but with media reporting off.
                OrderTicketViewer frmTicketViewer = new OrderTicketViewer();
                frmTicketViewer.Registered = ManagerLibrary.LicenseManagerEx.Purchased > 0;
                frmTicketViewer.Order = order;
                frmTicketViewer.Printer = ticketPrinterName;
                frmTicketViewer.MustPrint = true;
                frmTicketViewer.IsMediaReport = false;
                frmTicketViewer.TicketTemplatePath = ticketTemplatePath;
                frmTicketViewer.Icon = Properties.Resources.note_view;
                frmTicketViewer.Text = frmTicketViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                frmTicketViewer.Show(EDLibrary.MainDockManager);
                // Shift keeps the check open as a preview and clears the flag. Otherwise the
                // window is closed right after it prints.
                if (!m_ShiftPressed) frmTicketViewer.Close(); // Flash the printing window behind the main screen
                if (m_ShiftPressed)
                {
                    m_ShiftPressed = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported, not rethrown, and the finally still restores the cursor.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        // Printing receipt on terminal
        private void PrintOrder(Order order, bool b_SendEmail)
        {
            // When called off the UI thread, the method re-invokes itself on the UI thread through
            // PrintOrderCallback. Any exception raised by Invoke is swallowed with no message.
            if (this.InvokeRequired)
            {
                try
                {
                    // Marshal the call to the UI thread
                    PrintOrderCallback d = new PrintOrderCallback(PrintOrder);
                    // Invoke blocks the calling thread until the UI thread has finished the whole
                    // print.
                    this.Invoke(d, new object[] { order, b_SendEmail });
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    // All of the work below runs on the UI thread, so the wait cursor stays
                    // visible during it.
                    this.Cursor = Cursors.WaitCursor;

                    #region Sending media to media viewer

                    // If Media Viewer is activated then print Media's of current order
                    foreach (IDockContent item in EDLibrary.MainDockManager.Contents)
                    {
                        Content content = (Content)item;
                        if (content.Name == "OrderMediaViewer")
                            if (content.IsActivated)
                            {
                                (content as OrderMediaViewer).PrintMedia(null, null);
                                return;
                            }
                    }

                    #endregion Sending media to media viewer

                    #region Printing Receipt

                    // Current Department
                    Department currentDepartment = BOLibrary.CurrentDepartment;

                    // Temporarily setting current department to order department
                    // so we can retrieve client, supplier and haulier settings real time
                    BOLibrary.CurrentDepartment = order.Department;

                    // Ticket template path
                    AppSetting ticketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.ManagerEmails);

                    // Ticket printer name
                    AppSetting ticketPrinterName = SetLibrary.GetAppSetting(AppSettingsItems.ClientPrinterName);

                    // Printer copies
                    AppSetting ticketPrinterCopies = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);

                    // Revert back to local department
                    BOLibrary.CurrentDepartment = currentDepartment;

                    // Printing receipt on terminal
                    for (int i = 1; i <= Convert.ToInt32(ticketPrinterCopies.Value); i++)
                    {
                        // new Guid throws for any printer name that is not a GUID, including an
                        // empty one, and that exception is what selects the local-printer branch.
                        // The loop runs once per copy of the department-level "TicketCopies" value
                        // (default 1), so "0" prints nothing.
                        try
                        {
                            // A printer name that is a terminal id sends the receipt to the terminals,
                            // any other name is printed on a local printer.
                            Guid terminalId = new Guid(ticketPrinterName.Value);
                            // Every connected socket client receives the same message, made of
                            // printer id, order text and command joined by "|" and ending with
                            // EOF. Two copies and three clients make six sends and at least 60 ms
                            // of sleeping on the UI thread. A failed Send also falls into the
                            // catch and prints locally.
                            foreach (SocketClient terminal in ManagerLibrary.SocketClients.Values)
                            {
                                terminal.Send(ticketPrinterName.Value + "|" + order.ToString() + "|PrintOrderToTerminal" + ManagerLibrary.EOF);
                                Thread.Sleep(10); // Just to not overload the socket connection.
                            }
                        }
                        catch (Exception)
                        {
                            // Printing on a PC if local printer is the active
                            OrderPrint receiptPrinter = new OrderPrint(order);

                            // Without Shift, each copy is printed straight through OrderPrint.
                            // With Shift, one preview is shown, the flag is cleared, and the
                            // return skips the other copies and the emails.
                            if (!m_ShiftPressed)
                                receiptPrinter.PrintOrder(ticketTemplatePath.Value, ticketPrinterName.Value);
                            else // Just for Preview
                            {
                                OrderReceiptViewer frmReceiptViewer = new OrderReceiptViewer();
                                frmReceiptViewer.TextToDisplay = receiptPrinter.PrintPreviewOrder(ticketTemplatePath.Value, ticketPrinterName.Value);
                                frmReceiptViewer.Icon = Properties.Resources.note_view;
                                frmReceiptViewer.Text = frmReceiptViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                                frmReceiptViewer.Show(EDLibrary.MainDockManager);
                                m_ShiftPressed = false;
                                return;
                            }
                        }                        
                    }
                    #endregion Printing receipt

                    #region Sending emails

                    // Emails go out only when asked for and not in preview. On the terminal path
                    // the Shift flag is never cleared, so emails are skipped there while Shift is
                    // set.
                    if (b_SendEmail && !m_ShiftPressed)
                        EDLibrary.SendEmailsWithAttchamentFile(order, ticketTemplatePath, string.Empty);

                    #endregion Sending emails
                }
                catch (Exception exx)
                {
                    // Errors from settings, parsing or printing are shown here, after the
                    // department has already been restored if the setting reads succeeded.
                    MessageBox.Show(exx.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
    }

        /// <summary>
        /// Follows the same path as PrintOrder, but uses the second-printer template, printer and
        /// "SecondPrinterTicketCopies" settings, and it never sends emails.
        /// </summary>
        private void SecondPrintOrder(Order order, bool b_SendEmail)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    // Marshal the call to the UI thread
                    PrintOrderCallback d = new PrintOrderCallback(SecondPrintOrder);
                    // Same marshalling as PrintOrder: a synchronous call onto the UI thread, with
                    // errors from Invoke swallowed.
                    this.Invoke(d, new object[] { order, b_SendEmail });
                }
                catch { }
            }
            else
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    #region Sending media to media viewer

                    // If Media Viewer is activated then print Media's of current order
                    foreach (IDockContent item in EDLibrary.MainDockManager.Contents)
                    {
                        Content content = (Content)item;
                        if (content.Name == "OrderMediaViewer")
                            if (content.IsActivated)
                            {
                                (content as OrderMediaViewer).PrintMedia(null, null);
                                return;
                            }
                    }

                    #endregion Sending media to media viewer

                    #region Printing Receipt

                    // Current Department
                    Department currentDepartment = BOLibrary.CurrentDepartment;

                    // Temporarily setting current department to order department
                    // so we can retrieve client, supplier and haulier settings real time
                    BOLibrary.CurrentDepartment = order.Department;

                    // Ticket template path
                    AppSetting ticketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.SecondPrinterTemplate);

                    // Ticket printer name
                    AppSetting ticketPrinterName = SetLibrary.GetAppSetting(AppSettingsItems.SecondPrinterName);

                    // Printer copies
                    AppSetting ticketPrinterCopies = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("SecondPrinterTicketCopies", 1, null, order.Department, null);

                    // Reverting back to the original current department
                    BOLibrary.CurrentDepartment = currentDepartment;

                    // Printing receipt on terminal
                    for (int i = 1; i <= Convert.ToInt32(ticketPrinterCopies.Value); i++)
                    {
                        // A printer name that is a terminal id sends the receipt to the terminals,
                        // any other name is printed on a local printer.
                        try
                        {
                            // A printer name that parses as a GUID goes to every socket client.
                            // Any parse or send failure drops to local printing.
                            Guid terminalId = new Guid(ticketPrinterName.Value);
                            foreach (SocketClient terminal in ManagerLibrary.SocketClients.Values)
                            {
                                terminal.Send(ticketPrinterName.Value + "|" + order.ToString() + "|PrintOrderToTerminal" + ManagerLibrary.EOF);
                                Thread.Sleep(10); // Just to not overload the socket connection.
                            }
                        }
                        catch (Exception)
                        {
                            // Printing on a PC if local printer is the active
                            OrderPrint receiptPrinter = new OrderPrint(order);

                            // Preview shows only the first copy, clears the flag and leaves the
                            // loop.
                            if (!m_ShiftPressed)
                                receiptPrinter.PrintOrder(ticketTemplatePath.Value, ticketPrinterName.Value);
                            else // Just for Preview
                            {
                                OrderReceiptViewer frmReceiptViewer = new OrderReceiptViewer();
                                frmReceiptViewer.TextToDisplay = receiptPrinter.PrintPreviewOrder(ticketTemplatePath.Value, ticketPrinterName.Value);
                                frmReceiptViewer.Icon = Properties.Resources.note_view;
                                frmReceiptViewer.Text = frmReceiptViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                                frmReceiptViewer.Show(EDLibrary.MainDockManager);
                                m_ShiftPressed = false;
                                return;
                            }
                        }                       
                        
                    }
                    #endregion Printing receipt
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Emails the order only when its status is Finished. Any failure is swallowed without a
        /// message.
        /// </summary>
        private void SendEmails(Order order)
        {
            try
            {                    
                // Send Email
                if (order.Status == OrderStatuses.Finished)
                {
                    // The same ManagerEmails setting that PrintOrder passes is used here, but it
                    // is read under whatever department is current, since no swap happens in this
                    // method.
                    AppSetting setting = SetLibrary.GetAppSetting(AppSettingsItems.ManagerEmails);
                    EDLibrary.SendEmailsWithAttchamentFile(order, setting, string.Empty);
                }
            }
            catch (Exception)
            {
            }
        }

        // Printing Labels
        private void PrintLabel(Order order)
        {
            // Label printing is governed by department-level settings: "LabelPrintStatus" (default
            // 0) and "LabelCopies" (default 1). The text "0" in either one disables it. There is
            // no preview branch, so Shift has no effect. Copies "00" passes the check, but
            // Convert.ToInt32 gives 0, so the loop prints nothing.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                AppSetting labelPrintStatus = DBAccess.GetAppSetting("LabelPrintStatus", 0, null, order.Department, null);
                AppSetting labelCopies = DBAccess.GetAppSetting("LabelCopies", 1, null, order.Department, null);
                if (labelPrintStatus.Value != "0" && labelCopies.Value != "0")
                {
                    AppSetting labelTemplate = DBAccess.GetAppSetting("LabelTemplate", string.Empty, null, order.Department, null);
                    AppSetting printerName = DBAccess.GetAppSetting("LabelPrinterName", string.Empty, null, order.Department, null);
                    for (int i = 1; i <= Convert.ToInt32(labelCopies.Value); i++)
                    {
                        // A fresh OrderPrint prints each copy with the label template on the label
                        // printer. Status "1" with copies "3" gives three prints.
                        OrderPrint labelPrinter = new OrderPrint(order);
                        labelPrinter.PrintOrder(labelTemplate.Value, printerName.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a plain message box with no caption or icon.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        // Printing Invoices
        private void PrintInvoice(Order order)
        {
            // Invoice settings are per computer, not per department, and default to off with one
            // copy. Each copy without Shift is handed to the StimulSoft print with type "invoice".
            try
            {
                this.Cursor = Cursors.WaitCursor;

                AppSetting invoicePrintStatus = DBAccess.GetAppSetting("InvoicePrintStatus", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                AppSetting invoiceCopies = DBAccess.GetAppSetting("InvoiceCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                if (invoicePrintStatus.Value != "0" && invoiceCopies.Value != "0")
                {
                    AppSetting invoiceTemplate = DBAccess.GetAppSetting("InvoiceTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    AppSetting printerName = DBAccess.GetAppSetting("InvoicePrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    for (int i = 1; i <= Convert.ToInt32(invoiceCopies.Value); i++)
                    {
                        OrderPrint invoicePrinter = new OrderPrint(order);

                        if (!m_ShiftPressed)
                            PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "invoice"); // Print Invoice
                        else if (m_ShiftPressed) // Just for Preview
                        {
                            // With Shift, a single preview of the template text opens in an
                            // OrderMediaViewer, the flag is cleared, and the remaining copies are
                            // skipped.
                            OrderMediaViewer frmReceiptViewer = new OrderMediaViewer();
                            frmReceiptViewer.TextToDisplay = invoicePrinter.PrintPreviewOrder(invoiceTemplate.Value, printerName.Value);
                            frmReceiptViewer.Icon = Properties.Resources.note_view;
                            frmReceiptViewer.Text = frmReceiptViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                            frmReceiptViewer.Show(EDLibrary.MainDockManager);
                            m_ShiftPressed = false;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }



        // Printing Shipping Notes
        private void PrintShippingNotes(Order order)
        {
            // Works like PrintInvoice, with per-computer shipping-note settings and the type
            // "shippingNote". One OrderPrint is shared by all passes and is used only for the
            // preview.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                AppSetting shippingNotesPrintStatus = DBAccess.GetAppSetting("ShippingNotesPrintStatus", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                AppSetting shippingNotesCopies = DBAccess.GetAppSetting("ShippingNotesCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                if (shippingNotesPrintStatus.Value != "0" && shippingNotesCopies.Value != "0")
                {
                    AppSetting shippingNotesTemplate = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    AppSetting printerName = DBAccess.GetAppSetting("ShippingNotesPrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    OrderPrint printer = new OrderPrint(order);
                    for (int i = 1; i <= Convert.ToInt32(shippingNotesCopies.Value); i++)
                    {
                        if (!m_ShiftPressed)
                            PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "shippingNote"); // Print Shipping Note
                        else if (m_ShiftPressed) // Just for Preview
                        {
                            // The preview opens once, clears the Shift flag and returns, so no
                            // copies print in this call.
                            OrderMediaViewer frmReceiptViewer = new OrderMediaViewer();
                            frmReceiptViewer.TextToDisplay = printer.PrintPreviewOrder(shippingNotesTemplate.Value, printerName.Value);
                            frmReceiptViewer.Icon = Properties.Resources.note_view;
                            frmReceiptViewer.Text = frmReceiptViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo; 
                            frmReceiptViewer.Show(EDLibrary.MainDockManager);
                            m_ShiftPressed = false;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Does nothing unless device-manager printing is activated, and it skips Incomplete
        /// orders. Every failure is swallowed silently.
        /// </summary>
        private void PrintDeviceManagerRecipt(Order order)
        {
            try
            {
                if (!EDLibrary.DMPrintActivated)
                    return;

                if (order.Status == OrderStatuses.Incomplete)
                    return;

                // Current Department
                Department currentDepartment = BOLibrary.CurrentDepartment;

                // Temporarily setting current department to order department
                // so we can retrieve client, supplier and haulier settings real time
                BOLibrary.CurrentDepartment = order.Department;

                // Ticket template path
                AppSetting ticketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.ManagerEmails);
                // Ticket printer name
                AppSetting ticketPrinterName = SetLibrary.GetAppSetting(AppSettingsItems.ClientPrinterName);

                // Revert back to local department
                BOLibrary.CurrentDepartment = currentDepartment;

                // The template format is chosen by a case-sensitive suffix test. "Receipt.mrt"
                // goes to the StimulSoft print with type "dmrecipt", while "Receipt.MRT" or
                // "Receipt.txt" uses the older OrderPrint path.
                bool mrt = false;
                if (ticketTemplatePath.Value.EndsWith("mrt"))
                    mrt = true;                

                if (mrt)
                    PrintOrderInStimulSoftFormat(order, true, false, "dmrecipt"); // Print Receipt Corresponding To Device Manager
                else
                {
                    // Old Ticket Printing
                    OrderPrint receiptPrinter = new OrderPrint(order);
                    // The older path prints one copy, with no preview and no copies setting.
                    receiptPrinter.PrintOrder(ticketTemplatePath.Value, ticketPrinterName.Value);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Callback that refreshes the cash drawer label. It only resets counter to 1 when counter
        /// is below 1 or dateTimeFormatStatus is 1. Otherwise it refreshes only when a cash drawer
        /// is selected (ID not 0).
        /// </summary>
        private void CheckTimeAndRefresh(Object obj)
        {
            if (counter < 1 || dateTimeFormatStatus == 1)
                counter = 1;
            else
            {
                if (BOLibrary.CashDrawer.ID != 0)
                {
                    try
                    {
                        // The balance is converted with Convert.ToDecimal, where a null result
                        // becomes 0. Math.Round rounds halves to even, so 12.345 shows as "12.34"
                        // and 12.355 as "12.36". Any error leaves the label unchanged.
                        decimal amount = Convert.ToDecimal(DBEngine.Engine.ExtecuteSQLReturnResult("SELECT Balance FROM CashDrawer WHERE ID = " + BOLibrary.CashDrawer.ID));
                        lblCashMachine.Text = Math.Round(amount, 2).ToString("0.00");
                        // The drawer object is reloaded after the label has been set from the
                        // value just read.
                        BOLibrary.CashDrawer.Reload();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens the selector for the CheckIn editor.
        /// </summary>
        private void tsbScan_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.CheckIn);
        }

        private void tsbPayment_Click(object sender, EventArgs e)
        {

            // The card payment dialog is modal and owned by this form, and the using block
            // disposes it once it closes.
            using (CreditCardPresent cc = new CreditCardPresent())
                cc.ShowDialog(this);
        }
	}
}
