/*
 * Prints and mails finished tickets from the main window and checks the text of what comes out.
 * Open builds the ticket database with two clients and points the mail settings at the local mail
 * server and the ticket printing at the PDF printer. FinishTicket weighs and closes a ticket, and
 * OpenTicket opens the finished one. NewFiles waits for the new files a print or a mail leaves in
 * the PDF folder or the mail folder, and pdftotext turns each PDF into the text the assertions
 * search. The expected numbers follow from the weights: 7780 and 8000 net give 15780, which sells
 * for 157.80.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.Editors.Forms;
using Xunit;

namespace Weighing_System.Tests
{
    /// <summary>
    /// Tickets printed on the CUPS printer "PDF" (cups-pdf, which writes each job as a PDF file in
    /// the PDF folder of the user's home) and mailed to the SMTP stand-in (its maildir in MAILBOX),
    /// both started by tests/run.
    /// </summary>
    public class PrintingTests
    {
        /// <summary>
        /// The home folder is read from the sixth field of the current user's line in the passwd
        /// file, where the PDF printer writes its files.
        /// </summary>
        private static readonly string PdfFolder = Path.Combine(File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[0] == Environment.UserName)[5], "PDF");
        /// <summary>
        /// Messages delivered to the maildir appear in its new folder; MAILBOX has to be set, or
        /// Path.Combine throws.
        /// </summary>
        private static readonly string MailFolder = Path.Combine(Environment.GetEnvironmentVariable("MAILBOX"), "new");

        /// <summary>The main window of a database with two clients who get tickets (the first with an e-mail address and a phone), the department's address and mail settings.</summary>
        private static MainForm Open()
        {
            TicketTests.PrepareWithRegisters();
            // Every client then has the same address and phone; the client inserted next has
            // neither.
            Engine.ExtecuteSQLReturnResult("UPDATE Clients SET Email = 'acme@example.test', Tel1 = '+1 555 0100'");
            Engine.ExtecuteSQLReturnResult("INSERT INTO Clients (Name, CompanyID, RecordDeleted) VALUES ('Bolt', 1, 0)");
            // All clients, the new one included, are marked to get tickets printed.
            Engine.ExtecuteSQLReturnResult("UPDATE Clients SET PrintTicket = 1");
            Engine.ExtecuteSQLReturnResult("UPDATE Departments SET Email = 'office@example.test'");
            // The settings are written after the window opens, so the department read from the
            // database as the current one is the one they are stored for.
            MainForm form = MainWindowTests.Open(1);
            Set("ExchangeServer", "127.0.0.1");
            Set("ExchangePort", 2525);
            Set("ExchangeUser", "weighing");
            Set("ExchangePassword", "pw");
            Set("ShiftPrinter", "PDF");
            return form;
        }

        private static void Set(string name, object value)
        {
            // Reads the setting of that name for the current department, with the value as its
            // default, and stores the new value as text.
            AppSetting setting = DBAccess.GetAppSetting(name, value, null, BOLibrary.CurrentDepartment, null);
            setting.Value = Convert.ToString(value);
            setting.Write();
        }

        /// <summary>Weighs and finishes a ticket of two lines, 7780 and 8000 of sand, for the client of that index.</summary>
        private static void FinishTicket(MainForm form, int client)
        {
            TicketTests.StartTicket(form);
            // The index chooses the client in the combo box; the test expects index 1 to be the
            // first client and 2 the second.
            TicketTests.Input<ComboBox>("ClientID").SelectedIndex = client;
            // The first line was weighed at 12340 when the ticket started, so 4560 leaves 7780.
            TicketTests.Weigh("btnSecondWeighing", 4560);
            TicketTests.Input<Button>("btnAddLine").PerformClick();
            // The second line takes the product at index 1 and nets 10000 less 2000, which is
            // 8000.
            TicketTests.Input<ComboBox>("ProductID").SelectedIndex = 1;
            TicketTests.Weigh("btnFirstWeighing", 10000);
            TicketTests.Weigh("btnSecondWeighing", 2000);
            TicketTests.Member<ToolStripButton>(form, "tsbCloseOrder").PerformClick();
        }

        /// <summary>Opens the finished ticket listed first.</summary>
        private static void OpenTicket(MainForm form)
        {
            TicketTests.Member<ToolStripButton>(form, "tsbOrders").PerformClick();
            // The list is refreshed so that the ticket just finished is in it before the first row
            // is opened.
            TicketTests.OrdersList().RefreshFindObjects();
            TicketTests.OrdersList().EditObject();
        }

        private static void Click(MainForm form, string item)
        {
            TicketTests.Member<ToolStripMenuItem>(form, item).PerformClick();
        }

        private static void Tool(MainForm form, string text)
        {
            // Single throws when no item in the Tools menu, or more than one, has that text.
            TicketTests.Member<ToolStripMenuItem>(form, "toolsToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        /// <summary>The files that appear in the folder while the action runs, once there are that many.</summary>
        private static List<string> NewFiles(string folder, Action action, int count)
        {
            // Creating the folder first means GetFiles doesn't throw before the first job has been
            // written.
            Directory.CreateDirectory(folder);
            // Files already in the folder are left out, so files from earlier tests don't count.
            HashSet<string> before = new HashSet<string>(Directory.GetFiles(folder));
            action();
            List<string> files = null;
            // Checks every half second for up to a minute until at least that many new files are
            // there, oldest write first.
            for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end; Thread.Sleep(500))
                if ((files = Directory.GetFiles(folder).Where(f => !before.Contains(f)).OrderBy(File.GetLastWriteTime).ToList()).Count >= count)
                    break;
            // Waits two more seconds so that late extra files are counted and the last one is
            // fully written.
            Thread.Sleep(2000);
            // Exactly that many are expected; when the wait runs out first, this fails.
            Assert.Equal(count, Directory.GetFiles(folder).Count(f => !before.Contains(f)));
            return files;
        }

        /// <summary>The texts of the PDF files the printer writes while the action runs.</summary>
        private static List<string> Printed(Action print, int count)
        {
            return NewFiles(PdfFolder, print, count).Select(PdfText).ToList();
        }

        /// <summary>The mails the SMTP stand-in receives while the action runs.</summary>
        private static List<string> Mailed(Action send, int count)
        {
            return NewFiles(MailFolder, send, count).Select(File.ReadAllText).ToList();
        }

        private static string PdfText(string file)
        {
            // -layout keeps the columns of the page in line, which the patterns that match runs of
            // spaces rely on; the text goes to standard output.
            using (Process process = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // The output is read to its end before WaitForExit, so a full pipe can't stall the
                // process.
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }

        private static string AttachedPdfText(string mail)
        {
            string file = Path.GetTempFileName();
            // Takes the first base64 run that starts with the characters the pattern names, drops
            // the line breaks the mail puts in it, and decodes it to a PDF file.
            File.WriteAllBytes(file, Convert.FromBase64String(Regex.Replace(Regex.Match(mail, "JVBER[A-Za-z0-9+/=\r\n]+").Value, @"\s", string.Empty)));
            return PdfText(file);
        }

        private static int Count(string text, string part)
        {
            // The part is escaped, so it is counted as plain text.
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        [Fact]
        public void PrintTicketPrintsTheTicketOnTheDepartmentsPrinterAsManyTimesAsItsCopies()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                OpenTicket(form);
                // The department's printer writes one PDF.
                string ticket = Printed(() => Click(form, "printOrderToolStripMenuItem"), 1).Single();
                Assert.Contains("WEIGHT TICKET No. 1", ticket);
                Assert.Matches(@"Customer:\s+Acme", ticket);
                // Each line shows gross, tare and net weights and the price: 7780 net gives 77.80.
                Assert.Matches(@"Sand\s+12,340\s+4,560\s+7,780\s+77\.80", ticket);
                Assert.Matches(@"Sand\s+10,000\s+2,000\s+8,000\s+80\.00", ticket);
                // The total of the two lines is 7780 plus 8000, 15780, and it sells for 157.80.
                Assert.Matches(@"Total\s+15,780\s+157\.80", ticket);
                Assert.Contains("UNREGISTERED COPY", ticket);

                Set("TicketCopies", 2);
                // Two copies come out as one file that holds the heading twice.
                Assert.Equal(2, Count(Printed(() => Click(form, "printOrderToolStripMenuItem"), 1).Single(), "WEIGHT TICKET No. 1"));
            }
        }

        [Fact]
        public void AReceiptTemplateThatIsNoReportPrintsThroughTheTextTemplateOnTheClientPrinterAndTheSecondPrinter()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                OpenTicket(form);
                // A template that is no report makes the print use the text template.
                Set("ReceiptTemplatePath", "Receipt.txt");
                Set("ManagerEmails", Path.Combine(TestDatabase.Folder, "Recipts", "Receipt.txt"));
                Set("ClientPrinterName", "PDF");
                Set("PrintSecondReceipt", "True");
                Set("SecondPrinterTemplate", Path.Combine(TestDatabase.Folder, "Recipts", "Receipt.txt"));
                Set("SecondPrinterName", "PDF");
                Set("SecondPrinterTicketCopies", 2);
                // The test expects three files, all with the receipt text, from the printers these
                // settings name.
                List<string> receipts = Printed(() => Click(form, "printOrderToolStripMenuItem"), 3);
                // The text template writes the weights without separators, and the line of 8000 at
                // 80.00 stands for both lines.
                Assert.All(receipts, r => Assert.Matches(@"RECEIPT No\. 1[\s\S]*Customer: Acme[\s\S]*Sand 10000 - 2000 = 8000 80\.00[\s\S]*Total net 15780", r));
            }
        }

        [Fact]
        public void PrintWithATextReceiptTemplateMailsTheReceiptOfTheDefaultReceiptMailTemplate()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                OpenTicket(form);
                Set("ReceiptTemplatePath", "Receipt.txt");
                List<string> messages = null;
                // Any window shown is answered OK, and the test expects no messages.
                string mail = Mailed(() => messages = Dialogs.Answer(() => Click(form, "printOrderToolStripMenuItem"), f => DialogResult.OK), 1).Single();
                Assert.Empty(messages);
                Assert.Contains("To: acme@example.test", mail);
                // The receipt from the text template is attached as a text file.
                Assert.Contains("Ticket 1.txt", mail);
            }
        }

        [Fact]
        public void FinishingMailsTheReceiptToTheClientAndATicketWithoutAnAddressGivesTheMailMessage()
        {
            using (MainForm form = Open())
            {
                // These settings make finishing the ticket send the receipt by mail.
                Set("NagAllowSendEmail", 1);
                Set("SendMail", "True");
                string mail = Mailed(() => FinishTicket(form, 1), 1).Single();
                Assert.Contains("To: acme@example.test", mail);
                Assert.Contains("Ticket 1.pdf", mail);
                // The attached PDF holds the same totals as the printed ticket.
                Assert.Matches(@"Total\s+15,780\s+157\.80", AttachedPdfText(mail));

                // With the address removed, sending again must show the mail message and send
                // nothing.
                Engine.ExtecuteSQLReturnResult("UPDATE Clients SET Email = ''");
                OpenTicket(form);
                Assert.Equal(new[] { "Ticket file was created but the email submission failed. Please make sure that you have an internet connection and verify that your email settings are correct." },
                    Dialogs.Answer(() => Click(form, "sendReceiptByEmailToolStripMenuItem"), f => DialogResult.OK));
            }
        }

        [Fact]
        public void SendReceiptBySmsMailsTheFilledTemplateToTheClientsPhoneAtTheGateway()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                OpenTicket(form);
                Set("SMSGateway", "sms.example.test");
                // The template is filled with the ticket's number, vehicle, net weight and its
                // products joined by a comma.
                Set("SMSTemplate", "Ticket {Nr} {Veh} net {Net} {Prod}");
                string sms = Mailed(() => Click(form, "sendReceiptBySMSToolStripMenuItem"), 1).Single();
                // The mail goes to the client's phone, with its spaces dropped, at the gateway
                // host.
                Assert.Contains("To: +15550100@sms.example.test", sms);
                Assert.Contains("Ticket 1 AB123 net 15780 Sand, Sand", sms);
            }
        }

        [Fact]
        public void BatchPrintReprintsTheTicketsChosenByDateAndQuickTotalsShowsTodaysCountAndRevenue()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                FinishTicket(form, 2);
                Tool(form, "Batch print tickets");
                batchPrintTicketsForm batch = Application.OpenForms.OfType<batchPrintTicketsForm>().Single();
                Dialogs.Field<DateTimePicker>(batch, "dateTimePicker3").Value = DateTime.Today;
                // The range runs from midnight to 23.9 hours later, which covers both tickets
                // finished today.
                Dialogs.Field<DateTimePicker>(batch, "dateTimePicker4").Value = DateTime.Today.AddHours(23.9);
                Dialogs.Field<Button>(batch, "searchButton").PerformClick();
                DataGridView grid = Dialogs.Field<DataGridView>(batch, "dataGridView1");
                Assert.Equal(2, grid.Rows.Count);
                // Both rows are selected, so the print button prints two tickets.
                grid.SelectAll();
                List<string> tickets = Printed(Dialogs.Field<Button>(batch, "printButton").PerformClick, 2);
                // The two tickets can come out in either order, so each is looked for in the list.
                Assert.Contains(tickets, t => t.Contains("WEIGHT TICKET No. 1") && Regex.IsMatch(t, @"Customer:\s+Acme"));
                Assert.Contains(tickets, t => t.Contains("WEIGHT TICKET No. 2") && Regex.IsMatch(t, @"Customer:\s+Bolt"));
                batch.Close();

                Tool(form, "Daily totals");
                QuickViewTotals totals = Application.OpenForms.OfType<QuickViewTotals>().Single();
                Assert.Equal("2", Dialogs.Field<Label>(totals, "lblTicketCount").Text);
                // Two tickets at 157.80 make 315.60.
                Assert.Equal("$315.60", Dialogs.Field<Label>(totals, "lblTotal").Text);
            }
        }

        [Fact]
        public void BatchPrintShowsTheCustomerAndFindsTheTicketByClientName()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                Tool(form, "Batch print tickets");
                batchPrintTicketsForm batch = Application.OpenForms.OfType<batchPrintTicketsForm>().Single();
                Dialogs.Field<DateTimePicker>(batch, "dateTimePicker3").Value = DateTime.Today;
                Dialogs.Field<DateTimePicker>(batch, "dateTimePicker4").Value = DateTime.Today.AddHours(23.9);
                Dialogs.Field<ComboBox>(batch, "criteriaDefbx").Text = "Client Name";
                // Matches part of the client name, so the first client is found by two of its
                // letters.
                Dialogs.Field<TextBox>(batch, "searchCriteriaTxbx").Text = "cm";
                // A day-first culture whose dates SQL Server doesn't read as typed.
                System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("nl-NL");
                try
                {
                    // No error message is expected for the search run in this culture.
                    Assert.Empty(Dialogs.Answer(Dialogs.Field<Button>(batch, "searchButton").PerformClick, f => DialogResult.OK));
                }
                finally
                {
                    // The culture is restored even if the search throws, so later tests run in the
                    // usual culture.
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                DataGridView grid = Dialogs.Field<DataGridView>(batch, "dataGridView1");
                // The customer is shown in the fourth column.
                Assert.Equal("Customer", grid.Columns[3].HeaderText);
                Assert.Equal("Acme", grid.Rows.Cast<DataGridViewRow>().Single().Cells[3].Value);

                // Voided tickets are listed when asked for, with a filter type but no text.
                Engine.ExtecuteSQLReturnResult("UPDATE Orders SET RecordDeleted = 1");
                Dialogs.Field<CheckBox>(batch, "voidCheckBox1").Checked = true;
                Dialogs.Field<TextBox>(batch, "searchCriteriaTxbx").Text = string.Empty;
                Dialogs.Field<Button>(batch, "searchButton").PerformClick();
                // The one deleted ticket is listed again.
                Assert.Single(grid.Rows.Cast<DataGridViewRow>());
                batch.Close();
            }
        }

        [Fact]
        public void ViewMediaListsTheTicketsPicturesAndTheMediaPrintAndMailHoldThem()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                Engine.ExtecuteSQLReturnResult("INSERT INTO OrderMedia (MediaName, OrderLineID, RecordDeleted) VALUES ('1_Cam_1_a.jpg', 2, 0), ('1_Cam_1_b.jpg', 2, 0)");
                OpenTicket(form);
                Click(form, "viewMediaToolStripMenuItem");
                // The media viewer docks in the main window and shows the ticket's number and its
                // pictures.
                string media = EDLibrary.MainDockManager.Contents.OfType<OrderMediaViewer>().Single().TextToDisplay;
                Assert.Matches(@"MEDIA OF TICKET No\. 1\s+1_Cam_1_a\.jpg\s+1_Cam_1_b\.jpg\s*$", media);
                // With the media tab open, printing the ticket includes the picture names.
                Assert.Matches(@"1_Cam_1_a\.jpg\s+1_Cam_1_b\.jpg", Printed(() => Click(form, "printOrderToolStripMenuItem"), 1).Single());

                // Brings the ticket's editor back to the front, as the command that mails the
                // media expects.
                EDLibrary.EditedOrdersCollections[0].ContentEditor.Show(EDLibrary.MainDockManager);
                string mail = Mailed(() => Click(form, "sendMedialByEmailToolStripMenuItem"), 1).Single();
                Assert.Contains("To: acme@example.test", mail);
                // The attached PDF lists the same pictures.
                Assert.Matches(@"MEDIA OF TICKET No\. 1\s+1_Cam_1_a\.jpg\s+1_Cam_1_b\.jpg", AttachedPdfText(mail));
            }
        }

        [Fact]
        public void WithTheMediaTabOpenPrintsAfterAPrintStillPrintTheSelectedTicket()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                OpenTicket(form);
                Click(form, "viewMediaToolStripMenuItem");
                TabPage ticket = (TabPage)EDLibrary.EditedOrdersCollections[0].ContentEditor.Parent;
                ((TabControl)ticket.Parent).SelectedTab = ticket;
                // The shipping notes template is set for this computer to the ticket report.
                AppSetting template = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty, null, null, null, TelreTia.Common.AppManagement.ManagerLibrary.ComputerNameInRealEnvironment);
                template.Value = Path.Combine(TestDatabase.Folder, "Recipts", "Ticket.mrt");
                template.Write();
                List<string> printed = Printed(() =>
                {
                    Click(form, "printOrderToolStripMenuItem");
                    Click(form, "printShippingNotesToolStripMenuItem");
                }, 2);
                // Both the ticket and the shipping note are expected to show ticket 1.
                Assert.All(printed, p => Assert.Contains("WEIGHT TICKET No. 1", p));
            }
        }

        [Fact]
        public void TheDailyTicketEmailSendsOneMailForEachCustomerWithTheirTicketsOfTheDay()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                FinishTicket(form, 2);
                // Tickets 1, 3 and 4 are for the first client and ticket 2 for the second.
                FinishTicket(form, 1);
                FinishTicket(form, 1);
                // The fourth ticket is another department's.
                Engine.ExtecuteSQLReturnResult("INSERT INTO Departments (Name, RefNo, CompanyID, RecordDeleted) VALUES ('Yard', 2, 1, 0)");
                Engine.ExtecuteSQLReturnResult("UPDATE Orders SET DepartmentID = 2 WHERE ID = 4");
                Engine.ExtecuteSQLReturnResult("UPDATE Departments SET GroupEmailType = " + (int)GroupEmailTypes.GroupByCustomer);
                // The department is reloaded, because the object held in memory doesn't see the
                // change the SQL made.
                BOLibrary.CurrentDepartment.Reload();
                Set("TicketTemplate", Path.Combine(TestDatabase.Folder, "Recipts", "Ticket.mrt"));
                // Grouped by customer, the three tickets of this department give one mail for each
                // of the two clients, both sent to the department.
                List<string> mails = Mailed(() => Tool(form, "E-mail today's tickets"), 2);
                Assert.All(mails, m => Assert.Contains("To: office@example.test", m));
                string acme = AttachedPdfText(mails.Single(m => m.Contains("Customer Ref No")  && m.Contains("Acme")));
                // The fourth ticket belongs to the other department, so the first client's PDF
                // holds tickets 1 and 3 only.
                Assert.Equal(new[] { "1", "3" }, Regex.Matches(acme, @"WEIGHT TICKET No\. (\d+)").Cast<Match>().Select(m => m.Groups[1].Value));
                Assert.DoesNotContain("Bolt", acme);
                Assert.Contains("WEIGHT TICKET No. 2", AttachedPdfText(mails.Single(m => m.Contains("Bolt"))));

                // Ungrouped, in one mail, with the face picture of the first ticket, in MediaPath
                // itself. Mono reads a picture by the path as the program joins it, with a
                // backslash, which MONO_IOMAP maps for the check that the file exists only.
                Engine.ExtecuteSQLReturnResult("UPDATE Departments SET GroupEmailType = " + (int)GroupEmailTypes.NoGrouping);
                BOLibrary.CurrentDepartment.Reload();
                // A new empty folder is used for the media, so no earlier picture is found.
                BOLibrary.MediaPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(BOLibrary.MediaPath);
                using (System.Drawing.Bitmap face = new System.Drawing.Bitmap(4, 4))
                {
                    face.Save(Path.Combine(BOLibrary.MediaPath, "face.png"));
                    // The second copy has a name with a backslash in it, the name the program
                    // joins, so the picture can be loaded.
                    face.Save(BOLibrary.MediaPath + "\\face.png");
                }
                Engine.ExtecuteSQLReturnResult("UPDATE Orders SET FaceImagePath = 'face.png' WHERE ID = 1");
                // Ungrouped, a single mail holds all three tickets of the department in order.
                Assert.Equal(new[] { "1", "2", "3" }, Regex.Matches(AttachedPdfText(Mailed(() => Tool(form, "E-mail today's tickets"), 1).Single()), @"WEIGHT TICKET No\. (\d+)")
                    .Cast<Match>().Select(m => m.Groups[1].Value));
            }
        }

        [Fact]
        public void AReportOfTodaysTicketsRendersToPdfWithTheirNumbersAndWeights()
        {
            using (MainForm form = Open())
            {
                FinishTicket(form, 1);
                FinishTicket(form, 2);
                // PerformButtonClick clicks the main part of the split button, not its drop-down.
                TicketTests.Member<ToolStripSplitButton>(form, "tsbReports").PerformButtonClick();
                ReportsViewer reports = Application.OpenForms.OfType<ReportsViewer>().Single();
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
                // The PDF is written to a new file in the temporary folder.
                reports.Controls.Find("txtFile", true)[0].Text = file;
                ((Button)reports.Controls.Find("btnPDF", true)[0]).PerformClick();
                reports.Close();
                string report = PdfText(file);
                // Each row shows the ticket number, vehicle, client, product and net weight.
                Assert.Matches(@"1\s+AB123\s+Acme\s+Sand\s+7,780", report);
                Assert.Matches(@"2\s+AB123\s+Bolt\s+Sand\s+8,000", report);
                // The totals are the two tickets, 15780 plus 15780 net, and 157.80 twice, which is
                // 315.60.
                Assert.Matches(@"Tickets: 2\s+Net: 31,560\s+Amount: 315\.60", report);
            }
        }
    }
}
