/*
 * Checks the current order against configurable required-field settings and lists what is missing
 * in a dialog, and handles the toolbar and menu actions that reopen, print or email that order.
 * CheckTicketStatus clears the shared m_RequiredList, adds order-level gaps, then calls
 * CheckOrderLineStatus for each non-deleted line, which appends its own labels, and finally hands
 * the list to TicketStatusForm. The print handlers read the receipt template path setting: a path
 * ending in "mrt" selects the ...InStimulSoftFormat methods, otherwise PrintOrder or SendEmails
 * are used. Finished orders get receipts, open or temporarily saved orders get a label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using FileHelpers;
using TelreTia.Common;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.Settings;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Common;
using Exception = System.Exception;
using TelreTia.Devices.Controller;
using TelreTia.Common.Cryptography;
using TelreTia.Devices.Camera;
using Message = TelreTia.Common.Editors.Message;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.iW8Sync;
using ProductRealEntry = TelreTia.Common.Editors.ProductRealEntry;

namespace Weighing_System
{
	public partial class MainForm : Content, IUICustomize
	{
	    private void CheckTicketStatus()
	    {
	        // The list is a field shared with CheckOrderLineStatus, so it must be emptied first or
	        // labels from an earlier check would be shown again.
	        m_RequiredList.Clear();
            // The checks use the non-short-circuit & operator, so every operand, including the
            // order's property reads, is evaluated even when the setting flag is false. Each
            // failed check adds one label indented by two spaces.
            if (m_CurrentOrder.Supplier.IsNew & BOLibrary.SellerRequired) m_RequiredList.Add("  Seller");

	        if (m_CurrentOrder.Client.IsNew & BOLibrary.CustomerRequired) m_RequiredList.Add("  Customer");

            // Because & binds tighter than &&, this reads as Fingerprint == null && (path empty &
            // setting & supplier test). A fingerprint counts as missing only when both the
            // in-memory object and its file path are absent. Seller checks like this one apply
            // only when the supplier is exportable or new.
            if (m_CurrentOrder.Fingerprint == null && m_CurrentOrder.FingerPrintPath == string.Empty & BOLibrary.FingerprintRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Fingerprint");

            if (m_CurrentOrder.Signature == null && m_CurrentOrder.SignaturePath == string.Empty & BOLibrary.SignatureRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Signature");

            if (m_CurrentOrder.Vehicle.IsNew & BOLibrary.VehicleRequired) m_RequiredList.Add("  Vehicle");

            // Whitespace is stripped before the comparison, so notes made only of spaces or line
            // breaks, such as "  \n", still count as empty.
            if (Regex.Replace(m_CurrentOrder.Notes, @"\s+", "") == string.Empty & BOLibrary.NotesRequired) m_RequiredList.Add("  Notes");

            // The street, city, state and zip checks share the one SellerAddressRequired flag but
            // are reported as separate labels, so a blank address can add four entries.
            if (m_CurrentOrder.Supplier.Address1 == string.Empty & BOLibrary.SellerAddressRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Address (street)");

            if (m_CurrentOrder.Supplier.PostOffice == string.Empty & BOLibrary.SellerAddressRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Address (city)");

            if (m_CurrentOrder.Supplier.State == string.Empty & BOLibrary.SellerAddressRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Address (state)");

            if (m_CurrentOrder.Supplier.PostCode.ToString() == string.Empty & BOLibrary.SellerAddressRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Address (zip code)");

            // The upper-cased street is matched against four spellings, so "p.o. box 12" hits
            // "P.O. BOX". Unlike the other seller checks, this one applies to exportable suppliers
            // only, not to new ones.
            if ((m_CurrentOrder.Supplier.Address1.ToUpper().Contains("PO BOX") || m_CurrentOrder.Supplier.Address1.ToUpper().Contains("P.O. BOX") || m_CurrentOrder.Supplier.Address1.ToUpper().Contains("P.O.BOX") || m_CurrentOrder.Supplier.Address1.ToUpper().Contains("P.O BOX")) & (BOLibrary.SellerPhysicalAddressRequired&m_CurrentOrder.Supplier.Exportable)) m_RequiredList.Add("  Address (po box)");

            if (m_CurrentOrder.Supplier.Tel1 == string.Empty & BOLibrary.SellerPhoneNumberRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Phone Number");

            if (m_CurrentOrder.Supplier.Employeer == string.Empty & BOLibrary.SellerEmployerRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Employer");

            if (m_CurrentOrder.Supplier.EmployeerPhone == string.Empty & BOLibrary.SellerEmployerPhoneNumberRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Employer Phone Number");

            // A birth year of 9998 or of 1 (the year of DateTime.MinValue) is treated as no date
            // entered.
            if ((m_CurrentOrder.Supplier.DateOfBirth.Year == 9998 || m_CurrentOrder.Supplier.DateOfBirth.Year.ToString() == "1") & BOLibrary.SellerDOBRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Date of Birth");

            // A minimum age setting of zero or less turns the underage check off; IsUnderAge
            // decides the rest.
            if (BOLibrary.SellerMinimumAgeRequired > 0 & m_CurrentOrder.Supplier.IsUnderAge() & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Underage");

            if (m_CurrentOrder.Supplier.DriversLicenseNbr == string.Empty & BOLibrary.SellerDriversLicenseNumberRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Drivers License Number");

            // Any expiry earlier than the current moment is flagged, including a default
            // DateTime.MinValue expiry.
            if (m_CurrentOrder.Supplier.IDExpiration < DateTime.Now & BOLibrary.SellerValidDriversLicenseRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Expired ID");

            if (m_CurrentOrder.Supplier.HairColor == string.Empty & BOLibrary.SellerHairColorRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Hair Color");

            if (m_CurrentOrder.Supplier.EyeColor == string.Empty & BOLibrary.SellerEyeColorRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Eye Color");

            if (m_CurrentOrder.Supplier.Sex == string.Empty & BOLibrary.SellerGenderRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Gender");

            if (m_CurrentOrder.Supplier.Email == string.Empty & BOLibrary.AccountEmailRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Email");

            // The label for each custom field comes from CustomFieldsReturns with the field's
            // number, 1 to 5.
            if (m_CurrentOrder.Custom1 == string.Empty & BOLibrary.Custom1Required) m_RequiredList.Add("  " + CustomFieldsReturns(1));

            if (m_CurrentOrder.Custom2 == string.Empty & BOLibrary.Custom2Required) m_RequiredList.Add("  " + CustomFieldsReturns(2));
            
            if (m_CurrentOrder.Custom3 == string.Empty & BOLibrary.Custom3Required) m_RequiredList.Add("  " + CustomFieldsReturns(3));
            
            if (m_CurrentOrder.Custom4 == string.Empty & BOLibrary.Custom4Required) m_RequiredList.Add("  " + CustomFieldsReturns(4));
            
            if (m_CurrentOrder.Custom5 == string.Empty & BOLibrary.Custom5Required) m_RequiredList.Add("  " + CustomFieldsReturns(5));

            if (m_CurrentOrder.Supplier.Height == string.Empty & BOLibrary.SellerHeightRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Height");

            if (m_CurrentOrder.Supplier.Weight == string.Empty & BOLibrary.SellerWeightRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Weight");

            if (m_CurrentOrder.Supplier.Race == string.Empty & BOLibrary.SellerEthnicityRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Ethnicity");

            if (m_CurrentOrder.Supplier.Marks == string.Empty & BOLibrary.SellerMarksRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Marks");

            // Vehicle details are demanded only once a registration number is entered; a blank
            // RegNo skips these five checks and the group check.
            if (m_CurrentOrder.Vehicle.RegNo != string.Empty & m_CurrentOrder.Vehicle.State == string.Empty & BOLibrary.VehicleStateRequired) m_RequiredList.Add("  Vehicle State");

            if (m_CurrentOrder.Vehicle.RegNo != string.Empty & m_CurrentOrder.Vehicle.Year == string.Empty & BOLibrary.VehicleYearRequired) m_RequiredList.Add("  Vehicle Year");

            if (m_CurrentOrder.Vehicle.RegNo != string.Empty & m_CurrentOrder.Vehicle.Make == string.Empty & BOLibrary.VehicleMakeRequired) m_RequiredList.Add("  Vehicle Make");

            if (m_CurrentOrder.Vehicle.RegNo != string.Empty & m_CurrentOrder.Vehicle.Model == string.Empty & BOLibrary.VehicleModelRequired) m_RequiredList.Add("  Vehicle Model");

            if (m_CurrentOrder.Vehicle.RegNo != string.Empty & m_CurrentOrder.Vehicle.Color == string.Empty & BOLibrary.VehicleColorRequired) m_RequiredList.Add("  Vehicle Color");

            // A vehicle group named "Standard" is treated the same as an empty group name.
            if (m_CurrentOrder.Vehicle.RegNo != string.Empty & BOLibrary.VehicleGroupRequired & (m_CurrentOrder.Vehicle.VehicleGroup.Name == string.Empty || m_CurrentOrder.Vehicle.VehicleGroup.Name == "Standard")) m_RequiredList.Add("  Vehicle Group");

            // The seller photo is judged by its file path alone.
            if (m_CurrentOrder.FaceImagePath == string.Empty & BOLibrary.FacialImageRequired & (m_CurrentOrder.Supplier.Exportable || m_CurrentOrder.Supplier.IsNew)) m_RequiredList.Add("  Seller Photo");

            if (m_CurrentOrder.Project.IsNew & BOLibrary.ProjectRequired) m_RequiredList.Add("  Project");

            // These project checks use IsNullOrEmpty, so a null value also counts as missing. Code
            // is reported as the job number and Address2 as the PO number.
            if (string.IsNullOrEmpty(m_CurrentOrder.Project.Code) & BOLibrary.ProjectJobNumberRequired) m_RequiredList.Add("  Project Job Number");

            if (string.IsNullOrEmpty(m_CurrentOrder.Project.Address2) & BOLibrary.ProjectPONumberRequired) m_RequiredList.Add("  Project PO Number");

            if (string.IsNullOrEmpty(m_CurrentOrder.Project.Address1) & BOLibrary.ProjectAddressRequired) m_RequiredList.Add("  Project Address");

            if (string.IsNullOrEmpty(m_CurrentOrder.Project.PostCode.Code) & BOLibrary.ProjectZipRequired) m_RequiredList.Add("  Project Zip");

            if (string.IsNullOrEmpty(m_CurrentOrder.Project.PostOffice) & BOLibrary.ProjectCityRequired) m_RequiredList.Add("  Project City");

            if (string.IsNullOrEmpty(m_CurrentOrder.Project.State) & BOLibrary.ProjectStateRequired) m_RequiredList.Add("  Project State");

	        // Line numbers shown in labels count only non-deleted lines, starting at 1.
	        int i = 1;
	        // For a new order, lines are numbered in collection order.
	        if (m_CurrentOrder.IsNew)
	        {
	            foreach (OrderLine ol in m_CurrentOrder.Lines)
	            {
	                if (!ol.IsDeleted)
	                {
	                    CheckOrderLineStatus(ol, i);
	                    i++;
	                }
	            }
	        }
            else
            {
                // For a saved order, non-deleted lines are first split into new and already saved
                // counts to decide how to number them.
                int newlines = 0;
                int savedlines = 0;
                foreach (OrderLine ol in m_CurrentOrder.Lines)
                {
                    if (!ol.IsDeleted)
                    {
                        if (ol.IsNew)
                            newlines++;
                        else
                            savedlines++;
                    }
                }
                // With no new lines, numbering is the same consecutive scheme as for a new order.
                if (newlines == 0)
                {
					foreach (OrderLine ol in m_CurrentOrder.Lines)
					{
						if (!ol.IsDeleted)
						{
							CheckOrderLineStatus(ol, i);
							i++;
						}
					}

                }
                else
                {
                    // New lines are numbered after all saved ones, whatever their position.
                    // Example: lines [new, saved, saved] give the saved ones 1 and 2 and the new
                    // one 3.
                    int newLineNo = 1 + savedlines;
                    int savedLineNo = 1;

                    foreach (OrderLine ol in m_CurrentOrder.Lines)
                    {
                        if (!ol.IsDeleted)
                        {
                            if (ol.IsNew)
                            {
                                CheckOrderLineStatus(ol, newLineNo);
                                newLineNo++;
                            }
                            else
                            {
                                CheckOrderLineStatus(ol, savedLineNo);
                                savedLineNo++;
                            }
                        }
                    }
                }
            }

            // The dialog is shown modally even when the list is empty, and the using block
            // disposes it once it closes.
            using (TicketStatusForm tsf = new TicketStatusForm(m_RequiredList))
                tsf.ShowDialog();
	    }
        /// <summary>
        /// Appends line-level labels tagged with lineNo to m_RequiredList; it does not clear the
        /// list, so CheckTicketStatus must clear it before the first call.
        /// </summary>
        private void CheckOrderLineStatus(OrderLine ol, int lineNo)
        {
            if (ol.Product.Name == string.Empty & BOLibrary.ProductRequired)
                m_RequiredList.Add("  Product  (Line " + lineNo + ")");

            // Description, group and image checks apply only when both the product and the line's
            // order supplier are exportable.
            if (ol.Notes == string.Empty & BOLibrary.ProductDescRequired & ol.Product.Exportable & ol.Order.Supplier.Exportable)
                m_RequiredList.Add("  Product_Description  (Line " + lineNo + ")");

            // A product group ID of 0 or 1 counts as no group chosen.
            if ((ol.Product.ProductGroup.ID == 1 || ol.Product.ProductGroup.ID == 0) & BOLibrary.ProductGroupRequired & ol.Product.Exportable & ol.Order.Supplier.Exportable)
                m_RequiredList.Add("  Product_Group  (Line " + lineNo + ")");

            if (ol.Media.Count == 0 & BOLibrary.ProductImageRequired & ol.Product.Exportable & ol.Order.Supplier.Exportable)
                m_RequiredList.Add("  Image_of_Product  (Line " + lineNo + ")");

            // Precedence reads this as (unit category | unit2 category) || product category. If
            // any of the three is above zero the line needs a nonzero M3stk; otherwise it needs
            // two weighings.
            if (ol.Product.Unit.Category > 0 | ol.Product.Unit2.Category > 0 || (int)ol.Product.Category > 0)
            {
                if (ol.M3stk == 0)
                    m_RequiredList.Add("  Quantity  (Line " + lineNo + ")");
            }
            else
            {
                // A weighing counts as missing when its timestamp is still DateTime.MinValue;
                // either one missing adds the label.
                if (ol.S1_Datetime == DateTime.MinValue || ol.S2_Datetime == DateTime.MinValue)
                    m_RequiredList.Add("  Two_Weights  (Line " + lineNo + ")");
            }
        }

        /// <summary>
        /// Reopens the order in the active editor. Nothing happens when no editor is active, and a
        /// warning replaces the reopen when a current remote order refuses editing of the weighing.
        /// </summary>
        private void tsbOpenOrder_Click(object sender, EventArgs e)
        {
            var editor = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;
            if (editor != null)
            {
                if (EDLibrary.CurrentRemoteOrder != null &&
                    !EDLibrary.CurrentRemoteOrder.CanEditWeighing(editor.EditorControl.EditedObject as Order))
                {
                    MessageBox.Show(Properties.Resources.OrderAlreadyExported, @"TelreTia", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
                else
                    editor.EditorControl.UnCloseOrder();
            }
        }

        /// <summary>
        /// Prints for the current order according to its status; a null order is ignored.
        /// </summary>
        private void tsbPrintOrder_Click(object sender, EventArgs e)
        {
            if (m_CurrentOrder == null) return;
            bool isStimul = false;

            AppSetting setting = SetLibrary.GetAppSetting(AppSettingsItems.ReceiptTemplatePath);
            AppSetting printSecondReceipt = SetLibrary.GetAppSetting(AppSettingsItems.PrintSecondReceipt);
            // The template type is chosen by a case-sensitive suffix test on the path, so only a
            // lowercase "mrt" ending selects the StimulSoft-format methods.
            if (setting.Value.EndsWith("mrt"))
                isStimul = true;
             // Statuses other than the three handled cases print nothing.
             switch (m_CurrentOrder.Status)
            {
            case OrderStatuses.Finished:
                if (isStimul)
                {
                    PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "receipt");
                    // The second receipt is printed only when the setting's text is exactly
                    // "True".
                    if (printSecondReceipt.Value == "True")
                        SecondPrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "recipt");
                }
                else
                {
                    PrintOrder(m_CurrentOrder, true);
                    if (printSecondReceipt.Value == "True")
                        SecondPrintOrder(m_CurrentOrder, true);
                }
                // The FDLE report follows the receipts whichever template type was used.
                if (EDLibrary.PrintFDLEReport)
                    PrintFDLEReport(m_CurrentOrder);
                break;
            // Open and temporarily saved orders share the label print.
            case OrderStatuses.ordTemporarySaved:
            case OrderStatuses.ordOpen:
                PrintLabel(m_CurrentOrder);
                break;
            }            
        }

        /// <summary>
        /// Like tsbPrintOrder_Click, but for finished orders the printing and mailing flags come
        /// from settings, and a payment check may be printed instead of a receipt.
        /// </summary>
        private void tsbPrintOrderAndSendEmail_Click(object sender, EventArgs e)
        {
            bool checkIssued = false;
            if (m_CurrentOrder == null) return;
            bool isStimul = false;
            AppSetting setting = SetLibrary.GetAppSetting(AppSettingsItems.ReceiptTemplatePath);
             if (setting.Value.EndsWith("mrt"))
                 isStimul = true;
            AppSetting printSecondReceipt = SetLibrary.GetAppSetting(AppSettingsItems.PrintSecondReceipt);
            switch (m_CurrentOrder.Status)
            {
            case OrderStatuses.Finished:
                 // The check path is taken only when the department prints checks and part of the
                 // amount is paid by check.
                 if (m_CurrentOrder.Department.UsePrintChecks && m_CurrentOrder.AmountPaidCheck > 0)
                {
                    // A MinValue issue date means no check has been issued yet. The date is
                    // stamped and written before printing, so the saved order already carries it.
                    if (m_CurrentOrder.CheckIssuedDate == DateTime.MinValue)
                    {
                        m_CurrentOrder.CheckIssuedDate = DateTime.Now;
                        m_CurrentOrder.Write(false);
                        PrintOrderInStimulSoftFormatForChecks(m_CurrentOrder, Convert.ToInt32(SetLibrary.GetAppSetting(AppSettingsItems.ReceiptPrintingMethod).Value) == 1, Convert.ToBoolean(DBAccess.GetAppSetting("SendMail", false, null, m_CurrentOrder.Department, null).Value), "check",true);
                        // If the issue date is MinValue again after the print call, it is stamped
                        // and written a second time.
                        if (m_CurrentOrder.CheckIssuedDate == DateTime.MinValue)
                        {
                            m_CurrentOrder.CheckIssuedDate = DateTime.Now;
                            m_CurrentOrder.Write(false);
                        }
                        checkIssued = true;
                    }
                    else
                    {
                        // An already issued check is not printed again; a receipt is printed
                        // instead.
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "recipt");
                    }
                }
                else if(isStimul)
                {
                    // Printing is enabled when ReceiptPrintingMethod is 1 and mailing follows the
                    // department's SendMail setting. Convert.ToInt32 and Convert.ToBoolean throw
                    // on text they cannot parse, and nothing here catches that.
                    PrintOrderInStimulSoftFormat(m_CurrentOrder, Convert.ToInt32(SetLibrary.GetAppSetting(AppSettingsItems.ReceiptPrintingMethod).Value) == 1, Convert.ToBoolean(DBAccess.GetAppSetting("SendMail", false, null, m_CurrentOrder.Department, null).Value), "receipt");
                    if (printSecondReceipt.Value == "True")
                    {
                        // The second receipt is never mailed; its third argument is always false.
                        SecondPrintOrderInStimulSoftFormat(m_CurrentOrder, Convert.ToInt32(SetLibrary.GetAppSetting(AppSettingsItems.ReceiptPrintingMethod).Value) == 1, false, "recipt");
                    }
                }
                else
                {
                    PrintOrder(m_CurrentOrder, true);
                    if(printSecondReceipt.Value == "True")
                    {
                        SecondPrintOrder(m_CurrentOrder, true);
                    }
                }
                if (EDLibrary.PrintFDLEReport)
                    PrintFDLEReport(m_CurrentOrder);
                // After a check is issued in this call, the issue date is restamped with the time
                // after printing and the FDLE report, replacing the earlier stamp.
                if (checkIssued)
                {
                    m_CurrentOrder.CheckIssuedDate = DateTime.Now;
                    m_CurrentOrder.Write(false);
                }
                break;
            case OrderStatuses.ordTemporarySaved:
            case OrderStatuses.ordOpen:
                PrintLabel(m_CurrentOrder);
                break;
            }
        }

        private void sendReceiptByEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any exception raised while preparing or sending the mail is caught and shown, so
            // the form stays open.
            try
            {
                // A null order is ignored; the return still passes through the try block.
                if (m_CurrentOrder == null) return;
                bool isStimul = false;
                AppSetting setting = SetLibrary.GetAppSetting(AppSettingsItems.ReceiptTemplatePath);
                if (setting.Value.EndsWith("mrt"))
                    isStimul = true;
                // The else pairs with the inner if, so orders that are not finished do nothing,
                // and finished ones either go to the StimulSoft-format method with mail only or to
                // SendEmails.
                if (m_CurrentOrder.Status == OrderStatuses.Finished)
                    if (isStimul)
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, false, true, "receipt");
                    else
                        SendEmails(m_CurrentOrder);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
	}
}
