/*
 * Lets a user find order tickets created within a date and time window and print the selected
 * ones. The search can be filtered by client, ticket number or vehicle registration, and can
 * include voided tickets. The search button builds a SQL SELECT in QueryBuilder, and ExecuteQuery
 * fills a DataTable that is bound to the grid. The print button reads the ID from the first column
 * of each selected row, reloads one shared Order object and passes it to
 * PrintOrderInStimulSoftFormat. The current department's business type decides whether the name
 * column is SupplierName or ClientName, both in the query and in the grid headers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.Editors.Forms
{
    public class batchPrintTicketsForm : Form
    {
        private Button searchButton;
        private Label startDateLabel;
        private Label endDateLabel;
        private DateTimePicker dateTimePicker1;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker3;
        private DateTimePicker dateTimePicker4;
        private GroupBox groupBox1;
        private Button printButton;
        private DataGridView dataGridView1;
        private WeighingSystemDataSet weighingSystemDataSet;
        private TelreTia.Common.Editors.WeighingSystemDataSetTableAdapters.OrdersTableAdapter ordersTableAdapter;
        /// <summary>
        /// One Order instance is reused for every printed row; each Read replaces its contents.
        /// </summary>
        private BusinessObjects.Order order = null;
        /// <summary>
        /// Created with the form. SqlDataAdapter.Fill opens and closes it around each search when
        /// it is closed.
        /// </summary>
        private System.Data.SqlClient.SqlConnection myConnection = new System.Data.SqlClient.SqlConnection(BusinessObjects.DBAccess.ConnectionString);
        private CheckBox voidCheckBox1;
        private TextBox searchCriteriaTxbx;
        private ComboBox criteriaDefbx;
        private Label criteriaLabel;
        /// <summary>
        /// Italic font for voided rows, created on first use and disposed with the form.
        /// </summary>
        private Font voidFont;

        public batchPrintTicketsForm()
        {
            InitializeComponent();
            
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            // Each bound is the date picker's date at the time picker's time, as ISO 8601 text
            // (yyyy-MM-ddTHH:mm:ss), which SQL Server reads alike whatever the culture.
            string startDate = (dateTimePicker1.Value.Date + dateTimePicker3.Value.TimeOfDay).ToString("s");
            // The end bound is built the same way, so a time picker set to 17:30 gives text ending
            // in T17:30:00. Both bounds are exclusive in the query, so a ticket created exactly at
            // either bound is not returned.
            string endDate = (dateTimePicker2.Value.Date + dateTimePicker4.Value.TimeOfDay).ToString("s");
            string searchCriteria = searchCriteriaTxbx.Text;
            string searchCriteriaDef = criteriaDefbx.Text;
            bool recordDeleted = voidCheckBox1.Checked;
            // If criteria text is entered but the combo box text matches no switch case,
            // QueryBuilder hands this null back and the Fill in ExecuteQuery fails into its catch.
            string query = null;
            
            //build query string
            query = QueryBuilder(query, searchCriteriaDef, searchCriteria, startDate, endDate, recordDeleted);
            ExecuteQuery(query, searchCriteria);
            
           
        }
        
        private void batchPrintTicketsForm_Load(object sender, EventArgs e)
        {
            
        }

        private string QueryBuilder(string query, string searchCriteriaDef, string searchCriteria, string startDate, string endDate, bool recordDeleted)
        {
            // Aggregate departments hold the other party in SupplierName, so "Client Name"
            // searches and shows that column instead of ClientName.
            if (TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment.BusinessType == TelreTia.Common.BusinessObjects.BusinessTypes.Aggregate)
            {
                if (recordDeleted == true && searchCriteriaDef != "" && searchCriteria != "")
                {
                    switch (searchCriteriaDef)
                    {
                        case "Client Name":
                            // LIKE with '%' on both sides is a substring match, so searching
                            // ticket number 12 also returns 112 and 120.
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND SupplierName LIKE '%' + @searchCriteria + '%'";
                            break;
                        case "Ticket Number":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND DepRunningNo LIKE '%' + @searchCriteria + '%'";
                            break;
                        case "Vehicle Reg No":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND VehicleRegNo LIKE '%' + @searchCriteria + '%'";
                            break;                           
                    }
                }
                else if (recordDeleted == false && searchCriteriaDef != "" && searchCriteria != "")
                {
                    // The same three criteria, limited to tickets that are not voided.
                    switch (searchCriteriaDef)
                    {
                        case "Client Name":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND SupplierName LIKE '%' + @searchCriteria + '%' AND RecordDeleted = 0";
                            break;
                        case "Ticket Number":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND DepRunningNo LIKE '%' + @searchCriteria + '%' AND RecordDeleted = 0";
                            break;
                        case "Vehicle Reg No":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND VehicleRegNo LIKE '%' + @searchCriteria + '%' AND RecordDeleted = 0";
                            break;
                    }
                }
                else if (recordDeleted == true)
                {
                    // No complete filter and voided tickets wanted, so only the date window applies.
                    query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                              "AND RecordCreated < '" + endDate + "'";
                }
                else
                {
                    // Default when no full criterion is given: the date window only, with voided
                    // tickets left out.
                    query = "SELECT ID, DepRunningNo, VehicleRegNo, SupplierName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "'  AND RecordDeleted = 0";
                }
            }
            else
            {
                // The same branches as above, using ClientName as the name column.
                if (recordDeleted == true && searchCriteriaDef != "" && searchCriteria != "")
                {
                    switch (searchCriteriaDef)
                    {
                        case "Client Name":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND ClientName LIKE '%' + @searchCriteria + '%'";
                            break;
                        case "Ticket Number":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND DepRunningNo LIKE '%' + @searchCriteria + '%'";
                            break;
                        case "Vehicle Reg No":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND VehicleRegNo LIKE '%' + @searchCriteria + '%'";
                            break;
                    }
                }
                else if (recordDeleted == false && searchCriteriaDef != "" && searchCriteria != "")
                {
                    switch (searchCriteriaDef)
                    {
                        case "Client Name":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND ClientName LIKE '%' + @searchCriteria + '%' AND RecordDeleted = 0";
                            break;
                        case "Ticket Number":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND DepRunningNo LIKE '%' + @searchCriteria + '%' AND RecordDeleted = 0";
                            break;
                        case "Vehicle Reg No":
                            query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "' AND VehicleRegNo LIKE '%' + @searchCriteria + '%' AND RecordDeleted = 0";
                            break;
                    }
                }
                else if (recordDeleted == true)
                {
                    // Voided tickets are included and no criterion is given, so only the date
                    // window filters.
                    query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                              "AND RecordCreated < '" + endDate + "'";
                }
                else
                {
                    query = "SELECT ID, DepRunningNo, VehicleRegNo, ClientName, RecordDeleted FROM ORDERS WHERE RecordCreated > '" + startDate + "'" +
                                "AND RecordCreated < '" + endDate + "'  AND RecordDeleted = 0";
                }
            }
            return query;
        }

        private void ExecuteQuery(string query, string searchCriteria)
        {
            try
            {
                System.Data.SqlClient.SqlDataAdapter dataAdapter =
                  new System.Data.SqlClient.SqlDataAdapter(query, myConnection);
                // The parameter is added whatever the query is; queries without @searchCriteria
                // simply ignore it, and a null text is sent as an empty string.
                dataAdapter.SelectCommand.Parameters.AddWithValue("@searchCriteria", searchCriteria ?? string.Empty);

                DataTable table = new DataTable();
                dataAdapter.Fill(table);
                // A new table replaces the previous results on each search.
                dataGridView1.DataSource = table;
                // Columns are addressed by position, following the SELECT order: ID, DepRunningNo,
                // VehicleRegNo, the name column, then RecordDeleted.
                dataGridView1.Columns[0].Width = 55;
                dataGridView1.Columns[1].HeaderText = "Ticket #";
                if (TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment.BusinessType == TelreTia.Common.BusinessObjects.BusinessTypes.Aggregate)
                    dataGridView1.Columns[3].HeaderText = "Seller";
                else
                    dataGridView1.Columns[3].HeaderText = "Customer";
            }
            catch
            {
                // Any failure in the query, fill or column setup ends here with a generic message
                // and no detail.
                MessageBox.Show("Error");
            }
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            // Nothing has been searched yet, so there is nothing to print.
            if (dataGridView1.DataSource == null) return;
            order = new TelreTia.Common.BusinessObjects.Order();
            int ID;
            int rowCount = ((DataTable)dataGridView1.DataSource).Rows.Count;
            int selectedRows = dataGridView1.Rows.GetRowCount(DataGridViewElementStates.Selected);
            if (selectedRows >0)
            {
                // Walks the bound table's rows by index. Because the grid selects full rows,
                // testing the first cell tells whether the row is selected.
                for (int i = 0; i < rowCount; i++)
                {
                    if (dataGridView1.Rows[i].Cells[0].Selected == true)
                    {
                        // Column 0 is the order ID from the SELECT, and Read reloads the shared
                        // order before each print.
                        ID = System.Convert.ToInt32(dataGridView1.Rows[i].Cells[0].Value);
                        order.Read(ID);
                        PrintOrderInStimulSoftFormat(order, true, false, "recipt");
                    }
                }
            }
            
        }

        private void PrintOrderInStimulSoftFormat(TelreTia.Common.BusinessObjects.Order order, bool printReceipt, bool sendEmail, string ticketType)
        {
            try
            {
                try
                {
                    // The finally below restores the default cursor however this block exits,
                    // including after a caught error.
                    Cursor = Cursors.WaitCursor;
                    TelreTia.Common.BusinessObjects.AppSetting path = TelreTia.Common.Settings.SetLibrary.GetAppSetting(TelreTia.Common.BusinessObjects.AppSettingsItems.TicketTemplatePath);
                    TelreTia.Common.BusinessObjects.AppSetting printer = TelreTia.Common.Settings.SetLibrary.GetAppSetting(TelreTia.Common.BusinessObjects.AppSettingsItems.PrinterName);
                    // The copy count comes from the TicketCopies setting looked up for the order's
                    // department.
                    TelreTia.Common.BusinessObjects.AppSetting copies = TelreTia.Common.BusinessObjects.DBAccess.GetAppSetting("TicketCopies", 1, null, order.Department, null);

                    TelreTia.Common.BusinessObjects.Department UseDepart = TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment;
                    TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment = order.Department;
                    TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment = UseDepart;
                    // Prints only when the order lines allow it and one of two things holds: some
                    // linked client, supplier or haulier with a non-zero ID has PrintTicket set,
                    // or the order has no linked party at all.
                    if (((order.Client.PrintTicket && order.Client.ID != 0) || (order.Supplier.PrintTicket && order.Supplier.ID != 0)
                        || (order.Haulier.PrintTicket && order.Haulier.ID != 0) || (order.Client.ID == 0 && order.Supplier.ID == 0 && order.Haulier.ID == 0)) & order.Lines.PrintTicket)
                    {
                        OrderTicketViewer tf = new OrderTicketViewer();
                        // The viewer is marked registered when the license manager reports at
                        // least one purchase.
                        tf.Registered = TelreTia.Common.AppManagement.ManagerLibrary.LicenseManagerEx.Purchased > 0;
                        tf.Order = order; tf.Printer = printer.Value; tf.MustPrint = printReceipt;
                        // Convert.ToInt16 throws on a non-numeric copies value, and the catch
                        // below shows that message.
                        tf.TicketTemplatePath = path.Value; tf.Copies = Convert.ToInt16(copies.Value);
                        // The window title is the order ID in brackets followed by the vehicle
                        // registration, such as [42] AB12.
                        tf.Text = tf.TabText = "[" + order.ID + "] " + order.VehicleRegNo;
                        // The viewer is shown in the main dock manager and closed straight away;
                        // MustPrint passes printReceipt on to it.
                        tf.Show(EDLibrary.MainDockManager);
                        tf.Close();
                    }
                }
                catch (Exception ex)
                {
                    // An error for one order is reported here, and the calling loop goes on to the
                    // next selected row.
                    MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally { Cursor = Cursors.Default; }

        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The highlight reads the check box at paint time, so ticking or clearing it after a
            // search changes later repaints without a new search.
            if (voidCheckBox1.Checked == true)
            {
                // Reads the RecordDeleted column by name, which every query selects.
                if (((Boolean)dataGridView1.Rows[e.RowIndex].Cells["RecordDeleted"].Value) == true)
                {
                    e.CellStyle.BackColor = Color.Red;
                    // The italic font is built once from the first formatted cell's font and
                    // shared by later rows; Dispose releases it.
                    e.CellStyle.Font = voidFont ?? (voidFont = new Font(e.CellStyle.Font, FontStyle.Italic));
                }
            }
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Releases the cached italic font, which is not held in components.
            if (disposing && voidFont != null)
                voidFont.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The criteria combo box lists exactly the three strings that QueryBuilder's switches
        /// match, and it also accepts typed text. The grid is read-only with full-row selection,
        /// which the print loop's first-cell check relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.searchButton = new System.Windows.Forms.Button();
            this.startDateLabel = new System.Windows.Forms.Label();
            this.endDateLabel = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker4 = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.criteriaDefbx = new System.Windows.Forms.ComboBox();
            this.criteriaLabel = new System.Windows.Forms.Label();
            this.searchCriteriaTxbx = new System.Windows.Forms.TextBox();
            this.voidCheckBox1 = new System.Windows.Forms.CheckBox();
            this.printButton = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // searchButton
            // 
            this.searchButton.Location = new System.Drawing.Point(141, 101);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(83, 23);
            this.searchButton.TabIndex = 0;
            this.searchButton.Text = "SEARCH";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
            // 
            // startDateLabel
            // 
            this.startDateLabel.AutoSize = true;
            this.startDateLabel.Location = new System.Drawing.Point(10, 25);
            this.startDateLabel.Name = "startDateLabel";
            this.startDateLabel.Size = new System.Drawing.Size(29, 13);
            this.startDateLabel.TabIndex = 2;
            this.startDateLabel.Text = "Start";
            // 
            // endDateLabel
            // 
            this.endDateLabel.AutoSize = true;
            this.endDateLabel.Location = new System.Drawing.Point(251, 25);
            this.endDateLabel.Name = "endDateLabel";
            this.endDateLabel.Size = new System.Drawing.Size(26, 13);
            this.endDateLabel.TabIndex = 3;
            this.endDateLabel.Text = "End";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(45, 19);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker1.TabIndex = 6;
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(283, 19);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker2.TabIndex = 7;
            // 
            // dateTimePicker3
            // 
            this.dateTimePicker3.CustomFormat = "HH:mm";
            this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker3.Location = new System.Drawing.Point(45, 45);
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.ShowUpDown = true;
            this.dateTimePicker3.Size = new System.Drawing.Size(93, 20);
            this.dateTimePicker3.TabIndex = 8;
            // 
            // dateTimePicker4
            // 
            this.dateTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker4.Location = new System.Drawing.Point(283, 45);
            this.dateTimePicker4.Name = "dateTimePicker4";
            this.dateTimePicker4.ShowUpDown = true;
            this.dateTimePicker4.Size = new System.Drawing.Size(93, 20);
            this.dateTimePicker4.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.criteriaDefbx);
            this.groupBox1.Controls.Add(this.criteriaLabel);
            this.groupBox1.Controls.Add(this.searchCriteriaTxbx);
            this.groupBox1.Controls.Add(this.voidCheckBox1);
            this.groupBox1.Controls.Add(this.printButton);
            this.groupBox1.Controls.Add(this.startDateLabel);
            this.groupBox1.Controls.Add(this.dateTimePicker4);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Controls.Add(this.dateTimePicker3);
            this.groupBox1.Controls.Add(this.endDateLabel);
            this.groupBox1.Controls.Add(this.dateTimePicker2);
            this.groupBox1.Controls.Add(this.searchButton);
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(516, 132);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search Tickets";
            // 
            // criteriaDefbx
            // 
            this.criteriaDefbx.FormattingEnabled = true;
            this.criteriaDefbx.Items.AddRange(new object[] {
            "Client Name",
            "Ticket Number",
            "Vehicle Reg No"});
            this.criteriaDefbx.Location = new System.Drawing.Point(389, 75);
            this.criteriaDefbx.Name = "criteriaDefbx";
            this.criteriaDefbx.Size = new System.Drawing.Size(121, 21);
            this.criteriaDefbx.TabIndex = 14;
            // 
            // criteriaLabel
            // 
            this.criteriaLabel.AutoSize = true;
            this.criteriaLabel.Location = new System.Drawing.Point(391, 52);
            this.criteriaLabel.Name = "criteriaLabel";
            this.criteriaLabel.Size = new System.Drawing.Size(119, 13);
            this.criteriaLabel.TabIndex = 13;
            this.criteriaLabel.Text = "Search Criteria Defined:";
            // 
            // searchCriteriaTxbx
            // 
            this.searchCriteriaTxbx.ForeColor = System.Drawing.SystemColors.WindowText;
            this.searchCriteriaTxbx.Location = new System.Drawing.Point(141, 75);
            this.searchCriteriaTxbx.Name = "searchCriteriaTxbx";
            this.searchCriteriaTxbx.Size = new System.Drawing.Size(245, 20);
            this.searchCriteriaTxbx.TabIndex = 12;
            // 
            // voidCheckBox1
            // 
            this.voidCheckBox1.AutoSize = true;
            this.voidCheckBox1.Location = new System.Drawing.Point(11, 75);
            this.voidCheckBox1.Name = "voidCheckBox1";
            this.voidCheckBox1.Size = new System.Drawing.Size(127, 17);
            this.voidCheckBox1.TabIndex = 11;
            this.voidCheckBox1.Text = "Show Voided Tickets";
            this.voidCheckBox1.UseVisualStyleBackColor = true;
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(311, 101);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(75, 23);
            this.printButton.TabIndex = 10;
            this.printButton.Text = "PRINT";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllHeaders;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SunkenVertical;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(2, 132);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(516, 227);
            this.dataGridView1.TabIndex = 12;
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            // 
            // batchPrintTicketsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ClientSize = new System.Drawing.Size(519, 361);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "batchPrintTicketsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Batch Print Tickets";
            this.Load += new System.EventHandler(this.batchPrintTicketsForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
