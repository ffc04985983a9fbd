/*
 * Finishes weighed tickets from the main window under different payment settings and checks the
 * messages shown, the ticket's status and the payments written. Prepare builds the ticket database
 * and sets columns of the department row, and Finish weighs a ticket and clicks the close button.
 * The windows that open along the way are handled by a callback, usually one built by Enter, and
 * Play disposes them afterwards. Gateway.ApproveCharges is static and WithCashMachine changes the
 * device list of CTLLibrary, so each test puts them back in a finally block and later tests start
 * from the same state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AuthorizeNet;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Devices.Controller;
using Xunit;

namespace Weighing_System.Tests
{
    public class PaymentTests
    {
        /// <summary>
        /// The first item is the button to press and the rest are pairs of control name and text,
        /// the layout that Enter expects.
        /// </summary>
        private static readonly string[] Card = { "btnSubmit", "txtCardNumber", "4111111111111111", "cmbCardExprMonth", "07", "cmbCardExprYear", "2030", "txtCVC", "123" };

        /// <summary>The ticket database, its department set as given (SQL SET list).</summary>
        private static void Prepare(string department)
        {
            TicketTests.PrepareWithRegisters();
            // The text is joined into the SQL as it stands, so it has to be a valid SET list such
            // as a column, an equals sign and a value.
            Engine.ExtecuteSQLReturnResult("UPDATE Departments SET " + department);
        }

        /// <summary>
        /// A new ticket weighed 12340 then the second weight (7780 net is 77.80), the inputs named
        /// ticked, finished from the toolbar with the windows it opens answered; the messages shown.
        /// </summary>
        private static List<string> Finish(MainForm form, int second, string[] checks, Func<Form, DialogResult> answer)
        {
            // StartTicket gives the first weight of 12340, so a second weight of 4560 leaves 7780
            // net, which the tests expect to cost 77.80.
            TicketTests.StartTicket(form);
            TicketTests.Weigh("btnSecondWeighing", second);
            foreach (string check in checks)
                TicketTests.Input<CheckBox>(check).Checked = true;
            // Returns the messages Dialogs.Answer collected while the close button ran.
            return Play(Dialogs.Field<ToolStripButton>(form, "tsbCloseOrder").PerformClick, answer);
        }

        /// <summary>Dialogs.Answer, disposing the windows answered, as their callers leave them to the finalizer.</summary>
        private static List<string> Play(Action show, Func<Form, DialogResult> answer)
        {
            // A set, so a window answered more than once is disposed only once.
            HashSet<Form> shown = new HashSet<Form>();
            List<string> messages = Dialogs.Answer(show, f =>
            {
                shown.Add(f);
                return answer(f);
            });
            // The windows are disposed after Answer has returned, when none of them is used any
            // more.
            foreach (Form form in shown)
                form.Dispose();
            return messages;
        }

        /// <summary>
        /// Answers each visit of a window by one try: typing its texts (name, text, ...) and
        /// clicking its button (the first item); then cancels it. Message boxes get OK.
        /// </summary>
        private static Func<Form, DialogResult> Enter(params string[][] tries)
        {
            // The counter lives in the closure, so it counts visits over every window this
            // callback answers, not over one window.
            int visit = 0;
            return f =>
            {
                // Message boxes get OK and use up no try.
                if (Dialogs.IsMessageBox(f))
                    return DialogResult.OK;
                // Once every try is used, the next visit is cancelled; with two tries, a window
                // shown a third time gets Cancel.
                if (visit == tries.Length)
                    return DialogResult.Cancel;
                string[] texts = tries[visit++];
                // Starts at 1 because the first item is the button; the pairs after it are name
                // then text.
                for (int i = 1; i < texts.Length; i += 2)
                    f.Controls.Find(texts[i], true)[0].Text = texts[i + 1];
                // The click is posted so that it runs after the texts are set and this callback
                // has returned.
                f.BeginInvoke(new Action(((Button)f.Controls.Find(texts[0], true)[0]).PerformClick));
                return DialogResult.None;
            };
        }

        /// <summary>
        /// Reads the order with that ID afresh, so the assertions see what the program wrote and
        /// not an object it holds.
        /// </summary>
        private static Order Order(int id)
        {
            Order order = new Order();
            order.Read(id);
            return order;
        }

        [Fact]
        public void DeclinedCardWithTheKeyTypedOnTheDepartmentsFormReopensTheTicket()
        {
            // Credit card processing of type 1 with a login but no transaction key, so the key has
            // to come from the form below.
            Prepare("UseCreditCardProcessing = 1, CardProcessingType = 1, APILoginKey = 'login'");
            using (MainForm form = MainWindowTests.Open(1))
            {
                AppLibrary.ShowSelector(Editors.Departments);
                // The key is typed into the departments form, which has to store it so the payment
                // can use it.
                MainWindowTests.EditRecord(MainWindowTests.List(Editors.Departments).EditObject, "TransactionKey", "key");
                // Only the card box is ticked; the card window gets the card data and the submit
                // click.
                List<string> messages = Finish(form, 4560, new[] { "PaymentCard" }, Enter(Card));
                // ApproveCharges is not set in this test, and it expects the gateway's decline
                // message to be the only message shown.
                Assert.Equal(new[] { "This transaction has been declined." }, messages);
                // A declined card leaves the ticket ready to finish and writes no payment.
                Assert.Equal(OrderStatuses.Ready_To_Finish, Order(1).Status);
                Assert.Equal(0, DBAccess.GetCount("Payments", string.Empty));
            }
        }

        [Fact]
        public void WithMultiplePaymentsTheTicketStaysFinishedOnlyWhenThePaymentsMakeItsTotal()
        {
            // The key is stored encrypted, as the program is expected to read it.
            Prepare("UseCreditCardProcessing = 1, CardProcessingType = 1, APILoginKey = 'login', TransactionKey = '" + new Encryptor().Encrypt("key") + "'");
            // With AllowMultiplePayments for department 1, the card window offers an amount, and a
            // partial payment doesn't finish the ticket.
            Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, DepartmentID, RecordDeleted) VALUES ('AllowMultiplePayments', '1', 1, 0)");
            // The setting is static, so it is reset in the finally block below whatever the test
            // does.
            Gateway.ApproveCharges = true;
            try
            {
                using (MainForm form = MainWindowTests.Open(1))
                {
                    // The card data plus an amount of 50.00 in txtTotalAmount pays part of the
                    // 77.80.
                    Finish(form, 4560, new[] { "PaymentCard" }, Enter(Card.Concat(new[] { "txtTotalAmount", "50.00" }).ToArray()));
                    // A part payment keeps the ticket ready to finish and records the 50 paid by
                    // card.
                    Assert.Equal(OrderStatuses.Ready_To_Finish, Order(1).Status);
                    Assert.Equal(50m, Order(1).AmountPaidCard);

                    // Opens the saved ticket in the program again so that its close button acts on
                    // it.
                    EDLibrary.EditedOrdersCollections.AddNewOrder(Order(1));
                    string left = null;
                    Func<Form, DialogResult> pay = Enter(Card);
                    Play(Dialogs.Field<ToolStripButton>(form, "tsbCloseOrder").PerformClick, f =>
                    {
                        // The amount shown on the first window is kept: 77.80 less the 50 already
                        // paid is 27.80.
                        left = left ?? f.Controls.Find("txtTotalAmount", true)[0].Text;
                        return pay(f);
                    });
                    Assert.Equal(27.8m, decimal.Parse(left));
                    Assert.Equal(OrderStatuses.Finished, Order(1).Status);
                    // Both card payments are summed from the payments table: 50 plus 27.80 makes
                    // 77.80.
                    Assert.Equal(77.8m, DBAccess.GetSum("Payments", "Value", "OrderID = 1 AND Type = " + (int)Payment.PaymentTypes.CreditCard));
                }
            }
            finally
            {
                Gateway.ApproveCharges = false;
            }
        }

        [Fact]
        public void PresentCardIsSwipedAndCharged()
        {
            // Card processing of type 0 goes through a window that offers a swipe before the card
            // data.
            Prepare("UseCreditCardProcessing = 1, CardProcessingType = 0, APILoginKey = 'login', TransactionKey = '" + new Encryptor().Encrypt("key") + "'");
            Gateway.ApproveCharges = true;
            try
            {
                using (MainForm form = MainWindowTests.Open(1))
                {
                    // Null before the card window has been seen, empty after its first visit, and
                    // the read fields after its second.
                    string[] read = null;
                    // The swipe window gets the track text in txtData and is closed with OK.
                    Func<Form, DialogResult> swipe = Enter(new[] { "btnOK", "txtData", "%B4111111111111111^DOE/JOHN^30071010000000000000?" });
                    // The first visit of the card window presses the swipe button, and the second
                    // enters the CVC and submits.
                    Func<Form, DialogResult> pay = Enter(new[] { "btnSwipe" }, new[] { "btnSubmit", "txtCVC", "123" });
                    Finish(form, 4560, new[] { "PaymentCard" }, f =>
                    {
                        if (f is CreditCardSwipe)
                            return swipe(f);
                        // The first visit comes before the swipe, so there is nothing to read yet.
                        if (f is CreditCardPresent && read == null)
                            read = new string[0];
                        else if (f is CreditCardPresent && read.Length == 0)
                        {
                            // The second visit comes after the swipe, so the fields show what the
                            // swipe filled in.
                            read = new[] { "txtCardNumber", "txtFirstName", "txtLastName", "cmbCardExprMonth", "cmbCardExprYear" }.Select(n => f.Controls.Find(n, true)[0].Text).ToArray();
                        }
                        return pay(f);
                    });
                    // The number, first and last name and expiry month and year are expected as
                    // parsed from the track.
                    Assert.Equal(new[] { "4111111111111111", "JOHN", "DOE", "07", "2030" }, read);
                    Assert.Equal(OrderStatuses.Finished, Order(1).Status);
                    // The whole 77.80 is paid by card, and the ticket is finished.
                    Assert.Equal(77.8m, Order(1).AmountPaidCard);
                }
            }
            finally
            {
                Gateway.ApproveCharges = false;
            }
        }

        [Fact]
        public void SwipeReadsTrackOneOrTwo()
        {
            // The window is only constructed, never shown; ParseTrack is called on it directly.
            CreditCardSwipe swipe = new CreditCardSwipe(false);
            // A track in the first format fills the number, both names and the expiry; trailing
            // spaces of the name field are not kept.
            Assert.True(swipe.ParseTrack("%B5500000000000004^SMITH/ANNA MARIE   ^2612101?"));
            Assert.Equal(new[] { "5500000000000004", "ANNA MARIE", "SMITH", "12", "2026" },
                new[] { swipe.CreditCardNumber, swipe.FirstName, swipe.LastName, swipe.ExpirationDateMonth, swipe.ExpirationDateYear });
            // A track in the second format has no names, so both are left empty while the number
            // and expiry are read.
            Assert.True(swipe.ParseTrack(";4111111111111111=2803101?"));
            Assert.Equal(new[] { "4111111111111111", "", "", "03", "2028" },
                new[] { swipe.CreditCardNumber, swipe.FirstName, swipe.LastName, swipe.ExpirationDateMonth, swipe.ExpirationDateYear });
            // Text in neither format returns false.
            Assert.False(swipe.ParseTrack("hello"));
        }

        [Fact]
        public void PointOfSaleTakesTheCashAndCancelReopensTheTicket()
        {
            Prepare("UseCreditCardProcessing = 0");
            // EnablePOSWindow makes finishing open the point of sale window for a cash payment.
            Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, DepartmentID, RecordDeleted) VALUES ('EnablePOSWindow', '1', 1, 0)");
            using (MainForm form = MainWindowTests.Open(1))
            {
                string change = null;
                Func<Form, DialogResult> pay = Enter(new[] { "btnOK", "txtAmountTendered", "100" });
                Finish(form, 4560, new[] { "Payment" }, f =>
                {
                    DialogResult result = pay(f);
                    // The change is read from the first window, after the tendered amount was
                    // typed: 100 less 77.80 is 22.20.
                    change = change ?? f.Controls.Find("lblChange", true)[0].Text;
                    return result;
                });
                Assert.Equal("22.20", change);
                Order order = Order(1);
                Assert.Equal(OrderStatuses.Finished, order.Status);
                // The order records what was tendered and the cash that was paid.
                Assert.Equal(new[] { 100m, 77.8m }, new[] { order.AmountTendered, order.AmountPaidCash });
                Assert.Equal(77.8m, DBAccess.GetSum("Payments", "Value", "OrderID = 1 AND Type = " + (int)Payment.PaymentTypes.Cash));

                // Cancelling the point of sale window leaves the second ticket ready to finish.
                Finish(form, 4560, new[] { "Payment" }, f => DialogResult.Cancel);
                Assert.Equal(OrderStatuses.Ready_To_Finish, Order(2).Status);
            }
        }

        /// <summary>A recycling department and that cash machine stand-in (and any others), in a devices file of its own; they are taken off after.</summary>
        private static void WithCashMachine(CashMachine machine, Action<MainForm> action, params CashMachine[] others)
        {
            // Cash machines are used only with a recycling department.
            Prepare("BusinessType = " + (int)BusinessTypes.Recycling);
            string file = CTLLibrary.DevicesFile;
            // The device list is saved to a temporary file while the test runs, so the devices the
            // test adds don't stay in the usual devices file.
            CTLLibrary.DevicesFile = Path.GetTempFileName();
            CTLLibrary.Devices.Add(machine);
            CTLLibrary.Devices.AddRange(others);
            try
            {
                // The machines are added before the window opens, so the window starts with them.
                using (MainForm form = MainWindowTests.Open(1))
                    action(form);
            }
            finally
            {
                // Restores the device list and the file path even when the action throws, for the
                // tests that come after.
                CTLLibrary.Devices.Remove(machine);
                foreach (CashMachine other in others)
                    CTLLibrary.Devices.Remove(other);
                File.Delete(CTLLibrary.DevicesFile);
                CTLLibrary.DevicesFile = file;
            }
        }

        [Fact]
        public void CashMachineDispensesAfterTheSupervisorLoginAtTheThreshold()
        {
            // A machine that holds 500, with a threshold of 50 and a total warning of 100.
            WithCashMachine(new CashMachine { Name = "Cash machine", TotalAmount = 500, Threshold = 50, TotalWarning = 100 }, form =>
            {
                // The login window is answered twice: a wrong password, then the right one.
                List<string> messages = Finish(form, 4560, new string[0], Enter(
                    new[] { "btnOK", "txtUserName", "admin", "txtPassword", "wrong" }, new[] { "btnOK", "txtUserName", "admin", "txtPassword", "admin" }));
                // The 77.80 is paid out as 78, leaving 500 less 78, which is 422, and the test
                // expects that level in a message.
                Assert.Equal(new[] { "The user name or the password is wrong.", "Cash level: $422" }, messages);
                // Last is the machine this test added, as it was added after any other devices.
                Assert.Equal(422, CTLLibrary.Devices.OfType<CashMachine>().Last().TotalAmount);
                Assert.True(Order(1).CashMachineUsed);
                Assert.Equal(78m, Order(1).AmountDispensed);

                // With a single wrong try, the next visit of the login window is cancelled, and
                // nothing is paid out.
                messages = Finish(form, 4560, new string[0], Enter(new[] { "btnOK", "txtUserName", "admin", "txtPassword", "wrong" }));
                Assert.Equal(new[] { "The user name or the password is wrong." }, messages);
                Assert.Equal(422, CTLLibrary.Devices.OfType<CashMachine>().Last().TotalAmount);
                Assert.False(Order(2).CashMachineUsed);
                // The ticket that was not paid out stays ready to finish.
                Assert.Equal(OrderStatuses.Ready_To_Finish, Order(2).Status);
            });
        }

        [Fact]
        public void CashMachineKeepsWhatIsLeftAfterARestart()
        {
            // Of two running machines, one pays the ticket.
            WithCashMachine(new CashMachine { Name = "Cash machine", TotalAmount = 500 }, form =>
            {
                // Every window is answered OK.
                Finish(form, 4560, new string[0], f => DialogResult.OK);
                // Load reads the devices file again, so the 422 left in the first machine must
                // have been saved, while the second keeps its 500.
                Assert.Equal(new[] { 422, 500 }, CTLLibrary.Load().OfType<CashMachine>().Select(m => m.TotalAmount));
            }, new CashMachine { Name = "Cash machine 2", TotalAmount = 500 });
        }

        [Fact]
        public void DispensedAmountIsRoundedHalfAwayFromZeroAndNeedsTheCash()
        {
            // 76.50 is 77 to dispense (76 when rounded to even), one more than the machine holds.
            WithCashMachine(new CashMachine { Name = "Cash machine", TotalAmount = 76 }, form =>
            {
                // The second weight of 4690 leaves 7650 net, which is 76.50 and is paid out as 77.
                Assert.Equal(new[] { "Insufficient Funds in Cash Machine!\r\nNO CASH DISPENSED!" }, Finish(form, 4690, new string[0], f => DialogResult.OK));
                Assert.False(Order(1).CashMachineUsed);
                // When there isn't enough cash, the order is not marked as paid from the machine
                // and the ticket stays ready to finish.
                Assert.Equal(OrderStatuses.Ready_To_Finish, Order(1).Status);
            });
        }

        [Fact]
        public void TranActMachinePrintsAVoucherWhoseBarcodeTheTicketKeeps()
        {
            // A machine with the name that the test expects to print a voucher instead of paying
            // out cash.
            WithCashMachine(new CashMachine { Name = "TranAct 1" }, form =>
            {
                Assert.Empty(Finish(form, 4560, new string[0], f => DialogResult.OK));
                // The barcode starts with today's date and is followed by the twelve digits the
                // test expects for this ticket.
                Assert.Equal(DateTime.Today.ToString("yyyyMMdd") + "000001000078", Order(1).OrderBarcode);
            });
        }

        [Fact]
        public void CashDrawerBalanceShowsInRedBelowItsWarningLevelAndIsCountedAtExit()
        {
            TicketTests.PrepareWithRegisters();
            // A drawer with a balance of 50 under its warning level of 100, for department 1.
            Engine.ExtecuteSQLReturnResult("INSERT INTO CashDrawer (Name, Balance, WarningLevel, DepartmentID, RecordDeleted) VALUES ('Till', 50, 100, 1, 0)");
            // The CashDrawer setting is kept per computer, read for the name of this one, and
            // switched on.
            AppSetting drawer = DBAccess.GetAppSetting("CashDrawer", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
            drawer.Value = "1";
            drawer.Write();
            List<string> messages = null;
            ToolStripStatusLabel label = null;
            // The window is never disposed, so it runs on a thread of its own; the results come
            // out through the captured variables.
            Thread thread = new Thread(() =>
            {
                MainForm form = MainWindowTests.Open(1);
                messages = Finish(form, 4560, new string[0], f => DialogResult.OK);
                label = Dialogs.Field<ToolStripStatusLabel>(form, "lblCashMachine");
                // Exit asks for the counted balance, and 150 is typed in.
                Play(Dialogs.Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick, Enter(new[] { "btnOK", "txtBalance", "150" }));
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Finishing warns about the balance, since 50 is under 100.
            Assert.Equal(new[] { "Warning - Cash Drawer Balance: 50.00" }, messages);
            Assert.Equal(Color.Red, label.ForeColor);
            // The status label was read before exit and shows the balance counted at exit, written
            // back to the drawer row too.
            Assert.Equal("150.00", label.Text);
            Assert.Equal(150m, DBAccess.GetSum("CashDrawer", "Balance", "ID = 1"));
        }
    }
}
