/*
 * Drives whole weighing tickets through the main window: two weighings read from a scale, saving,
 * finishing, reopening, the open-ticket list, the trial limit and the Order rules beneath them.
 * PrepareWithRegisters seeds one client, vehicle and product and points the first Scale device at
 * a temporary file. Weigh writes a reading into that file before clicking a weighing button, so
 * the scale reads that number. Member and Input reach private controls of the main window and of
 * the active ticket editor. StartTicket chains these into a new ticket with its first weighing of
 * 12340.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Devices.Controller;
using Xunit;

namespace Weighing_System.Tests
{
    public class TicketTests
    {
        /// <summary>
        /// A single fixed path in the temp folder, shared by every test that weighs; each Weigh
        /// call overwrites it.
        /// </summary>
        private static readonly string ScaleFile = Path.Combine(Path.GetTempPath(), "scale-test.txt");

        /// <summary>A database with a client, a vehicle and a product sold by weight at 0.01 a unit.</summary>
        internal static void PrepareWithRegisters()
        {
            TestDatabase.Prepare();
            // Every register row belongs to company 1 and is not deleted (RecordDeleted 0), the
            // first register of each table.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Clients (Name, CompanyID, RecordDeleted) VALUES ('Acme', 1, 0)");
            Engine.ExtecuteSQLReturnResult("INSERT INTO Vehicles (RegNo, CompanyID, RecordDeleted) VALUES ('AB123', 1, 0)");
            Engine.ExtecuteSQLReturnResult("INSERT INTO Products (Name, UnitPrice, VATPercent, Category, CompanyID, RecordDeleted) VALUES ('Sand', 0.01, 0, 0, 1, 0)");
            // Redirects the first Scale device to ScaleFile, so weighings read what Weigh wrote
            // instead of a device.
            CTLLibrary.Devices.OfType<Scale>().First().ReadingFile = ScaleFile;
        }

        internal static T Member<T>(MainForm form, string name)
        {
            // Dialogs.Field gives the field of that name on the form, so private toolbar and menu
            // items can be clicked.
            return Dialogs.Field<T>(form, name);
        }

        internal static T Input<T>(string name) where T : Control
        {
            // Searches the active ticket editor's control tree at any depth; if no control has the
            // name, Find returns an empty array and indexing it throws.
            return (T)EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.Controls.Find(name, true)[0];
        }

        /// <summary>Toolbar Add, acknowledging the licence warning; the messages shown.</summary>
        private static List<string> AddTicket(MainForm form)
        {
            // Every modal form shown while adding, such as the licence warning, is answered OK.
            return Dialogs.Answer(Member<ToolStripSplitButton>(form, "tsbAddOrder").PerformButtonClick, f => DialogResult.OK);
        }

        internal static void Weigh(string button, int weight)
        {
            // The reading must be in the file before the click, since the click makes the scale
            // read it.
            File.WriteAllText(ScaleFile, weight.ToString());
            Input<Button>(button).PerformClick();
        }

        /// <summary>A new ticket with the client, vehicle and product chosen, and the first weighing.</summary>
        internal static void StartTicket(MainForm form)
        {
            AddTicket(form);
            // Index 1 in each combo is used to select the registers PrepareWithRegisters inserted.
            Input<ComboBox>("ClientID").SelectedIndex = 1;
            Input<ComboBox>("VehicleID").SelectedIndex = 1;
            Input<ComboBox>("ProductID").SelectedIndex = 1;
            Weigh("btnFirstWeighing", 12340);
        }

        internal static SelectorControl OrdersList()
        {
            // Single throws unless exactly one open content hosts the orders view, so a second
            // orders window would fail the test.
            return EDLibrary.MainDockManager.Contents.OfType<Form>().SelectMany(c => c.Controls.OfType<SelectorControl>()).Single(s => s.Editor == Editors.OrdersView);
        }

        [Fact]
        public void TicketIsWeighedSavedReopenedFinishedAndUnfinished()
        {
            PrepareWithRegisters();
            using (MainForm form = MainWindowTests.Open(1))
            {
                // Reprint check with no ticket open does nothing.
                Member<ToolStripMenuItem>(form, "printCheckToolStripMenuItem").PerformClick();
                StartTicket(form);
                // The first new ticket is titled Ticket 1, and Finish stays disabled until both
                // weighings exist.
                Assert.Equal("Ticket 1", EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.ContentEditor.Text);
                Assert.False(Member<ToolStripButton>(form, "tsbCloseOrder").Enabled);
                Weigh("btnSecondWeighing", 4560);
                Assert.True(Member<ToolStripButton>(form, "tsbCloseOrder").Enabled);

                Member<ToolStripButton>(form, "tsbSaveOrder").PerformClick();
                // Net weight is first minus second weighing, 12340 − 4560 = 7780; at 0.01 a unit
                // the base amount is 7780 × 0.01 = 77.8.
                Assert.Equal(7780m, DBAccess.GetSum("OrderLines", "NetWeight", "OrderID = 1"));
                Assert.Equal(77.8m, DBAccess.GetSum("OrderLines", "BaseAmount", "OrderID = 1"));
                // The editor is closed so the ticket is opened again from the orders list, reading
                // back what was saved.
                EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.ContentEditor.Close();

                Member<ToolStripButton>(form, "tsbOrders").PerformClick();
                OrdersList().EditObject();
                Assert.Equal("AB123", Input<TextBox>("VehicleRegNo").Text);
                Input<CheckBox>("chkFinished").Checked = true;
                // Saving a finished ticket closes its editor and writes one activity of type 1 for
                // order 1.
                Member<ToolStripMenuItem>(form, "saveOrderNoPrintToolStripMenuItem").PerformClick();
                Assert.Equal(0, EDLibrary.EditedOrdersCollections.Count);
                Assert.Equal(1, DBAccess.GetCount("Activities", "Type = 1 AND OrderID = 1"));
                // The list is refreshed first so its row shows the saved Finished status and net
                // weight.
                OrdersList().RefreshFindObjects();
                DataRow row = OrdersList().Rows.Rows[0];
                Assert.Equal((int)OrderStatuses.Finished, Convert.ToInt32(row["Status"]));
                Assert.Equal(7780m, Convert.ToDecimal(row["NetWeight"]));

                OrdersList().EditObject();
                // A finished ticket opens with its weighing panel disabled; reopening sets it to
                // Ready_To_Finish and enables the panel again.
                Assert.False(Input<Button>("btnSecondWeighing").Parent.Enabled);
                Member<ToolStripButton>(form, "tsbOpenOrder").PerformClick();
                Assert.Equal(1, DBAccess.GetCount("Orders", "Status = " + (int)OrderStatuses.Ready_To_Finish));
                Assert.True(Input<Button>("btnSecondWeighing").Parent.Enabled);
                // Finishing again sets Finished_DateTime and writes a second type-1 activity, so
                // the count goes from 1 to 2.
                Member<ToolStripButton>(form, "tsbCloseOrder").PerformClick();
                Assert.Equal(1, DBAccess.GetCount("Orders", "Status = " + (int)OrderStatuses.Finished + " AND Finished_DateTime IS NOT NULL"));
                Assert.Equal(2, DBAccess.GetCount("Activities", "Type = 1 AND OrderID = 1"));
            }
        }

        [Fact]
        public void TicketWithOneWeighingCannotBeFinishedAndItsStatusNamesTheWeighing()
        {
            PrepareWithRegisters();
            using (MainForm form = MainWindowTests.Open(1))
            {
                StartTicket(form);
                ToolStripButton finish = Member<ToolStripButton>(form, "tsbCloseOrder");
                Assert.False(finish.Enabled);
                Assert.Equal("The ticket is not complete and can't be finished.",
                    Dialogs.Answer(EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl.CloseOrder, f => DialogResult.OK).Single());
                Assert.Equal(0, DBAccess.GetCount("Orders", string.Empty));

                // CurrentApplication is static; the old value is kept and restored in finally so
                // later tests don't run as Desktop.
                TelreTiaApplications application = EDLibrary.CurrentApplication;
                EDLibrary.CurrentApplication = TelreTiaApplications.Desktop;
                try
                {
                    // The Desktop edition's Status button.
                    finish.Text = "Status";
                    finish.Enabled = true;
                    List<string> missing = null;
                    Dialogs.Answer(finish.PerformClick, f =>
                    {
                        // The status form's RequiredList is copied while it is open, before the
                        // callback closes it.
                        missing = ((TicketStatusForm)f).RequiredList.ToList();
                        return DialogResult.OK;
                    });
                    Assert.Equal(new[] { "  Two_Weights  (Line 1)" }, missing);
                }
                finally
                {
                    EDLibrary.CurrentApplication = application;
                }
                // Every save prompt is answered No, so the unfinished ticket is discarded and
                // Orders stays empty.
                Dialogs.Answer(EDLibrary.EditedOrdersCollections.CloseAll, f => DialogResult.No);
            }
        }

        [Fact]
        public void TicketWindowsListsTheOpenTicketsAndSaveAllAndCloseAllActOnBoth()
        {
            PrepareWithRegisters();
            using (MainForm form = MainWindowTests.Open(1))
            {
                StartTicket(form);
                // The first editor is kept so the list selection can be checked to reactivate that
                // same object.
                MainOrderEditor first = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;
                StartTicket(form);
                Assert.Equal(2, EDLibrary.EditedOrdersCollections.Count);

                Member<ToolStripMenuItem>(form, "tsmOrderWindows").PerformClick();
                ListBox windows = EDLibrary.MainDockManager.Contents.OfType<OrderEditorDockForm>().Single().Controls.OfType<ListBox>().Single();
                // The windows list shows the open tickets in the order they were started.
                Assert.Equal(new[] { "Ticket 1", "Ticket 2" }, windows.Items.Cast<Form>().Select(f => f.Text));
                windows.SelectedIndex = 0;
                // Selecting an entry in the list makes that ticket the active editor.
                Assert.Same(first, EDLibrary.EditedOrdersCollections.GetActiveOrderEditor);

                Assert.True(Member<ToolStripButton>(form, "tsbSaveAllOrders").Enabled);
                Member<ToolStripButton>(form, "tsbSaveAllOrders").PerformClick();
                // Save all writes both tickets, numbered 1 and 2 by DepRunningNo, and clears every
                // dirty flag.
                Assert.Equal(2, DBAccess.GetCount("Orders", "DepRunningNo IN (1, 2)"));
                Assert.False(EDLibrary.EditedOrdersCollections.HasDirtyObjects);

                // Only the active first ticket is changed, so closing all asks about it alone;
                // answering Yes saves the note.
                Input<TextBox>("Notes").Text = "Wet";
                Assert.Equal("Save the changes of Ticket 1?", Dialogs.Answer(Member<ToolStripButton>(form, "tsbCloseAll").PerformClick, f => DialogResult.Yes).Single());
                Assert.Equal(0, EDLibrary.EditedOrdersCollections.Count);
                Assert.Equal(1, DBAccess.GetCount("Orders", "Notes = 'Wet'"));
            }
        }

        [Fact]
        public void NewTicketIsRefusedOnceTheTrialIsOver()
        {
            PrepareWithRegisters();
            using (MainForm form = MainWindowTests.Open(1))
            {
                // A fresh trial shows 14 days left when a ticket is added; the ticket opened by
                // that add is then discarded.
                Assert.Equal("You have 14 day(s) left on your trial!", WarningOf(form));
                Dialogs.Answer(EDLibrary.EditedOrdersCollections.CloseAll, f => DialogResult.No);

                AppSetting start = DBAccess.GetAppSetting("TrialStart", null, null, null, null);
                // Moving TrialStart back 14 days uses up the 14 days shown, so the next add is
                // refused with one message and no editor.
                start.Value = DateTime.Today.AddDays(-14).ToString("yyyy-MM-dd");
                start.Write();
                Assert.Equal("Your trial period has ended. Please register the program to add new tickets.", AddTicket(form).Single());
                Assert.Equal(0, EDLibrary.EditedOrdersCollections.Count);
            }
        }

        private static string WarningOf(MainForm form)
        {
            string message = null;
            // The modal form raised by adding is a TicketsLeftWarning; its text is read before it
            // is answered OK.
            Dialogs.Answer(Member<ToolStripSplitButton>(form, "tsbAddOrder").PerformButtonClick, f =>
            {
                message = ((TicketsLeftWarning)f).Message;
                return DialogResult.OK;
            });
            return message;
        }

        [Fact]
        public void OrderRules()
        {
            // A product of category 1 makes a line count units, M3stk, rather than weights.
            Product counted = new Product { Category = (ProductCategory)1 };
            Order order = new Order();
            // An order with no lines can't be closed.
            Assert.False(order.IsValidToClose);

            // Net 12340 − 4560 = 7780, and at 0.5 a unit the net price is 3890; VAT 20% makes it
            // 4668.
            OrderLine weighed = new OrderLine { S1_Weight = 12340, S1_Datetime = DateTime.Now, UnitPrice = 0.5m, VATPercent = 20 };
            order.Lines.Add(weighed);
            Assert.False(order.IsValidToClose);
            weighed.S2_Weight = 4560;
            weighed.S2_Datetime = DateTime.Now;
            Assert.True(order.IsValidToClose);

            // A counted line without a count keeps the order from closing; with 3 at 2 it adds 6,
            // with no VAT.
            OrderLine bags = new OrderLine { Product = counted, UnitPrice = 2 };
            order.Lines.Add(bags);
            Assert.False(order.IsValidToClose);
            bags.M3stk = 3;
            Assert.True(order.IsValidToClose);

            // A deleted line is ignored although it has only its first weighing.
            order.Lines.Add(new OrderLine { IsDeleted = true, S1_Weight = 100, S1_Datetime = DateTime.Now });
            Assert.True(order.IsValidToClose);

            // Calculate must run on each line before the totals, which sum the computed values:
            // net 7780, net price 3896, order 4674.
            order.Lines.ForEach(line => line.Calculate());
            Assert.Equal(7780m, order.Lines.TotalNet());
            Assert.Equal(3890m + 6m, order.Lines.TotalNetPrice());
            Assert.Equal(3890m * 1.2m + 6m, order.Lines.TotalOrder());
            Assert.True(order.Lines.PrintTicket);

            // A finished order can't be closed again but can be reopened until a check is issued
            // or the cash machine used.
            order.Status = OrderStatuses.Finished;
            Assert.False(order.IsValidToClose);
            Assert.True(order.IsValidToUnCloseUSA);
            order.CheckIssuedDate = DateTime.Now;
            Assert.False(order.IsValidToUnCloseUSA);
            // DateTime.MinValue counts as no check issued, so only the cash machine flag blocks
            // reopening here.
            order.CheckIssuedDate = DateTime.MinValue;
            order.CashMachineUsed = true;
            Assert.False(order.IsValidToUnCloseUSA);
        }
    }
}
