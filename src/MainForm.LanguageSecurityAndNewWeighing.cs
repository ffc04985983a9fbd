/*
 * Part of the main window that refreshes its captions from localized resources, enables or
 * disables menus and toolbar buttons from the current user's permissions, and opens new weighing
 * tickets. UpdateLanguage and UpdateSecurity only write control properties. UpdateSecurity assigns
 * several controls more than once, so the last assignment in the method decides their state. The
 * two weighing methods first ask the license manager to record a weighing, then show a warning
 * when the remaining allowance is at or below the warning level, and then add the order.
 * RegisterNewLicense hands license registration to a separate thread so that the caller returns at
 * once.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DDL;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.Settings;
using TelreTia.Common.UIControls;
using TelreTia.Common.iW8Sync;
using TelreTia.Devices.Common;
using Weighing_System.Properties;
namespace Weighing_System
{


	public partial class MainForm : Content, IUICustomize
	{
		/// <summary>
		/// Re-reads every caption and tooltip from Resources, so calling it again after the UI
		/// culture changes relabels the open window without rebuilding it.
		/// </summary>
		public void UpdateLanguage()
		{
			Version assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
			// The minor version is padded to two digits, so an assembly version with Major 3 and
			// Minor 5 gives the suffix " Version 3.05".
			this.Text = Resources.TelretiaW8 + string.Format(" Version {0}.{1}", assemblyVersion.Major, assemblyVersion.Minor.ToString("00"));
			tslCompany.Text = Resources.Company;
			tslDepartment.Text = Resources.Department;
			// Runs right after the company and department labels receive their resource text.
			DisplayInfoOnStatusBar();

			actionsToolStripMenuItem.Text = Resources.MenuActions;
			showOrdersToolStripMenuItem.Text = Resources.ShowScaleTickets;
			ordersToolStripMenuItem.Text = Resources.AddNewTicket;
			saveOrderToolStripMenuItem.Text = Resources.SaveTicket;
			finishOrderToolStripMenuItem.Text = Resources.FinishTicket;
			unfinishOrderToolStripMenuItem.Text = Resources.UnfinishTicket;
			printOrderToolStripMenuItem.Text = Resources.PrintTicket;
			// A chained assignment gives the menu item and its toolbar button the same caption;
			// the same pattern further down keeps paired menu entries, such as the items ending in
			// 1, in step.
			printOrderAndSendEmailToolStripMenuItem.Text = tsbPrintOrderAndSendEmail.Text = Resources.MenuPrintOrderAndSendEmail;
			exitToolStripMenuItem.Text = Resources.MenuExit;
			viewToolStripMenuItem.Text = Resources.ViewMenu;
			currentCompanyToolStripMenuItem.Text = Resources.MenuCurrentCompany;
			currentDepartmentToolStripMenuItem.Text = Resources.MenuCurentDepartment;
			reportsToolStripMenuItem.Text = Resources.MenuReports;
			scalesToolStripMenuItem.Text = Resources.MenuScales;
			logToolStripMenuItem.Text = Resources.MenuLog;
			sqlQueryAnalyserToolStripMenuItem.Text = Resources.MenuSQLQueryAnalyzer;
			settingsToolStripMenuItem1.Text = Resources.MenuSettings;
			generalToolStripMenuItem.Text = Resources.MenuGeneral;
			advancedToolStripMenuItem.Text = Resources.MenuAdvanced;
			securityToolStripMenuItem.Text = Resources.MenuSecurity;
			backupToolStripMenuItem.Text = Resources.MenuBackup;
			configurationToolStripMenuItem.Text = Resources.MenuParameters;
			clientsToolStripMenuItem.Text = Resources.MenuClients;
			vehiclesToolStripMenuItem.Text = Resources.MenuVehicles;
			productsToolStripMenuItem.Text = Resources.MenuProducts;
			cardsToolStripMenuItem.Text = Resources.MenuCards;
			windowsToolStripMenuItem.Text = Resources.Tickets;
			saveAllOrdersToolStripMenuItem.Text = Resources.SaveAllTickets;
			closeAllOrdersToolStripMenuItem.Text = Resources.CloseAllTickets;
			helpToolStripMenuItem.Text = Resources.MenuHelp;
			helpContentsToolStripMenuItem.Text = Resources.MenuContents;
			aboToolStripMenuItem.Text = Resources.MenuAbout;
			companiesToolStripMenuItem.Text = Resources.MenuCompanies;
			projectsToolStripMenuItem.Text = Resources.Projects;
			storagesToolStripMenuItem.Text = storagesToolStripMenuItem1.Text = Resources.Storages;
			connectionsToolStripMenuItem.Text = Resources.ManageConnections;
			checkForUpdatesToolStripMenuItem.Text = Resources.CheckForUpdates;
			printInvoiceToolStripMenuItem.Text = Resources.PrintInvoiceTxt;
			printShippingNotesToolStripMenuItem.Text = Resources.PrintShippingTxt;
			sendReceiptByEmailToolStripMenuItem.Text = sendReceiptByEmailToolStripMenuItem1.Text = Resources.SendReceiptByEmail;
			sendReceiptBySMSToolStripMenuItem.Text = sendReceiptBySMSToolStripMenuItem1.Text = Resources.SendReceiptBySMS;
			vehicleGroupsToolStripMenuItem.Text = vehicleGroups1ToolStripMenuItem.Text = Resources.MenuVehicleGroups;
			tsmVehicleTypes.Text = Resources.VehicleTypes;
			productGroupsToolStripMenuItem.Text = productGroups1ToolStripMenuItem.Text = Resources.MenuProductGroups;
			productTypesToolStripMenuItem.Text = productTypes1ToolStripMenuItem.Text = Resources.MenuPRoductTypes;
			clientGroupsToolStripMenuItem.Text = clientGroups1ToolStripMenuItem.Text = Resources.MenuClientGroups;
			creditLimitsToolStripMenuItem.Text = creditLimits1ToolStripMenuItem.Text = Resources.MenuCreditLimits;
			priceListsToolStripMenuItem.Text = priceLists1ToolStripMenuItem.Text = Resources.MenuPriceLists;
			// The caption for this pair depends on the running application, whereas the
			// project-types caption below depends on the current department's business type.
			postRegionsToolStripMenuItem.Text = postRegions1ToolStripMenuItem.Text = (EDLibrary.CurrentApplication == TelreTiaApplications.Laboratory ? Resources.MenuZIPCodes : Resources.MenuPostRegions);
			transportZonesToolStripMenuItem.Text = transportZones1ToolStripMenuItem.Text = Resources.MenuTransportZones;
			unitsToolStripMenuItem.Text = units1ToolStripMenuItem.Text = Resources.MenuUnits;
			transportRoutesToolStripMenuItem.Text = transportRoutesToolStripMenuItem1.Text = Resources.TransportRoutes;
			projectTypesToolStripMenuItem.Text = projectTypesToolStripMenuItem1.Text = (BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Laboratory ? Resources.TreatementCodes : Resources.ProjectTypes2);
			modulesToolStripMenuItem.Text = Resources.MenuModules;
			profilesToolStripMenuItem.Text = Resources.MenuProfiles;
			usersToolStripMenuItem.Text = Resources.MenuUsers;

			// In the Laboratory application the toolbar button takes the default ticket direction
			// and the menu item takes the opposite one, so both directions stay reachable; in
			// other applications only the toolbar button's text is set and tsmAddOrder keeps
			// whatever text it already had.
			if (EDLibrary.CurrentApplication == TelreTiaApplications.Laboratory)
			{
				if (BOLibrary.BuyAsDefaultTicketDirection)
				{
					tsbAddOrder.Text = "Buy";
					tsmAddOrder.Text = "Sell";
				}
				else
				{
					tsbAddOrder.Text = "Sell";
					tsmAddOrder.Text = "Buy";
				}
				tsmAddOrder.Image = Resources.AddOrder;
    		}
			else
				tsbAddOrder.Text = Resources.Add;
			// The tooltip takes its shortcut text from the menu item's ShortcutKeys value, so it
			// follows any change to that shortcut.
			tsbAddOrder.ToolTipText = ordersToolStripMenuItem.Text + " (" + ordersToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbSaveOrder.Text = Resources.Save;
			tsbSaveOrder.ToolTipText = saveOrderToolStripMenuItem.Text + " (" + saveOrderToolStripMenuItem.ShortcutKeys.ToString() + ")";
			// This caption is overwritten in both branches that follow.
			tsbCloseOrder.Text = Resources.Finish;

			if (EDLibrary.CurrentApplication == TelreTiaApplications.Laboratory)
			{
				tsbCloseOrder.Text = "Status";
				tsbCloseOrder.Image = Resources._031;
				tsbCloseOrder.ToolTipText = "Ticket Status (F4)";
			}
			else
			{
				tsbCloseOrder.Text = Resources.Finish;
				tsbCloseOrder.ToolTipText = "Finish Ticket (F4)";
			}

			tsbOpenOrder.Text = Resources.Unfinish;
			// These tooltips carry shortcut text written out by hand rather than read from
			// ShortcutKeys, so changing a shortcut also means editing the matching string here.
			tsbOpenOrder.ToolTipText = unfinishOrderToolStripMenuItem.Text + " (Ctrl+Shift+F4)";
			tsbSaveAllOrders.Text = Resources.SaveAll;
			tsbSaveAllOrders.ToolTipText = saveAllOrdersToolStripMenuItem.Text + " (Ctrl+Shift+S)";
			tsbCloseAll.Text = Resources.CloseAll;
			tsbCloseAll.ToolTipText = closeAllOrdersToolStripMenuItem.Text + " (Ctrl+Shift+X)";
			tsbPrintOrder.Text = Resources.Print;
			tsbPrintOrder.ToolTipText = printOrderToolStripMenuItem.Text + " (Ctrl+P)";
			tsbPrintOrderAndSendEmail.ToolTipText = printOrderAndSendEmailToolStripMenuItem.Text + " (Ctrl+E)";
			tsbOrders.Text = Resources.Orders;
			tsbOrders.ToolTipText = showOrdersToolStripMenuItem.Text + " (" + showOrdersToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowClients.Text = Resources.Parties;
			tsbShowClients.ToolTipText = clientsToolStripMenuItem.Text + " (" + clientsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowVehicles.Text = Resources.Vehicles;
			tsbShowVehicles.ToolTipText = vehiclesToolStripMenuItem.Text + " (" + vehiclesToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowProducts.Text = Resources.Products;
			tsbShowProducts.ToolTipText = productsToolStripMenuItem.Text + " (" + productsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbShowProjects.Text = Resources.Projects;
			tsbShowProjects.ToolTipText = Resources.Projects;
			tsbShowCards.Text = Resources.Cards;
			tsbShowCards.ToolTipText = cardsToolStripMenuItem.Text + " (" + cardsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsddSettings.Text = Resources.Settings;
			tsbReports.Text = Resources.Reports;
			tsbHelpContents.Text = Resources.Help;
			tsbHelpContents.ToolTipText = Resources.Help + " (" + helpContentsToolStripMenuItem.ShortcutKeys.ToString() + ")";
			tsbExit.Text = Resources.Exit;
			tsbExit.ToolTipText = Resources.Exit + " (Ctrl+X)";
		}

		public void UpdateMU()
		{

		}

		public void UpdatePrices() 
		{

 
		}
        
		/// <summary>
		/// Derives each control's Enabled state from EDLibrary.GetPermission for its editor; most
		/// controls are enabled for any permission other than NoAccess.
		/// </summary>
		public void UpdateSecurity()
		{
			// The profile name is lower-cased before the comparison, so any casing of
			// "administrators" enables these three administrative items.
			adminToolStripMenuItem.Enabled =
			communicationTestToolStripMenuItem.Enabled =
				sqlQueryAnalyserToolStripMenuItem.Enabled =
					EDLibrary.CurrentUser.Profile.Name.ToLower() == "administrators";
			// ordersToolStripMenuItem is set here but reassigned further down; tsbOrders keeps
			// this value.
			ordersToolStripMenuItem.Enabled = tsbOrders.Enabled = (EDLibrary.GetPermission(Editors.Orders) != Permissions.NoAccess);
			companiesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.Companies) != Permissions.NoAccess);
			clientsToolStripMenuItem.Enabled =
			tsbShowClients.Enabled = (EDLibrary.GetPermission(Editors.Clients) != Permissions.NoAccess);
			clientGroups1ToolStripMenuItem.Enabled = clientGroupsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.ClientGroups) != Permissions.NoAccess);
			vehiclesToolStripMenuItem.Enabled =
			tsbShowVehicles.Enabled = (EDLibrary.GetPermission(Editors.Vehicles) != Permissions.NoAccess);
			vehicleGroups1ToolStripMenuItem.Enabled = vehicleGroupsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.VehicleGroups) != Permissions.NoAccess);
			tsmVehicleTypes.Enabled = (EDLibrary.GetPermission(Editors.VehicleTypes) != Permissions.NoAccess);
			productsToolStripMenuItem.Enabled =
			tsbShowProducts.Enabled = (EDLibrary.GetPermission(Editors.Products) != Permissions.NoAccess);
			productGroups1ToolStripMenuItem.Enabled = productGroupsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.ProductGroups) != Permissions.NoAccess);
			productTypes1ToolStripMenuItem.Enabled = productTypesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.ProductTypes) != Permissions.NoAccess);
			projectsToolStripMenuItem.Enabled =
			tsbShowProjects.Enabled = (EDLibrary.GetPermission(Editors.Projects) != Permissions.NoAccess);
			projectTypesToolStripMenuItem1.Enabled = projectTypesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.ProjectTypes) != Permissions.NoAccess);
			cardsToolStripMenuItem.Enabled =
			tsbShowCards.Enabled = (EDLibrary.GetPermission(Editors.Cards) != Permissions.NoAccess);
			reportsToolStripMenuItem.Enabled =
			tsbReports.Enabled = (EDLibrary.GetPermission(Editors.Reports) != Permissions.NoAccess);
			transportZones1ToolStripMenuItem.Enabled = transportZonesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.TransportZones) != Permissions.NoAccess);
			transportRoutesToolStripMenuItem1.Enabled = transportRoutesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.TransportRoutes) != Permissions.NoAccess);
			storagesToolStripMenuItem1.Enabled = storagesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.Storages) != Permissions.NoAccess);
			units1ToolStripMenuItem.Enabled = unitsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.Units) != Permissions.NoAccess);
			creditLimits1ToolStripMenuItem.Enabled = creditLimitsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.CreditLimits) != Permissions.NoAccess);
			priceLists1ToolStripMenuItem.Enabled = priceListsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.PriceLists) != Permissions.NoAccess);
			postRegions1ToolStripMenuItem.Enabled = postRegionsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.PostalRegions) != Permissions.NoAccess);
			modulesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.EditorModules) != Permissions.NoAccess);
			usersToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.Users) != Permissions.NoAccess);
			// Backup follows the same administrator-profile test as the items at the top of the
			// method, not an editor permission.
			backupToolStripMenuItem.Enabled = EDLibrary.CurrentUser.Profile.Name.ToLower() == "administrators";
			profilesToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.UserProfiles) != Permissions.NoAccess);
			permissionsToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.ProfilePermissions) != Permissions.NoAccess);
			configurationToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.Configuration) != Permissions.NoAccess);
			externalOrdersToolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.ExternalOrders) != Permissions.NoAccess);

			// Adding tickets needs FullControl on orders and a license that is not on hold. This
			// overrides the NoAccess test for ordersToolStripMenuItem made earlier in the method.
			tsbAddOrder.Enabled = ordersToolStripMenuItem.Enabled = EDLibrary.GetPermission(Editors.Orders) == Permissions.FullControl && !EDLibrary.LicenseOnHold;

			tsmProductLimits.Enabled = (EDLibrary.GetPermission(Editors.ProductLimits) != Permissions.NoAccess);
			InvoicetoolStripMenuItem.Enabled = (EDLibrary.GetPermission(Editors.Invoice) != Permissions.NoAccess);

			// Extends ticket creation to AddOnly. For example, with AddOnly and no license hold,
			// the item is enabled earlier in the method, disabled by the FullControl test above,
			// and enabled again here. With any other permission except NoAccess, it ends up
			// disabled.
			if (EDLibrary.GetPermission(Editors.Orders) == Permissions.FullControl || EDLibrary.GetPermission(Editors.Orders) == Permissions.AddOnly)
			{
				if (!EDLibrary.LicenseOnHold)
                    ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = true;
				else
                    ordersToolStripMenuItem.Enabled = tsbAddOrder.Enabled = false;
            }
			// This can only narrow the state. If the unfinish item is already disabled, it stays
			// disabled and tsbOpenOrder is not touched.
			if (unfinishOrderToolStripMenuItem.Enabled)				
				unfinishOrderToolStripMenuItem.Enabled = tsbOpenOrder.Enabled = (EDLibrary.GetPermission(Editors.Orders) == Permissions.FullControl);
			// The projects button's visibility depends only on the public-weighing setting,
			// regardless of the Enabled value set for it above.
			tsbShowProjects.Visible = EDLibrary.PublicWeighing;
		}

		/// <summary>
		/// Opens a new blank ticket after the license checks. Any exception that escapes, including
		/// one from WeighingAdd, ends in a warning box and no ticket is added.
		/// </summary>
		internal void AddNewWeighing()
		{
			try 
			{
				// Called before any counter is read, so the warnings below reflect the state this
				// call leaves behind.
				ManagerLibrary.LicenseManagerEx.WeighingAdd();
				string message = string.Empty;
                // !(available > level) means available <= level. With a warning level of 10, an
                // allowance of 10 shows the warning and 11 does not. Only the first matching
                // branch of this chain runs.
                if(ManagerLibrary.LicenseManagerEx.IsYearly && !(ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings > EDLibrary.WeighingsWarnLevel)) { 
					message = "You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " day(s) left on your subscription!";
					// The modal dialog blocks until the user closes it, and then the same text
					// goes to the status message for 5000 milliseconds.
					TicketsLeftWarning form = new TicketsLeftWarning(message);
                    form.ShowDialog();
					EditedOrdersCollections_ShowMessage(this, new MessageEventArgs("You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " day(s) left on your subscription!", 5000));
                }
                else if (ManagerLibrary.LicenseManagerEx.IsDealerKey && !(ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings > EDLibrary.WeighingsWarnLevel))
                {
                    message = "You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " day(s) left on your Dealer Trial!";
                    TicketsLeftWarning form = new TicketsLeftWarning(message);
                    form.ShowDialog();
                    EditedOrdersCollections_ShowMessage(this, new MessageEventArgs("You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " day(s) left on your subscription!", 5000));
                }
                else if (ManagerLibrary.LicenseManagerEx.IsTwoWeekTrial && !(ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings > EDLibrary.WeighingsWarnLevel))
                {
                    message = "You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " day(s) left on your trial!";
                    TicketsLeftWarning form = new TicketsLeftWarning(message);
                    form.ShowDialog();
                    EditedOrdersCollections_ShowMessage(this, new MessageEventArgs("You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " day(s) left on your subscription!", 5000));
                }
				else if(!ManagerLibrary.LicenseManagerEx.IsYearly && ManagerLibrary.LicenseManagerEx.Purchased >0 && !(ManagerLibrary.LicenseManagerEx.AvailableWeighings > EDLibrary.WeighingsWarnLevel)) 
				{   
					message = "You have " + ManagerLibrary.LicenseManagerEx.AvailableWeighings + " ticket(s) left on your subscription!";
					TicketsLeftWarning form = new TicketsLeftWarning(message);
                    form.ShowDialog();
					EditedOrdersCollections_ShowMessage(this, new MessageEventArgs("You have " + ManagerLibrary.LicenseManagerEx.AvailableWeighings + " ticket(s) left on your subscription!", 5000));
				}
				// A failing trial-period check is reported only as a status message; the exception
				// is swallowed, so the ticket below is still added.
				try {
					ManagerLibrary.LicenseManagerEx.CheckTrialPeriod();
				}
				catch (Exception exx) 
				{
					EditedOrdersCollections_ShowMessage(this, new MessageEventArgs(exx.Message, 5000));
				}
				// Reached only if WeighingAdd did not throw.
				EDLibrary.EditedOrdersCollections.AddNewOrder();
			} 
			catch(Exception exc) 
			{
				MessageBox.Show(exc.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Runs the same license steps for an order that is already built, and passes that order to
		/// AddNewOrder. Unlike AddNewWeighing, it has no dealer or trial branches and uses a plain
		/// message box instead of the TicketsLeftWarning dialog.
		/// </summary>
		public void AddNewRFIDWeighing(Order order) 
		{
			try 
			{
				ManagerLibrary.LicenseManagerEx.WeighingAdd();
                // The same at-or-below-level test as in AddNewWeighing; at most one of the two
                // branches runs.
                if (ManagerLibrary.LicenseManagerEx.IsYearly && !(ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings > EDLibrary.WeighingsWarnLevel))
                {
					MessageBox.Show("You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " days left!");
					EditedOrdersCollections_ShowMessage(this, new MessageEventArgs("You have " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings + " days left!", 5000));
                }
                else if (!ManagerLibrary.LicenseManagerEx.IsYearly && ManagerLibrary.LicenseManagerEx.Purchased > 0 && !(ManagerLibrary.LicenseManagerEx.AvailableWeighings > EDLibrary.WeighingsWarnLevel))
                {
					MessageBox.Show("You have " + ManagerLibrary.LicenseManagerEx.AvailableWeighings + " weighings left!");
					EditedOrdersCollections_ShowMessage(this, new MessageEventArgs("You have " + ManagerLibrary.LicenseManagerEx.AvailableWeighings + " weighings left!", 5000));
                }
				// As in AddNewWeighing, a trial-period exception becomes a status message and does
				// not stop the order from being added.
				try{
					ManagerLibrary.LicenseManagerEx.CheckTrialPeriod();
				}catch(Exception exx){
					EditedOrdersCollections_ShowMessage(this, new MessageEventArgs(exx.Message, 5000));
				}
				EDLibrary.EditedOrdersCollections.AddNewOrder(order);
			}
			catch(Exception exc) 
			{
				// Any other failure, including one from AddNewOrder, is shown as a warning box
				// instead of being passed on to the caller.
				MessageBox.Show(exc.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Starts RegisterNewLicenseThread on a new thread and returns without waiting for it. That
		/// work runs off the UI thread.
		/// </summary>
		private void RegisterNewLicense()
		{
			ThreadStart loading = delegate
			{
				RegisterNewLicenseThread();
			};
			// IsBackground is left at its default of false, so this is a foreground thread and the
			// process stays alive until registration finishes.
			Thread thread = new Thread(loading);
			// The name shows up in debugger thread lists.
			thread.Name = "RegisterNewLicense Thread";
			thread.Start();
		}
	}
}
