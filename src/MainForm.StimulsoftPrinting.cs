/*
 * Prints or emails order tickets through an OrderTicketViewer that is configured with a Stimulsoft
 * .mrt template path and docked in the main dock manager. Most of the methods first check for an
 * activated OrderMediaViewer among the docked contents. If one is found, they pass printing to it
 * and stop. Otherwise they choose a template path, printer and copy count from settings by a
 * ticket type string, with BOLibrary.CurrentDepartment temporarily set to the order's department
 * while the settings are read. The shared m_ShiftPressed field decides whether the viewer stays
 * open or is closed right after Show, and it is cleared whenever a viewer is shown; exceptions are
 * reported in a message box rather than rethrown.
 */
using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.Editors;
using TelreTia.Common.Settings;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Camera;
using AuthorizeNet;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.iW8Sync;
using Stimulsoft.Report;
using TelreTia.Devices.Common;
using System.Net.NetworkInformation;
using System.Dynamic;

namespace Weighing_System
{
    public partial class MainForm : Content , IUICustomize
    {

      /// <summary>
      /// Main ticket path for an order. A null or unrecognised ticketType falls into the default
      /// branch of the switch. A viewer is created only when the party and line filter further down
      /// passes, so a call can return quietly without printing anything.
      /// </summary>
      public void PrintOrderInStimulSoftFormat(Order order, bool printReceipt, bool sendEmail,string ticketType)
      {

            // The non-short-circuit & is true only when both flags are false, so a call that only
            // prints or only emails carries on; this check sits outside the try, so the cursor is
            // left untouched.
            if (!printReceipt & !sendEmail)
                return;

            try
            {
                // The finally block puts the default cursor back on every exit from the try,
                // including the early return when a media viewer takes over.
                Cursor = Cursors.WaitCursor;

                AppSetting appSettingTicketTemplatePath;
                AppSetting appSettingPrinter;
                AppSetting appSettingTicketCopies;

               
                // An activated OrderMediaViewer takes priority: its PrintMedia is called with null
                // sender and arguments and the ticket path is skipped, so ticketType, the flags
                // and m_ShiftPressed have no effect in that case.
                foreach (IDockContent content in EDLibrary.MainDockManager.Contents)
                {
                    // The hard cast expects every docked item to be a Content; anything else
                    // throws and ends in the catch below.
                    Content content1 = (Content)content;

                    if (content1.Name == "OrderMediaViewer" && content1.IsActivated)
                    {
                        (content1 as OrderMediaViewer).PrintMedia(null, null);
                        return;
                    }

                }
                // The previous department is kept so that it can be restored as soon as the
                // settings below have been read, before the viewer is built.
                Department tmpDepartment = BOLibrary.CurrentDepartment;

                BOLibrary.CurrentDepartment = order.Department;

                // Keys by type: invoice and shippingNote read per-computer values by
                // ComputerNameInRealEnvironment with no department; media and weight read
                // per-department values; recipt, dmrecipt and the default share TicketTemplatePath
                // and ShiftPrinter and differ only in the copy-count key. The copy-count fallback
                // is 1 in every branch.
                switch (ticketType)
                {
                	case "recipt":
                    appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                    appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                    appSettingTicketCopies = DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);
                    break;
                    case "invoice":
                    appSettingTicketTemplatePath = DBAccess.GetAppSetting("InvoiceTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    appSettingPrinter = DBAccess.GetAppSetting("InvoicePrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    appSettingTicketCopies = DBAccess.GetAppSetting("InvoiceCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    break;
                    case "shippingNote":
                    appSettingTicketTemplatePath = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    appSettingPrinter = DBAccess.GetAppSetting("ShippingNotesPrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    appSettingTicketCopies = DBAccess.GetAppSetting("ShippingNotesCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                    break;
                    case "weight":
                    // This is the only branch with a non-empty fallback template: WeightTicket.mrt
                    // in the Recipts folder beside the executable.
                    appSettingTicketTemplatePath = DBAccess.GetAppSetting("WeightTemplateCheck", Application.StartupPath + "\\Recipts\\WeightTicket.mrt", null, order.Department, null);
                    appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                    appSettingTicketCopies = DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);
                    break;
                    case "dmrecipt":
                    appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                      appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                    // dmrecipt differs from recipt only in reading DMTicketCopies for the number
                    // of copies.
                    appSettingTicketCopies = DBAccess.GetAppSetting("DMTicketCopies", 1, null, order.Department, null);
                    break;
                    case "media":
                    appSettingTicketTemplatePath = DBAccess.GetAppSetting("MediaTicketTemplate", string.Empty, null, order.Department, null);
                    appSettingPrinter = DBAccess.GetAppSetting("MediaPrinterName", string.Empty, null, order.Department, null);
                    appSettingTicketCopies = DBAccess.GetAppSetting("MediaCopies", 1, null, order.Department, null);
                    break;
                    default:
                    appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                    appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                    appSettingTicketCopies = DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);
                    break;

                }

                BOLibrary.CurrentDepartment = tmpDepartment;

                // A ticket goes out only if the order's lines allow it and either a linked party
                // (non-zero ID) has PrintTicket set or the order has no client, supplier or
                // haulier at all. Example: client ID 5 with PrintTicket false, supplier ID 0,
                // haulier ID 7 with PrintTicket true passes; if the haulier's flag were false too,
                // no viewer is created and the method returns normally.
                if
                (
                    (
                    (order.Client.PrintTicket && order.Client.ID != 0) ||
                    (order.Supplier.PrintTicket && order.Supplier.ID != 0) ||
                    (order.Haulier.PrintTicket && order.Haulier.ID != 0) ||
                    (order.Client.ID == 0 && order.Supplier.ID == 0 && order.Haulier.ID == 0)
                    )
                    &&
                    (order.Lines.PrintTicket)
                )
                {

                    OrderTicketViewer ticketViewer = new OrderTicketViewer();
                    // Registered is true once the license manager reports at least one purchase.
                    ticketViewer.Registered = ManagerLibrary.LicenseManagerEx.Purchased > 0;
                    ticketViewer.Order = order;
                    // The printer name comes from the setting chosen by the switch; for invoice,
                    // shippingNote and media it falls back to an empty string when nothing is
                    // stored.
                    ticketViewer.Printer = appSettingPrinter.Value;
                    ticketViewer.ShiftPressed = m_ShiftPressed;
                    ticketViewer.MustSendEmails = sendEmail;
                    ticketViewer.MustPrint = printReceipt;
                    // Only the media type marks the viewer as a media report.
                    ticketViewer.IsMediaReport = (ticketType == "media" ? true : false);
                    ticketViewer.TicketTemplatePath = appSettingTicketTemplatePath.Value;
                    // Convert.ToInt16 turns the stored value into the copy count, for example "2"
                    // gives 2; a non-numeric value or one outside the short range throws, and the
                    // viewer is never shown.
                    ticketViewer.Copies = Convert.ToInt16(appSettingTicketCopies.Value);
                    ticketViewer.Icon = Properties.Resources.note_view;
                    // The caption and tab text read like "[42] AB12CD": the department running
                    // number in brackets, then the vehicle registration.
                    ticketViewer.Text = ticketViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                    ticketViewer.Show(EDLibrary.MainDockManager);

                    // Without Shift the viewer is closed immediately after Show; with Shift held
                    // it stays open in the dock.
                    if (!m_ShiftPressed)
                        ticketViewer.Close();

                    if (m_ShiftPressed)
                    {
                        // m_ShiftPressed is cleared in both branches so the next print does not
                        // inherit this choice.
                        m_ShiftPressed = false;
                        return;
                    }

                    m_ShiftPressed = false;
                    sendEmail = false;

                }
            }
            catch (Exception ex)
            {
                // Any exception from the settings lookups, the conversion or the viewer is shown
                // with its message and an empty caption; the caller sees a normal return.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Same flow as PrintOrderInStimulSoftFormat, but with no party or line filter, so a viewer
        /// is built whenever the flag and media-viewer checks pass. Only the recipt type reads the
        /// SecondPrinter settings; the other types use the same keys as the main method.
        /// </summary>
        private void SecondPrintOrderInStimulSoftFormat(Order order, bool printReceipt, bool sendEmail, string ticketType)
        {


            if (!printReceipt & !sendEmail)
                return;



            try
            {
                // As in the main method, the finally block restores the cursor even when an active
                // media viewer ends the call early.
                Cursor = Cursors.WaitCursor;

                AppSetting appSettingTicketTemplatePath;
                AppSetting appSettingPrinter;
                AppSetting appSettingTicketCopies;

                foreach (IDockContent content in EDLibrary.MainDockManager.Contents)
                {
                    Content content1 = (Content)content;

                    if (content1.Name == "OrderMediaViewer" && content1.IsActivated)
                    {
                        (content1 as OrderMediaViewer).PrintMedia(null, null);
                        return;
                    }

                }
                Department tmpDepartment = BOLibrary.CurrentDepartment;

                BOLibrary.CurrentDepartment = order.Department;

                switch (ticketType)
                {
                    case "recipt":
                        // Here recipt takes the second-printer template, the second-printer
                        // printer and the SecondPrinterTicketCopies count, while the main method
                        // uses TicketTemplatePath, ShiftPrinter and TicketCopies.
                        appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.SecondPrinterTicketTemplatePath);
                        appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.SecondPrinterShiftPrinter);
                        appSettingTicketCopies = DBAccess.GetAppSetting("SecondPrinterTicketCopies", 1, null, order.Department, null);
                        break;
                    case "invoice":
                        appSettingTicketTemplatePath = DBAccess.GetAppSetting("InvoiceTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        appSettingPrinter = DBAccess.GetAppSetting("InvoicePrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        appSettingTicketCopies = DBAccess.GetAppSetting("InvoiceCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        break;
                    case "shippingNote":
                        appSettingTicketTemplatePath = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        appSettingPrinter = DBAccess.GetAppSetting("ShippingNotesPrinterName", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        appSettingTicketCopies = DBAccess.GetAppSetting("ShippingNotesCopies", 1, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
                        break;
                    case "weight":
                        // weight, dmrecipt and the default still read ShiftPrinter, so only recipt
                        // is routed to the second printer setting.
                        appSettingTicketTemplatePath = DBAccess.GetAppSetting("WeightTemplateCheck", Application.StartupPath + "\\Recipts\\WeightTicket.mrt", null, order.Department, null);
                        appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                        appSettingTicketCopies = DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);
                        break;
                    case "dmrecipt":
                        appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                        appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                        appSettingTicketCopies = DBAccess.GetAppSetting("DMTicketCopies", 1, null, order.Department, null);
                        break;
                    case "media":
                        appSettingTicketTemplatePath = DBAccess.GetAppSetting("MediaTicketTemplate", string.Empty, null, order.Department, null);
                        appSettingPrinter = DBAccess.GetAppSetting("MediaPrinterName", string.Empty, null, order.Department, null);
                        appSettingTicketCopies = DBAccess.GetAppSetting("MediaCopies", 1, null, order.Department, null);
                        break;
                    default:
                        appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                        appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                        appSettingTicketCopies = DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);
                        break;

                }

                BOLibrary.CurrentDepartment = tmpDepartment;


                OrderTicketViewer ticketViewer = new OrderTicketViewer();
                ticketViewer.Registered = ManagerLibrary.LicenseManagerEx.Purchased > 0;
                ticketViewer.Order = order;
                ticketViewer.Printer = appSettingPrinter.Value;
                ticketViewer.ShiftPressed = m_ShiftPressed;
                ticketViewer.MustSendEmails = sendEmail;
                ticketViewer.MustPrint = printReceipt;
                ticketViewer.IsMediaReport = (ticketType == "media" ? true : false);
                ticketViewer.TicketTemplatePath = appSettingTicketTemplatePath.Value;
                // A copy value that cannot be converted to a short throws here and the error box
                // is shown instead of the viewer.
                ticketViewer.Copies = Convert.ToInt16(appSettingTicketCopies.Value);
                ticketViewer.Icon = Properties.Resources.note_view;
                ticketViewer.Text = ticketViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                ticketViewer.Show(EDLibrary.MainDockManager);

                // The Shift handling matches the main method: the viewer closes at once unless
                // Shift was held, and the flag is cleared either way.
                if (!m_ShiftPressed)
                    ticketViewer.Close();

                if (m_ShiftPressed)
                {
                    m_ShiftPressed = false;
                    return;
                }

                m_ShiftPressed = false;
                sendEmail = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Variant for unfinished tickets: every branch takes its copy count from
        /// UnfinishedTicketCopies, and only recipt, cashDrawer and the default are told apart;
        /// recipt and the default read the same settings.
        /// </summary>
        private void PrintOrderInStimulSoftFormatIncomplete(Order order, bool printReceipt, bool sendEmail, string ticketType)
      {
            if (!printReceipt & !sendEmail)
                return;

            AppSetting appSettingTicketTemplatePath;
            AppSetting appSettingPrinter;
            AppSetting appSettingTicketCopies;
            try
            {
                Cursor = Cursors.WaitCursor;

           

                foreach (IDockContent content in EDLibrary.MainDockManager.Contents)
                {
                    Content content1 = (Content)content;

                    if (content1.Name == "OrderMediaViewer" && content1.IsActivated)
                    {
                        (content1 as OrderMediaViewer).PrintMedia(null, null);
                        return;
                    }

                }


                Department tmpDepartment = BOLibrary.CurrentDepartment;

                // The order's department is current only while the switch reads the settings and
                // is restored straight afterwards.
                BOLibrary.CurrentDepartment = order.Department;

                switch (ticketType)
                {
                    case "recipt":
                        appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                        appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                        appSettingTicketCopies = DBAccess.GetAppSetting("UnfinishedTicketCopies", 1, null, order.Department, null);
                        break;
                    case "cashDrawer":
                        // cashDrawer reads the WeightTemplate key and falls back to the Cash
                        // Drawer log report in the Reports folder, still sending it to the shift
                        // printer.
                        appSettingTicketTemplatePath = DBAccess.GetAppSetting("WeightTemplate", Application.StartupPath + "\\Reports\\Cash Drawer_Log Report (No Tickets).mrt", null, order.Department, null);
                        appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                        appSettingTicketCopies = DBAccess.GetAppSetting("UnfinishedTicketCopies", 1, null, order.Department, null);
                        break;
                    default:
                        appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                        appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                        appSettingTicketCopies = DBAccess.GetAppSetting("UnfinishedTicketCopies", 1, null, order.Department, null);
                        break;

                }

                BOLibrary.CurrentDepartment = tmpDepartment;


                OrderTicketViewer ticketViewer = new OrderTicketViewer();
                ticketViewer.Registered = ManagerLibrary.LicenseManagerEx.Purchased > 0;
                ticketViewer.Order = order;
                ticketViewer.Printer = appSettingPrinter.Value;
                ticketViewer.ShiftPressed = m_ShiftPressed;
                ticketViewer.MustSendEmails = sendEmail;
                ticketViewer.MustPrint = printReceipt;
                ticketViewer.Copies = Convert.ToInt16(appSettingTicketCopies.Value);
                // No case in this switch matches media, so a media call takes the default settings
                // but is still flagged as a media report.
                ticketViewer.IsMediaReport = (ticketType == "media" ? true : false);
                ticketViewer.TicketTemplatePath = appSettingTicketTemplatePath.Value;
                ticketViewer.Icon = Properties.Resources.note_view;
                ticketViewer.Text = ticketViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                ticketViewer.Show(EDLibrary.MainDockManager);

                    if (!m_ShiftPressed)
                        ticketViewer.Close();

                    if (m_ShiftPressed)
                    {
                        m_ShiftPressed = false;
                        return;
                    }

                    m_ShiftPressed = false;
                    sendEmail = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Prints a cash drawer change receipt with no order. The viewer gets a new empty Order, a
        /// fixed template in the Recipts folder, one copy, printing on and email off, and only the
        /// shift printer setting is read.
        /// </summary>
        public void PrintOrderInStimulSoftFormatCashDrawer()
        {
            AppSetting appSettingPrinter;

            try
            {
                Cursor = Cursors.WaitCursor;

                foreach (IDockContent content in EDLibrary.MainDockManager.Contents)
                {
                    Content content1 = (Content)content;

                    if (content1.Name == "OrderMediaViewer" && content1.IsActivated)
                    {
                        (content1 as OrderMediaViewer).PrintMedia(null, null);
                        return;
                    }

                }

                Department tmpDepartment = BOLibrary.CurrentDepartment;

                appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);

                BOLibrary.CurrentDepartment = tmpDepartment;


                OrderTicketViewer ticketViewer = new OrderTicketViewer();
                ticketViewer.Registered = ManagerLibrary.LicenseManagerEx.Purchased > 0;
                // A fresh Order is passed because no real order exists for a drawer change
                // receipt; the title below uses the cash drawer instead.
                ticketViewer.Order = new Order();
                ticketViewer.Printer = appSettingPrinter.Value;
                ticketViewer.ShiftPressed = m_ShiftPressed;
                ticketViewer.MustSendEmails = false;
                ticketViewer.MustPrint = true;
                ticketViewer.IsMediaReport = false;
                ticketViewer.TicketTemplatePath = Application.StartupPath + "\\Recipts\\Cash Drawer Change Receipt.mrt";
                ticketViewer.Copies = 1;
                ticketViewer.Icon = Properties.Resources.note_view;
                // The title reads "[CashDrawer] " followed by the current cash drawer's name from
                // BOLibrary.CashDrawer.
                ticketViewer.Text = ticketViewer.TabText = "[CashDrawer] " + BOLibrary.CashDrawer.Name;
                ticketViewer.Show(EDLibrary.MainDockManager);

                // The Shift handling is the same as elsewhere: the receipt viewer stays open only
                // when Shift was held, and the flag is cleared either way.
                if (!m_ShiftPressed)
                    ticketViewer.Close();

                if (m_ShiftPressed)
                {
                    m_ShiftPressed = false;
                    return;
                }

                m_ShiftPressed = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Prints the FDLE ticket for an order with the fixed FDLE Ticket.mrt template. Unlike the
        /// other methods, it does not defer to an active OrderMediaViewer and applies no print or
        /// email flags. It sets Registered to true whatever the license count is, and it leaves
        /// Copies at the viewer's own default.
        /// </summary>
        private void PrintFDLEReport(Order order)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                AppSetting appSettingTicketTemplatePath;
                AppSetting appSettingPrinter;

                Department tmpDepartment = BOLibrary.CurrentDepartment;

                // The order's department is current while the settings are read, and the earlier
                // department is put back before the viewer is built.
                BOLibrary.CurrentDepartment = order.Department;

                appSettingTicketTemplatePath = SetLibrary.GetAppSetting(AppSettingsItems.TicketTemplatePath);
                appSettingPrinter = SetLibrary.GetAppSetting(AppSettingsItems.ShiftPrinter);
                BOLibrary.CurrentDepartment = tmpDepartment;

                OrderTicketViewer ticketViewer = new OrderTicketViewer();
                ticketViewer.Registered = true;
                ticketViewer.Order = order;
                ticketViewer.Printer = appSettingPrinter.Value;
                ticketViewer.ShiftPressed = m_ShiftPressed;
                ticketViewer.MustSendEmails = false;
                ticketViewer.MustPrint = true;
                ticketViewer.IsMediaReport = false;
                ticketViewer.TicketTemplatePath = Application.StartupPath + "\\Recipts\\FDLE Ticket.mrt";
                ticketViewer.Icon = Properties.Resources.note_view;
                // The caption uses the same "[running number] registration" form as the order
                // tickets, for example "[42] AB12CD".
                ticketViewer.Text = ticketViewer.TabText = "[" + order.DepRunningNo + "] " + order.VehicleRegNo;
                ticketViewer.Show(EDLibrary.MainDockManager);

                // As in the other methods, the viewer closes at once unless Shift was held, and
                // m_ShiftPressed is cleared afterwards.
                if (!m_ShiftPressed)
                    ticketViewer.Close();

                if (m_ShiftPressed)
                {
                    m_ShiftPressed = false;
                    return;
                }

                m_ShiftPressed = false;




            }
            catch (Exception ex)
            {
                // Failures are shown in the same error box as the other methods, and the cursor is
                // reset in the finally block.
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }



  
    }
}
