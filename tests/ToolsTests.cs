/*
 * Exercises the tools menu of the main window against a freshly prepared database: CSV import of
 * customers, vehicles, products and sellers, the SQL query analyzer, ticket export, inventory and
 * web reports. Import and export run through RunDialog, which fills the modal tool dialog, clicks
 * its OK button and then reads the result text shown on the same dialog. The product and seller
 * readers are also called directly through ImportFormatReader. Each test checks both what the
 * window shows and what reached the tables or files.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using Xunit;

namespace Weighing_System.Tests
{
    /// <summary>
    /// The tools of the main window: data import and export, the SQL query analyzer, inventory and web reports.
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// A new name per call keeps the CSV files of different tests from colliding; the files are
        /// left in the temp folder.
        /// </summary>
        private static string CsvFile(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Plays the user at a modal tool dialog that the menu item opens: sets the controls of those
        /// names, clicks btnOK, then closes the dialog.
        /// </summary>
        private static void RunDialog(MainForm form, string menuItem, Action<Form> fill, Action<Form> done)
        {
            // The callback runs for each modal form. Message boxes get OK. The first other form is
            // filled, a click on btnOK is posted and None keeps it open. After that click, a later
            // call for a non-message-box form passes it to done and cancels it.
            bool clicked = false;
            Dialogs.Answer(() => Dialogs.Field<ToolStripMenuItem>(form, menuItem).PerformClick(), dialog =>
            {
                if (Dialogs.IsMessageBox(dialog))
                    return DialogResult.OK;
                if (clicked)
                {
                    done(dialog);
                    return DialogResult.Cancel;
                }
                clicked = true;
                fill(dialog);
                // BeginInvoke posts the click, so it runs after the callback returns and the
                // dialog's message loop handles it.
                dialog.BeginInvoke(new Action(((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick));
                return DialogResult.None;
            });
        }

        private static string Import(MainForm form, ImportType type, string file)
        {
            string result = null;
            RunDialog(form, "dataImportToolStripMenuItem", dialog =>
            {
                ((ComboBox)dialog.Controls.Find("cmbType", true)[0]).SelectedItem = type.ToString();
                dialog.Controls.Find("txtFile", true)[0].Text = file;
            }, dialog => result = dialog.Controls.Find("txtResult", true)[0].Text);
            return result;
        }

        [Fact]
        public void ImportOfCustomersWritesTheGoodLinesAndNamesTheBadOne()
        {
            TestDatabase.Prepare();
            string file = CsvFile(
                "Name,Address1,Address2,PostCode,PostOffice,State,Tel1,Tel2,Fax1,Fax2,Email,Web,TaxExempt,VATPercent,Contact1,Contact1Phone,Contact2,Contact2Phone,Remarks",
                "Acme Recycling,1 Main St,,33101,Miami,FL,555-0100,,,,info@acme.test,,yes,7,John Smith,555-0101,,,Good customer",
                "\"Baker, Sons\",2 Oak Ave,Suite 3,,Tampa,FL,555-0200,,,,,,no,6.5,,,,,",
                "Carter Metals,3 Pine Rd,,,Orlando,FL,555-0300,,,,,,,,Ann Marie Lee,555-0301,Bob Ray,555-0302,",
                "Delta Scrap,4 Elm St,,,Naples,FL,555-0400,,,,,,no,seven,,,,,");
            using (MainForm form = MainWindowTests.Open(1))
            {
                string result = Import(form, ImportType.Customer, file);

                Assert.StartsWith("3 record(s) imported, 1 failed.", result);
                Assert.Contains("5|Delta Scrap,4 Elm St", result);
                Assert.Contains("'VATPercent': Error Converting 'seven'", result);
                Dialogs.Field<ToolStripMenuItem>(form, "clientsToolStripMenuItem").PerformClick();
                DataTable clients = EDLibrary.MainDockManager.Contents.OfType<Content>().SelectMany(c => c.Controls.OfType<SelectorControl>()).Single(s => s.Editor == Editors.Clients).Rows;
                // The quoted name stays one field, 'Baker, Sons'.
                Assert.Equal(new[] { "Acme Recycling", "Baker, Sons", "Carter Metals" }, clients.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            }
            Client acme = new Client();
            acme.Read(1);
            Assert.True(acme.TaxExempt);
            Assert.Equal(7m, acme.VATPercent);
            Assert.Equal("Good customer", acme.Remarks);
            // Imported customers land in client group 1.
            Assert.Equal(1, acme.ClientGroup.ID);
            // Contact names split into first name and surname, and 'Ann Marie Lee' keeps only Ann
            // and Lee. The client IDs are 1 and 3 because Baker, Sons has no contacts.
            Assert.Equal(new[] { "1 John Smith 555-0101", "3 Ann Lee 555-0301", "3 Bob Ray 555-0302" }, EDLibrary.ReadTable("SELECT * FROM ClientContacts ORDER BY ID").Rows.Cast<DataRow>()
                .Select(r => r["ClientID"] + " " + r["Name"] + " " + r["SurName"] + " " + r["Tel1"]));
            // The rejected lines are written to their own file after the header, exactly as read.
            Assert.Equal(new[] { "Name,Address1,Address2,PostCode,PostOffice,State,Tel1,Tel2,Fax1,Fax2,Email,Web,TaxExempt,VATPercent,Contact1,Contact1Phone,Contact2,Contact2Phone,Remarks", "Delta Scrap,4 Elm St,,,Naples,FL,555-0400,,,,,,no,seven,,,,," },
                File.ReadAllLines(ImportFormatReader.FailedImportsFilePath));
        }

        [Fact]
        public void ImportOfVehiclesWritesTheirTareWeights()
        {
            TestDatabase.Prepare();
            // A two-digit date 01/15/20 is read as 2020-01-15. An empty TareDate becomes
            // 1965-01-01. ClientId 99 can't be written, and that row is reported as a SQL write
            // error.
            string file = CsvFile(
                "RegNo,Name,ClientId,State,Year,Make,Model,Color,Remarks,TareWeight,TareDate",
                "ABC123,Truck 1,,FL,2010,Volvo,FH,Red,,12500,01/15/20",
                "XYZ789,Truck 2,,FL,2015,Mack,Anthem,Blue,Spare,14200.5,",
                "QQQ000,Truck 3,99,FL,2016,Mack,Anthem,Blue,,9000,01/15/20");
            using (MainForm form = MainWindowTests.Open(1))
            {
                string result = Import(form, ImportType.Vehicle, file);

                Assert.StartsWith("2 record(s) imported, 1 failed.", result);
                Assert.Contains("SQL WRITE ERROR | QQQ000,Truck 3,99,", result);
            }
            Assert.Equal(new[] { "ABC123 Truck 1 12500 2020-01-15 Tare Weight", "XYZ789 Truck 2 14200.5 1965-01-01 Tare Weight" }, EDLibrary.ReadTable(
                "SELECT v.RegNo, v.Name, w.TaraWeight, w.TaraDate, w.Remarks FROM Vehicles v JOIN VehicleWeights w ON w.VehicleID = v.ID ORDER BY v.ID").Rows.Cast<DataRow>()
                .Select(r => r["RegNo"] + " " + r["Name"] + " " + ((decimal)r["TaraWeight"]).ToString("0.####") + " " + ((DateTime)r["TaraDate"]).ToString("yyyy-MM-dd") + " " + r["Remarks"]));
            // Both written vehicles are in vehicle group 1.
            Assert.Equal(2, DBAccess.GetCount("Vehicles", "VehicleGroupID = 1 AND RecordDeleted = 0"));
        }

        [Fact]
        public void ProductAndSellerLayoutsReadTheirColumnsThroughTheConverters()
        {
            TestDatabase.Prepare();
            BOLibrary.CurrentCompany = new Company();
            BOLibrary.CurrentCompany.Read(1);
            Unit tons = new Unit();
            tons["Name"].Value = "t";
            tons.Write();
            Directory.CreateDirectory(ImportFormatReader.ImportDirectory);

            // Sand refers to the new unit by its ID, and Gravel leaves its unit empty. Rock names
            // unit 99, which fails and goes to the errors file.
            IImportFormatReader products = ImportFormatReader.ImportReader(ImportFormat.CSV, ImportType.Product, CsvFile(
                "Name,Unit,UnitPrice,VATPercent,QBCOGSAccount,QBIncomeAccount,QBAssetAccount,Remarks,InventoryAmount,CostUnitPrice",
                "Sand," + tons.ID + ",12.5,7,,,,fine,100,8",
                "Gravel,,10,7,,,,,,",
                "Rock,99,1,1,,,,,,"));
            Assert.Equal(2, products.Import().Count);
            Assert.Equal(1, products.FailedRecords);
            Assert.Contains("Rock,99", File.ReadAllText(ImportFormatReader.ErrorsFilePath));
            // Decimals are formatted with '0.####' so 12.5000 compares as 12.5. Gravel's empty
            // unit, amount and cost come back as empty, 0 and 0, and both get product group 1,
            // type 1 and direction 3.
            Assert.Equal(new[] { "Sand " + tons.ID + " 12.5 100 8 fine 1 1 3", "Gravel  10 0 0  1 1 3" }, EDLibrary.ReadTable("SELECT * FROM Products ORDER BY ID").Rows.Cast<DataRow>()
                .Select(r => string.Join(" ", new[] { "Name", "UnitID", "UnitPrice", "InventoryAmount", "CostUnitPrice", "Remarks", "ProductGroupID", "ProductTypeID", "Direction" }
                    .Select(c => r[c] is decimal ? ((decimal)r[c]).ToString("0.####") : Convert.ToString(r[c])))));

            // TaxExempt is given as TRUE and IDExpiration is left empty.
            IImportFormatReader sellers = ImportFormatReader.ImportReader(ImportFormat.CSV, ImportType.Seller, CsvFile(
                "Name,Address1,Address2,PostCode,PostOffice,State,Tel1,Tel2,Fax1,Fax2,Email,Web,TaxExempt,VATPercent,DLNbr,DL,DateOfBirth,Employeer,EmployeerPhone,Height,Weight,EyeColor,HairColor,Marks,Sex,Race,FirstName,MiddleName,LastName,Remarks,IDExpiration",
                "Ed Young,5 Bay Rd,,,Miami,FL,,,,,,,TRUE,0,D123,FL,1980-05-17,Yard Inc,555-0500,6ft,180,brown,black,,M,W,Ed,J,Young,walk-in,"));
            // Turned back to text, as for the reject file, it keeps every column in its place.
            Assert.Contains("Yard Inc,555-0500,6ft,180,", Assert.Single(sellers.Import()).ToString());
            Assert.Equal(0, sellers.FailedRecords);
            Client seller = new Client();
            seller.Read(1);
            // A seller row is written as a Client of type Certified. The empty IDExpiration reads
            // back as DateTime.MinValue.
            Assert.Equal(ClientType.Certified, seller.ClientType);
            Assert.True(seller.TaxExempt);
            Assert.Equal(new DateTime(1980, 5, 17), seller.DateOfBirth);
            Assert.Equal(DateTime.MinValue, seller.IDExpiration);
            Assert.Equal("D123 555-0500 Young walk-in", seller.DriversLicenseNbr + " " + seller.EmployeerPhone + " " + seller.LastName + " " + seller.Remarks);
        }

        [Fact]
        public void SqlQueryAnalyzerShowsTheRowsTheCountAffectedOrTheServersError()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Dialogs.Field<ToolStripMenuItem>(form, "sqlQueryAnalyserToolStripMenuItem").PerformClick();
                SqlQueryAnalyzer analyzer = EDLibrary.MainDockManager.Contents.OfType<SqlQueryAnalyzer>().Single();
                // Each run puts the query in the box, clicks Execute and returns the message
                // label's text.
                Func<string, string> run = sql =>
                {
                    analyzer.Controls.Find("txtQuery", true)[0].Text = sql;
                    analyzer.Controls.OfType<ToolStrip>().Single().Items["tsbExecute"].PerformClick();
                    return analyzer.Controls.Find("lblMessage", true)[0].Text;
                };

                // A write reports rows affected, while a select reports rows returned and binds
                // them to the grid.
                Assert.Equal("1 row(s) affected", run("INSERT INTO Clients (Name, RecordDeleted) VALUES ('Acme', 0)"));
                Assert.Equal("1 row(s)", run("SELECT Name FROM Clients"));
                Assert.Equal("Acme", ((DataTable)((DataGridView)analyzer.Controls.Find("grdRows", true)[0]).DataSource).Rows[0]["Name"]);
                // A server error is shown in the message and clears the grid's data source.
                Assert.Contains("Invalid object name 'Clientz'.", run("SELECT Name FROM Clientz"));
                Assert.Null(((DataGridView)analyzer.Controls.Find("grdRows", true)[0]).DataSource);
            }
        }

        [Fact]
        public void DataExportWritesTheTicketLinesOfTheDateRangeToTheChosenFile()
        {
            TestDatabase.Prepare();
            Department main = new Department();
            main.Read(1);
            Department yard = new Department { Name = "Yard", Company = main.Company };
            yard.Write();
            Client acme = new Client { Name = "Acme, Inc" };
            acme.Write();
            // Each call writes one finished order for client Acme, Inc and the given number of
            // lines, line i with net weight 1000 × i.
            Action<Department, string, DateTime, bool, int> ticket = (department, regNo, finished, deleted, lines) =>
            {
                Order order = new Order { Department = department, Client = acme, VehicleRegNo = regNo, Status = OrderStatuses.Finished, Finish_DateTime = finished, IsDeleted = deleted };
                order.Write();
                for (int i = 1; i <= lines; i++)
                {
                    OrderLine line = new OrderLine { Order = order };
                    line["NetWeight"].Value = 1000m * i;
                    line.Write();
                }
            };
            // Only the first order should be exported. The second finished in 2020, outside the
            // date range; the third is deleted; the fourth belongs to another department.
            ticket(main, "ABC123", DateTime.Now, false, 2);
            ticket(main, "OLD1", new DateTime(2020, 1, 1), false, 1);
            ticket(main, "DEL1", DateTime.Now, true, 1);
            ticket(yard, "YARD1", DateTime.Now, false, 1);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");

            using (MainForm form = MainWindowTests.Open(1))
            {
                string result = null;
                // Only the target file is filled in; the result label is read back from the same
                // dialog.
                RunDialog(form, "dataExportToolStripMenuItem", dialog => dialog.Controls.Find("txtFile", true)[0].Text = file, dialog => result = dialog.Controls.Find("lblResult", true)[0].Text);
                Assert.Equal("2 ticket line(s) exported to " + file, result);
            }
            string[] rows = File.ReadAllLines(file);
            string[] header = rows[0].Split(',');
            // One header row plus the two lines of the ABC123 ticket.
            Assert.Equal(3, rows.Length);
            foreach (string row in rows.Skip(1))
            {
                Assert.Contains(",ABC123,", row);
                Assert.Contains(",\"Acme, Inc\",", row);
            }
            // The quoted client name is replaced first so splitting on commas keeps the columns
            // aligned with the header. Weights are written with four decimals.
            Assert.Equal(new[] { "1000.0000", "2000.0000" }, rows.Skip(1).Select(r => r.Replace("\"Acme, Inc\"", "Acme").Split(',')[Array.IndexOf(header, "OrderLineNetWeight")]));
        }

        [Fact]
        public void InventoryOpensTheAdvancedWindowOrTheSimpleList()
        {
            TestDatabase.Prepare();
            // UseInventory is enabled for department 1. SS_Inventory is stored for user 1, and the
            // window size asserted below comes from it.
            Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, DepartmentID, RecordDeleted) VALUES ('UseInventory', '1', 1, 0)");
            Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, UserID, RecordDeleted) VALUES ('SS_Inventory', '700,300', 1, 0)");
            using (MainForm form = MainWindowTests.Open(1))
            {
                Dialogs.Field<ToolStripButton>(form, "tsbShowInventory").PerformClick();
                InventoryDefinition inventory = EDLibrary.MainDockManager.Contents.OfType<InventoryDefinition>().Single();
                // The advanced inventory opens floating at the asserted size and lists products.
                Assert.Equal(DockState.Float, inventory.VisibleState);
                Assert.Equal(new Size(716, 339), inventory.Size);
                Assert.Equal(Editors.Products, inventory.Controls.OfType<SelectorControl>().Single().Editor);

                // With UseInventory off, the button opens the simple inventory list, and the
                // advanced menu item shows a single warning.
                EDLibrary.UseInventory = false;
                Dialogs.Field<ToolStripButton>(form, "tsbShowInventory").PerformClick();
                Assert.Single(EDLibrary.MainDockManager.Contents.OfType<Content>().SelectMany(c => c.Controls.OfType<SelectorControl>()), s => s.Editor == Editors.SimpleInventory);
                Assert.Equal(new[] { "Advanced Inventory is not enabled on your system." },
                    Dialogs.Answer(() => Dialogs.Field<ToolStripMenuItem>(form, "advancedInventoryToolStripMenuItem").PerformClick(), f => DialogResult.OK));
            }
        }

        [Fact]
        public void WebReportsWarnsUntilTheCompanyHasAReportsAddress()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                ToolStripMenuItem webReports = Dialogs.Field<ToolStripMenuItem>(form, "tsbWebReports");
                // With no ReportsURL saved for the company, the menu item only shows a warning.
                Assert.Equal(new[] { Properties.Resources.PleaseCheckReportsURLSettings }, Dialogs.Answer(webReports.PerformClick, f => DialogResult.OK));

                Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, CompanyID, RecordDeleted) VALUES ('ReportsURL', 'http://127.0.0.1:1/reports', 1, 0)");
                // The settings are reloaded so the newly inserted ReportsURL is read, after which
                // the warning no longer appears.
                AppLibrary.SetApplicationSettings();
                Assert.DoesNotContain(Properties.Resources.PleaseCheckReportsURLSettings, Dialogs.Answer(webReports.PerformClick, f => DialogResult.OK));
            }
        }
    }
}
