/*
 * Maps each editor to its table, parent scope, window name and caption, and builds that editor's
 * selector window. ObjectSelector fills in the current company or department as the parent when
 * none is given. It then puts a SelectorControl into a Content and loads the rows. SelectorControl
 * reads the table's rows that are not deleted, filtered by the parent's ID column, and binds them
 * to a read-only grid. Its toolbar is enabled according to the editor's permission. Add and edit
 * go through a RecordForm, except for orders, which go to the weighing screen or the edited-orders
 * collection. Delete flags the object and writes it. QuickSelectorControl holds a picked object
 * and raises an event when it changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Makes the selector window of an editor: a document listing the rows of the editor's table.
    /// </summary>
    public static class Selector
    {
        /// <summary>
        /// The table of each editor (its rows are objects of the table's business-object class),
        /// the parent that scopes it (Company: CompanyID column, Department: DepartmentID column, null: none),
        /// the window name (its persist string) and the caption.
        /// </summary>
        internal static readonly Dictionary<Editors, SelectorTable> Tables = new Dictionary<Editors, SelectorTable>
        {
            { Editors.Products, new SelectorTable("Products", typeof(Company), "Products", "Products") },
            { Editors.ProductGroups, new SelectorTable("ProductGroups", typeof(Company), "ProductGroups", "Product groups") },
            { Editors.ProductTypes, new SelectorTable("ProductTypes", typeof(Company), "ProductTypes", "Product types") },
            { Editors.Clients, new SelectorTable("Clients", typeof(Company), "Clients", "Clients") },
            { Editors.ClientGroups, new SelectorTable("ClientGroups", typeof(Company), "ClientGroups", "Client groups") },
            { Editors.CreditLimits, new SelectorTable("CreditLimits", typeof(Company), "CreditLimits", "Credit limits") },
            { Editors.PostalRegions, new SelectorTable("PostRegions", null, "PostRegions", "Post regions") },
            { Editors.TransportZones, new SelectorTable("TransportZones", typeof(Company), "TransportZones", "Transport zones") },
            { Editors.TransportRoutes, new SelectorTable("TransportRoutes", typeof(Company), "TransportRoutes", "Transport routes") },
            { Editors.Orders, new SelectorTable("Orders", typeof(Department), "OrdersView", "Orders") { Columns = OrderColumns } },
            { Editors.OrdersView, new SelectorTable("Orders", typeof(Department), "OrdersView", "Orders") { Columns = OrderColumns } },
            { Editors.UserProfiles, new SelectorTable("Profiles", null, "Profiles", "Profiles") },
            { Editors.Users, new SelectorTable("Users", null, "Users", "Users") },
            { Editors.ProfilePermissions, new SelectorTable("ProfilePermissions", null, "ProfilePermissions", "Permissions") },
            { Editors.Modules, new SelectorTable("Modules", null, "Modules", "Modules") },
            { Editors.CustomFields, new SelectorTable("CustomFields", typeof(Department), "CustomFields", "Custom fields") },
            { Editors.Invoice, new SelectorTable("Invoices", typeof(Department), "Invoices", "Invoices") },
            { Editors.SimpleInventory, new SelectorTable("SimpleInventory", typeof(Department), "SimpleInventory", "Inventory") },
            { Editors.Cashdrawers, new SelectorTable("CashDrawer", typeof(Department), "CashDrawers", "Cash drawers") },
            { Editors.CTCEditor, new SelectorTable("CTCApplications", typeof(Company), "CTCApplications", "CTC applications") },
            { Editors.Projects, new SelectorTable("Projects", typeof(Company), "Projects", "Projects") },
            { Editors.ProjectTypes, new SelectorTable("ProjectTypes", typeof(Company), "ProjectTypes", "Project types") },
            { Editors.VehiclePurchased, new SelectorTable("VehiclesPurchased", typeof(Company), "VehiclesPurchased", "Vehicles purchased") },
            { Editors.Storages, new SelectorTable("Storages", null, "StoragesView", "Storages") },
            { Editors.ExternalOrders, new SelectorTable("ExternalOrders", null, "ExternalOrders", "External orders") },
            { Editors.Units, new SelectorTable("Units", null, "Units", "Units") },
            { Editors.Companies, new SelectorTable("Companies", null, "Companies", "Companies") },
            { Editors.Departments, new SelectorTable("Departments", typeof(Company), "Departments", "Departments") },
            { Editors.PriceLists, new SelectorTable("PriceLists", typeof(Company), "PriceLists", "Price lists") },
            { Editors.VehicleGroups, new SelectorTable("VehicleGroups", typeof(Company), "VehicleGroups", "Vehicle groups") },
            { Editors.VehicleTypes, new SelectorTable("VehicleTypes", typeof(Company), "VehicleTypes", "Vehicle types") },
            { Editors.Vehicles, new SelectorTable("Vehicles", typeof(Company), "Vehicles", "Vehicles") },
            { Editors.Cards, new SelectorTable("Cards", typeof(Company), "CardsView", "Cards") },
            { Editors.ProductLimits, new SelectorTable("ProductLimits", typeof(Company), "ProductLimits", "Product limits") },
            { Editors.CheckIn, new SelectorTable("CheckIns", typeof(Department), "CheckIn", "Check-in") }
        };

        /// <summary>The orders' columns and their lines' net weight and amount.</summary>
        private const string OrderColumns = "*, (SELECT SUM(NetWeight) FROM OrderLines WHERE OrderID = Orders.ID AND RecordDeleted = 0) AS NetWeight, "
            + "(SELECT SUM(BaseAmount) FROM OrderLines WHERE OrderID = Orders.ID AND RecordDeleted = 0) AS Amount";

        /// <summary>
        /// A document window listing the editor's rows, for the parent (a Company or Department) or,
        /// when it is null, for the current company or department where the table has that column.
        /// </summary>
        public static Content ObjectSelector(Editors editor, object parentObject, bool readAll)
        {
            // An editor missing from Tables makes this lookup throw KeyNotFoundException.
            SelectorTable table = Tables[editor];
            // A default parent is used only when none was passed. Tables whose ParentType is null
            // stay unscoped.
            if (parentObject == null && table.ParentType == typeof(Company))
                parentObject = BOLibrary.CurrentCompany;
            else if (parentObject == null && table.ParentType == typeof(Department))
                parentObject = BOLibrary.CurrentDepartment;

            // Name is the window's persist string. Both the Orders and the OrdersView editors open
            // a window named "OrdersView".
            Content content = new Content { Name = table.Name, Text = table.Caption };
            // ParentObject must be set before the first load, because Reload derives the filter
            // column from it.
            SelectorControl selector = new SelectorControl(editor) { Dock = DockStyle.Fill, ParentObject = parentObject };
            content.Controls.Add(selector);
            // The first load runs on an empty grid, so the ID it tries to keep selected is 0.
            selector.RefreshFindObjects();
            return content;
        }
    }

    /// <summary>
    /// One entry of the selectors' map: the table of an editor and how its rows are scoped.
    /// </summary>
    internal class SelectorTable
    {
        public SelectorTable(string table, Type parentType, string name, string caption)
        {
            Table = table;
            ParentType = parentType;
            Name = name;
            Caption = caption;
        }

        public string Table { get; private set; }

        public Type ParentType { get; private set; }

        public string Name { get; private set; }

        public string Caption { get; private set; }

        /// <summary>The columns listed: all of the table's when null.</summary>
        public string Columns { get; set; }

        /// <summary>
        /// A new business object of the table.
        /// </summary>
        public PersistentObject NewObject()
        {
            // The object is created from the table name. Callers either fill it in as a new record
            // or load it with Read.
            return PersistentObject.Create(Table);
        }
    }

    /// <summary>
    /// The list of a table's rows inside a selector window, with add, edit and delete.
    /// </summary>
    public class SelectorControl : UserControl
    {
        /// <summary>
        /// Password is hidden alongside the bookkeeping columns, so it is never shown in the grid.
        /// </summary>
        private static readonly string[] HiddenColumns = { "RecordCreated", "RecordEdited", "RecordDeleted", "Password" };

        private readonly Editors m_Editor;
        private readonly SelectorTable m_Table;
        private readonly DataGridView m_Grid;
        private readonly ToolStripButton m_Add;
        private readonly ToolStripButton m_Edit;
        private readonly ToolStripButton m_Delete;
        /// <summary>
        /// m_Rows is replaced on every Reload. RecordForm receives it to decide which columns to
        /// edit.
        /// </summary>
        private DataTable m_Rows;

        public SelectorControl(Editors editor)
        {
            m_Editor = editor;
            m_Table = Selector.Tables[editor];

            m_Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersVisible = false
            };
            // The grid rebuilds its columns when it is bound, so visibility is applied again each
            // time binding completes.
            m_Grid.DataBindingComplete += delegate { ShowColumns(); };
            m_Grid.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
            {
                Type enumType;
                // An int cell whose column name is in RecordForm.EnumColumns is shown as its enum
                // member name. For example, a Permission value is shown by name, while other cells
                // keep their values.
                if (e.Value is int && RecordForm.EnumColumns.TryGetValue(m_Grid.Columns[e.ColumnIndex].DataPropertyName, out enumType))
                    e.Value = Enum.GetName(enumType, e.Value);
            };
            // A row index of -1 means a double-click on the header, which is ignored. A
            // double-click edits only when the Edit button is enabled.
            m_Grid.CellDoubleClick += delegate(object sender, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0 && m_Edit.Enabled) EditObject(); };

            ToolStrip tools = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            m_Add = new ToolStripButton("Add", null, delegate { AddObject(); }) { Name = "tsbAdd" };
            m_Edit = new ToolStripButton("Edit", null, delegate { EditObject(); }) { Name = "tsbEdit" };
            m_Delete = new ToolStripButton("Delete", null, delegate { DeleteObject(); }) { Name = "tsbDelete" };
            ToolStripButton refresh = new ToolStripButton("Refresh", null, delegate { RefreshFindObjects(); }) { Name = "tsbRefresh" };
            tools.Items.AddRange(new ToolStripItem[] { m_Add, m_Edit, m_Delete, new ToolStripSeparator(), refresh });

            Controls.Add(m_Grid);
            // The Fill grid is added before the tool strip. Docking lays out the later-added strip
            // first along its edge, and the grid fills what is left.
            Controls.Add(tools);
        }

        /// <summary>
        /// The company or department the rows belong to, or null.
        /// </summary>
        public object ParentObject { get; set; }

        public Editors Editor
        {
            get { return m_Editor; }
        }

        /// <summary>
        /// The rows shown: the table's rows not deleted, of the parent object when there is one.
        /// </summary>
        public DataTable Rows
        {
            get { return m_Rows; }
        }

        /// <summary>
        /// The ID of the selected row, or 0.
        /// </summary>
        public int SelectedID
        {
            get
            {
                DataGridViewRow row = m_Grid.CurrentRow;
                // The ID comes from the DataRowView bound to the current row. No current row, or
                // no bound item, gives 0.
                return row == null || row.DataBoundItem == null ? 0 : Convert.ToInt32(((DataRowView)row.DataBoundItem)["ID"]);
            }
        }

        /// <summary>
        /// Reads the rows again and shows them, keeping the selected row.
        /// </summary>
        public void RefreshFindObjects()
        {
            // The current ID is passed along so the same record is selected again after reloading.
            Reload(SelectedID);
        }

        private void Reload(int selectID)
        {
            // The filter column comes from ParentObject's runtime type, not from the table's
            // ParentType.
            string column = ParentColumn;
            // For example, Clients under the Company with ID 7 gives "SELECT * FROM [Clients]
            // WHERE RecordDeleted = 0 AND [CompanyID] = @ParentID ORDER BY ID" with @ParentID set
            // to 7. Orders select the extra NetWeight and Amount subquery columns instead of "*"
            // alone.
            string sql = "SELECT " + (m_Table.Columns ?? "*") + " FROM [" + m_Table.Table + "] WHERE RecordDeleted = 0";
            if (column != null)
                sql += " AND [" + column + "] = @ParentID";
            sql += " ORDER BY ID";
            m_Rows = column == null ? EDLibrary.ReadTable(sql) : EDLibrary.ReadTable(sql, "@ParentID", ((PersistentObject)ParentObject).ID);

            // Rebinding generates the grid columns again, so visibility is re-applied immediately.
            m_Grid.DataSource = m_Rows;
            ShowColumns();
            // The row matching selectID becomes current. The cell used is the first visible
            // column, because a hidden cell cannot be made current.
            foreach (DataGridViewRow row in m_Grid.Rows)
                if (Convert.ToInt32(((DataRowView)row.DataBoundItem)["ID"]) == selectID)
                    m_Grid.CurrentCell = row.Cells[m_Grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index];

            // Add is enabled for any access other than NoAccess. Edit needs FullControl or
            // ReadWrite, and Delete needs FullControl. The buttons are reset on every reload.
            Permissions permission = EDLibrary.GetPermission(m_Editor);
            m_Add.Enabled = permission != Permissions.NoAccess;
            m_Edit.Enabled = permission == Permissions.FullControl || permission == Permissions.ReadWrite;
            m_Delete.Enabled = permission == Permissions.FullControl;
        }

        /// <summary>
        /// Hides the bookkeeping columns and the parent's column.
        /// </summary>
        private void ShowColumns()
        {
            foreach (DataGridViewColumn gridColumn in m_Grid.Columns)
                gridColumn.Visible = Array.IndexOf(HiddenColumns, gridColumn.DataPropertyName) < 0 && gridColumn.DataPropertyName != ParentColumn;
            m_Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// The column holding the parent's ID, or null when the rows are not scoped.
        /// </summary>
        private string ParentColumn
        {
            get
            {
                // A Company scopes rows by CompanyID and a Department by DepartmentID. Any other
                // parent leaves the rows unscoped.
                if (ParentObject is Company)
                    return "CompanyID";
                if (ParentObject is Department)
                    return "DepartmentID";
                return null;
            }
        }

        public void AddObject()
        {
            PersistentObject obj = m_Table.NewObject();
            // A new order does not open a RecordForm. The main form starts a new weighing instead.
            if (obj is Order)
            {
                (EDLibrary.MainDockManager.FindForm() as Weighing_System.MainForm).AddNewWeighing();
                return;
            }
            string column = ParentColumn;
            if (column != null)
                obj[column].Value = ((PersistentObject)ParentObject).ID;
            if (new RecordForm(m_Table.Caption, m_Rows, obj, column).ShowDialog(this) == DialogResult.OK)
                Reload(obj.ID);
        }

        public void EditObject()
        {
            int id = SelectedID;
            if (id == 0)
                return;
            PersistentObject obj = m_Table.NewObject();
            // The object is read fresh by its ID rather than taken from the grid row.
            obj.Read(id);
            if (obj is Order)
                EDLibrary.EditedOrdersCollections.AddNewOrder((Order)obj);
            else if (new RecordForm(m_Table.Caption, m_Rows, obj, ParentColumn).ShowDialog(this) == DialogResult.OK)
            {
                // The current company and department that the program holds take the change too.
                foreach (PersistentObject current in new PersistentObject[] { BOLibrary.CurrentCompany, BOLibrary.CurrentDepartment })
                    if (current.GetType() == obj.GetType() && current.ID == id)
                        current.Reload();
                // The list is reloaded only after an OK result, and the edited row stays selected.
                Reload(obj.ID);
            }
        }

        public void DeleteObject()
        {
            int id = SelectedID;
            if (id == 0)
                return;
            // Anything other than a Yes answer leaves the record untouched.
            if (MessageBox.Show(this, "Delete the selected record?", m_Table.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            PersistentObject obj = m_Table.NewObject();
            obj.Read(id);
            // The object is flagged as deleted and written, and the list is then reloaded.
            obj.IsDeleted = true;
            obj.Write();
            RefreshFindObjects();
        }
    }

    /// <summary>
    /// A box that picks one object of an editor by typing or from its selector.
    /// </summary>
    public class QuickSelectorControl : UserControl
    {
        private object m_SelectedObject;

        public QuickSelectorControl()
        {
            // The mask colour defaults to yellow.
            MaskColor = Color.Yellow;
        }

        public event EventHandler SelectedObjectChanged;

        public bool AutoShowSelector { get; set; }

        public string Criteria { get; set; }

        public string DisplayMask { get; set; }

        public bool ErrorIconOnLeft { get; set; }

        public bool KeyPressDisabled { get; set; }

        public Color MaskColor { get; set; }

        public Mask Masked { get; set; }

        public int MaskedDecimalDigits { get; set; }

        public Editors ObjectType { get; set; }

        public object ParentObject { get; set; }

        /// <summary>
        /// The columns the typed text is matched against, as "Name:type,...".
        /// </summary>
        public string QuickFilterColumns { get; set; }

        public bool Required { get; set; }

        public IList SelectedObjects { get; set; }

        public ObjectSelectionTypes SelectionTypes { get; set; }

        public bool ShowOnlyRefNo { get; set; }

        public string TextColumn { get; set; }

        public object SelectedObject
        {
            get { return m_SelectedObject; }
            set
            {
                // The check compares references. Assigning the same instance raises no event,
                // while a different instance of the same record does.
                if (m_SelectedObject == value)
                    return;
                m_SelectedObject = value;
                if (SelectedObjectChanged != null)
                    SelectedObjectChanged(this, EventArgs.Empty);
            }
        }
    }
}
