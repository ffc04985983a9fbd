/*
 * Builds the editor for one order. OrderEditorControl binds combo boxes, text boxes and check
 * boxes to the order's columns through each control's Name, and shows the lines in a grid that is
 * edited through the line tools above it. Edits go straight into the order object and mark it
 * dirty; only SaveObject, CloseOrder and UnCloseOrder write it. m_Loading is set whenever the code
 * itself fills controls, so the change handlers that fire then write nothing back. OrderEditorForm
 * hosts the control and asks to save on close, and OrderEditorDockForm lists the open windows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Controller;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// One open order: its editor control and the window that holds it.
    /// </summary>
    public class MainOrderEditor
    {
        public OrderEditorControl EditorControl { get; internal set; }

        public Order EditedOrder { get; internal set; }

        public OrderEditorForm ContentEditor { get; internal set; }
    }

    /// <summary>
    /// The control that edits an order (weighing ticket): its parties, vehicle, project, notes and
    /// custom fields, and its lines, weighed on the chosen scale. A finished order is read-only.
    /// Each input is named after the order's or line's column it edits.
    /// </summary>
    public class OrderEditorControl : UserControl
    {
        private readonly EditedOrdersCollection m_Owner;
        private readonly Order m_Order;
        private readonly Label m_Title = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly TableLayoutPanel m_Fields = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4 };
        private readonly FlowLayoutPanel m_LineTools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        /// <summary>
        /// The grid only displays; lines are changed through the line tools, never in the cells.
        /// The format 0.#### shows up to four decimals without trailing zeros, so 12.5000 shows as
        /// 12.5.
        /// </summary>
        private readonly DataGridView m_Grid = new DataGridView { Name = "Lines", Dock = DockStyle.Fill, ReadOnly = true, DefaultCellStyle = { Format = "0.####" }, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        /// <summary>
        /// Every list that is bound to a company table, m_Product included; LoadObject fills each
        /// one from the SELECT kept in its Tag.
        /// </summary>
        private readonly List<ComboBox> m_Lists = new List<ComboBox>();
        /// <summary>
        /// Keyed by column name; it holds the order's text boxes and also the line inputs M3stk and
        /// UnitPrice, which ShowObject tells apart by their parent panel.
        /// </summary>
        private readonly Dictionary<string, TextBox> m_Texts = new Dictionary<string, TextBox>();
        private readonly List<CheckBox> m_Checks = new List<CheckBox>();
        private readonly ComboBox m_Product;
        private readonly ComboBox m_Scales = new ComboBox { Name = "cmbScale", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private readonly CheckBox m_Finish = new CheckBox { Name = "chkFinished", Text = "Finished", AutoSize = true };
        /// <summary>
        /// The lines that are not deleted, in grid row order, so a grid row index maps straight to
        /// a line; ShowLines rebuilds it together with the grid.
        /// </summary>
        private List<OrderLine> m_Shown = new List<OrderLine>();
        private bool m_Loading;
        /// <summary>
        /// Set by ShowObject from the saved status; SaveObject and CloseOrder return at once while
        /// it is true.
        /// </summary>
        private bool m_ReadOnly;

        internal OrderEditorControl(EditedOrdersCollection owner, Order order)
        {
            m_Owner = owner;
            m_Order = order;
            EditedObject = order;

            AddList("Customer", "ClientID", "Clients", "Name");
            AddList("Seller", "SupplierID", "Clients", "Name");
            AddList("Haulier", "HaulierID", "Clients", "Name");
            AddList("Vehicle", "VehicleID", "Vehicles", "RegNo");
            AddText("Registration no.", "VehicleRegNo");
            AddList("Project", "ProjectID", "Projects", "Name");
            AddText("Notes", "Notes");
            for (int i = 1; i <= 5; i++)
                AddText("Custom " + i, "Custom" + i);
            AddCheck("Paid in cash", "Payment");
            AddCheck("Paid by card", "PaymentCard");
            m_Fields.Controls.Add(m_Finish);
            // Ticking Finished only marks the order dirty; the status changes only when SaveObject
            // or CloseOrder runs.
            m_Finish.CheckedChanged += delegate { Changed(false); };

            m_Product = NewList("ProductID", "Products", "Name");
            // Choosing a product reads it again by ID and copies its unit price and VAT percent
            // into the line, which overwrites any price typed earlier.
            m_Product.SelectedIndexChanged += delegate { EditLine(line => { line.Product = NewObject<Product>(m_Product); line.UnitPrice = line.Product.UnitPrice; line.VATPercent = line.Product.VATPercent; }); };
            m_LineTools.Controls.Add(new Label { Text = "Product", AutoSize = true, Anchor = AnchorStyles.Left });
            m_LineTools.Controls.Add(m_Product);
            AddLineText("Quantity", "M3stk", (line, value) => line.M3stk = value);
            AddLineText("Price", "UnitPrice", (line, value) => line.UnitPrice = value);
            m_LineTools.Controls.Add(m_Scales);
            AddButton("btnFirstWeighing", "First weighing", delegate { Weigh(true); });
            AddButton("btnSecondWeighing", "Second weighing", delegate { Weigh(false); });
            // The new line is the last one not deleted, so after Changed(true) has rebuilt the
            // grid it is the last row; moving the cursor there sends the next edits and weighings
            // to it.
            AddButton("btnAddLine", "Add line", delegate { m_Order.Lines.Add(new OrderLine { Order = m_Order }); Changed(true); m_Grid.CurrentCell = m_Grid.Rows[m_Grid.Rows.Count - 1].Cells[0]; });
            // The line is only flagged and stays in m_Order.Lines; ShowLines then leaves it out of
            // m_Shown and the grid.
            AddButton("btnDeleteLine", "Delete line", delegate { EditLine(line => line.IsDeleted = true); });
            m_Scales.Items.AddRange(CTLLibrary.Devices.OfType<Scale>().ToArray());
            if (m_Scales.Items.Count > 0)
                m_Scales.SelectedIndex = 0;

            foreach (string column in new[] { "Product", "First weight", "First time", "Second weight", "Second time", "Quantity", "Price", "Net", "Amount" })
                m_Grid.Columns.Add(column.Replace(" ", string.Empty), column);
            m_Grid.CurrentCellChanged += delegate { ShowLine(); };

            // Docked controls added later claim their edge first, so the title, added last, sits
            // at the very top and the grid fills the space that is left.
            Controls.Add(m_Grid);
            Controls.Add(m_LineTools);
            Controls.Add(m_Fields);
            Controls.Add(m_Title);
            LoadObject();
        }

        public object EditedObject { get; internal set; }

        /// <summary>True when the order has changes not saved.</summary>
        public bool IsDirty { get; private set; }

        /// <summary>Reads the lists again for the department's company, as after a department switch.</summary>
        public void RefreshObjectOnNewDepartment()
        {
            LoadObject();
        }

        /// <summary>
        /// Writes the order and its lines. With Finished ticked a complete order is written as
        /// finished, and CloseOrder, which the callers hand it to then, finishes it.
        /// </summary>
        public void SaveObject()
        {
            if (m_ReadOnly)
                return;
            // An incomplete order with Finished ticked is still written, but without the Finished
            // status.
            if (m_Finish.Checked && m_Order.IsValidToClose)
                m_Order.Status = OrderStatuses.Finished;
            m_Order.Write();
            IsDirty = false;
            if (m_Order.HasMedia)
                m_Owner.OnActiveOrderPictureRequestSave(m_Order);
            if (m_Order.Status != OrderStatuses.Finished)
                ShowObject();
            m_Owner.OnActiveOrderChanged(m_Order);
            m_Owner.OnShowMessage(Text + " saved.", 3000);
        }

        /// <summary>
        /// Finishes the order: a complete order gets the status Finished, the finish time and user,
        /// is written (its pictures renamed, as on a save) and raises ActiveOrderFinished. An order
        /// finished before it was opened is left as it is.
        /// </summary>
        public void CloseOrder()
        {
            if (m_ReadOnly)
                return;
            // An order that SaveObject has just marked Finished skips the completeness check and
            // is stamped here with the finish time and user.
            if (m_Order.Status != OrderStatuses.Finished && !m_Order.IsValidToClose)
            {
                MessageBox.Show("The ticket is not complete and can't be finished.", "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_Order.Status = OrderStatuses.Finished;
            m_Order.Finish_DateTime = DateTime.Now;
            m_Order.FinishedById = EDLibrary.CurrentUser.ID;
            m_Order.Write();
            IsDirty = false;
            if (m_Order.HasMedia)
                m_Owner.OnActiveOrderPictureRequestSave(m_Order);
            ShowObject();
            m_Owner.OnActiveOrderFinished(m_Order);
        }

        /// <summary>Reopens a finished order for editing, when its rules allow it.</summary>
        public void UnCloseOrder()
        {
            if (!m_Order.IsValidToUnCloseUSA)
                return;
            m_Order.Status = OrderStatuses.Ready_To_Finish;
            m_Order.Finish_DateTime = DateTime.MinValue;
            m_Order.FinishedById = null;
            m_Order.Write(false);
            ShowObject();
            m_Owner.OnActiveOrderChanged(m_Order);
        }

        private void AddList(string caption, string column, string table, string display)
        {
            ComboBox list = NewList(column, table, display);
            list.SelectedIndexChanged += delegate
            {
                if (m_Loading)
                    return;
                // The ID 0 row that LoadObject inserts means no choice and is stored as null.
                int id = Convert.ToInt32(((DataRowView)list.SelectedItem)["ID"]);
                m_Order[column].Value = id == 0 ? null : (object)id;
                // Copies the vehicle's display text into the registration box, whose own handler
                // then writes it to VehicleRegNo.
                if (column == "VehicleID")
                    m_Texts["VehicleRegNo"].Text = list.Text;
                Changed(false);
            };
            AddField(caption, list);
        }

        private ComboBox NewList(string column, string table, string display)
        {
            // LoadObject runs the query kept in Tag with the order's company as @ID. The display
            // column is aliased Name so every list shares one DisplayMember, and ORDER BY 2 sorts
            // on it.
            ComboBox list = new ComboBox { Name = column, Tag = "SELECT ID, [" + display + "] AS Name FROM [" + table + "] WHERE RecordDeleted = 0 AND CompanyID = @ID ORDER BY 2", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 180 };
            // Only registers the list; AddList places it in m_Fields, while the constructor puts
            // m_Product among the line tools.
            m_Lists.Add(list);
            return list;
        }

        private void AddText(string caption, string column)
        {
            TextBox text = new TextBox { Name = column, Width = 180 };
            text.TextChanged += delegate
            {
                if (m_Loading)
                    return;
                // Every keystroke is written to the order as a string; unlike Changed, this does
                // not notify the owner.
                m_Order[column].Value = text.Text;
                IsDirty = true;
            };
            m_Texts.Add(column, text);
            AddField(caption, text);
        }

        private void AddCheck(string caption, string column)
        {
            CheckBox check = new CheckBox { Name = column, Text = caption, AutoSize = true };
            check.CheckedChanged += delegate { if (!m_Loading) { m_Order[column].Value = check.Checked; IsDirty = true; } };
            m_Checks.Add(check);
            m_Fields.Controls.Add(check);
        }

        private void AddField(string caption, Control control)
        {
            m_Fields.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            m_Fields.Controls.Add(control);
        }

        private void AddLineText(string caption, string column, Action<OrderLine, decimal> set)
        {
            TextBox text = new TextBox { Name = column, Width = 70 };
            text.TextChanged += delegate
            {
                decimal value;
                // Text that does not parse in the current culture, such as an empty box or a lone
                // minus sign, changes nothing.
                if (decimal.TryParse(text.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                    EditLine(line => set(line, value));
            };
            m_Texts.Add(column, text);
            m_LineTools.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            m_LineTools.Controls.Add(text);
        }

        private void AddButton(string name, string caption, EventHandler click)
        {
            Button button = new Button { Name = name, Text = caption, AutoSize = true };
            button.Click += click;
            m_LineTools.Controls.Add(button);
        }

        private static T NewObject<T>(ComboBox list) where T : PersistentObject, new()
        {
            T obj = new T();
            obj.Read(Convert.ToInt32(((DataRowView)list.SelectedItem)["ID"]));
            return obj;
        }

        private OrderLine CurrentLine
        {
            // Works only while m_Shown matches the grid rows one to one, as ShowLines keeps it.
            get { return m_Grid.CurrentRow == null ? null : m_Shown[m_Grid.CurrentRow.Index]; }
        }

        /// <summary>Changes the current line (a new one when there is none) and shows the change.</summary>
        private void EditLine(Action<OrderLine> edit)
        {
            if (m_Loading)
                return;
            OrderLine line = CurrentLine;
            // With no current line, any line edit, a weighing included, starts a new line first.
            if (line == null)
                m_Order.Lines.Add(line = new OrderLine { Order = m_Order });
            edit(line);
            Changed(true);
        }

        /// <summary>
        /// Puts the chosen scale's weight and the time into the current line's first or second
        /// weighing, and asks for its pictures, naming the ticket by its place among the open ones:
        /// two open tickets can share a number once one of them is saved.
        /// </summary>
        private void Weigh(bool first)
        {
            Scale scale = m_Scales.SelectedItem as Scale;
            if (scale == null)
            {
                MessageBox.Show("No scale is chosen.", "TelreTia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            decimal weight = scale.Weight;
            EditLine(line =>
            {
                if (first)
                {
                    line.S1_Weight = weight;
                    line.S1_Datetime = DateTime.Now;
                }
                else
                {
                    line.S2_Weight = weight;
                    line.S2_Datetime = DateTime.Now;
                }
                // Builds the picture request from fields joined by a bar: the scale's Guid, the
                // order's place among the open orders, the line's index in m_Order.Lines with
                // deleted lines counted, an empty field, then 1 or 0 for the camera setting, for
                // example guid|0|2||1.
                m_Owner.OnActiveOrderPictureRequest(scale.Guid + "|" + m_Owner.IndexOf(m_Order) + "|" + m_Order.Lines.IndexOf(line) + "||" + (EDLibrary.DeviceManagerUseCamera ? 1 : 0));
            });
        }

        private void Changed(bool lines)
        {
            if (m_Loading)
                return;
            IsDirty = true;
            if (lines)
                ShowLines();
            m_Owner.OnActiveOrderChanged(m_Order);
        }

        /// <summary>Reads the lists of the order's company, then shows the order.</summary>
        private void LoadObject()
        {
            m_Loading = true;
            foreach (ComboBox list in m_Lists)
            {
                // Every list, products included, is limited to the company of the order's
                // department.
                DataTable rows = EDLibrary.ReadTable((string)list.Tag, "@ID", m_Order.Department.Company.ID);
                DataRow none = rows.NewRow();
                none["ID"] = 0;
                none["Name"] = string.Empty;
                // Row ID 0 with empty text lets a list show no choice; Select picks it for a null
                // or DBNull value.
                rows.Rows.InsertAt(none, 0);
                list.DataSource = rows;
            }
            ShowObject();
        }

        /// <summary>Shows the order: its values, its lines; read-only once finished.</summary>
        private void ShowObject()
        {
            m_Loading = true;
            // Read-only follows the saved status, so ticking Finished alone never locks the
            // editor.
            m_ReadOnly = m_Order.Status == OrderStatuses.Finished;
            m_Fields.Enabled = m_LineTools.Enabled = !m_ReadOnly;
            // The Finished box is reset from the status on each show, so a tick that was saved
            // without finishing the order is cleared.
            m_Finish.Checked = m_ReadOnly;
            foreach (ComboBox list in m_Lists)
                if (list != m_Product)
                    Select(list, m_Order[list.Name].Value);
            foreach (TextBox text in m_Texts.Values)
                if (text.Parent == m_Fields)
                    text.Text = Convert.ToString(m_Order[text.Name].Value);
            foreach (CheckBox check in m_Checks)
                check.Checked = Equals(m_Order[check.Name].Value, true);
            m_Loading = false;
            ShowLines();
            Text = "Ticket " + m_Order.DepRunningNo;
            m_Title.Text = Text + (m_ReadOnly ? " (finished " + m_Order.Finish_DateTime + ")" : string.Empty);
            // Also retitles the hosting form, because OrderEditorForm copies the title only once,
            // when it is built.
            if (Parent is Form)
                Parent.Text = Text;
        }

        private static void Select(ComboBox list, object value)
        {
            // Accepts a PersistentObject, such as a line's Product, or a raw ID value; null and
            // DBNull map to 0, the empty row. ID 7 selects the row whose ID is 7, and an ID
            // missing from the list leaves the selection as it was.
            int id = value is PersistentObject ? ((PersistentObject)value).ID : value == null || value is DBNull ? 0 : Convert.ToInt32(value);
            DataTable rows = (DataTable)list.DataSource;
            for (int i = 0; i < rows.Rows.Count; i++)
                if (Convert.ToInt32(rows.Rows[i]["ID"]) == id)
                    list.SelectedIndex = i;
        }

        private void ShowLines()
        {
            // The current row index is kept because Rows.Clear drops it, and it is restored only
            // if that row still exists; after deleting the last of three lines, index 2 is out of
            // range and is not restored.
            int current = m_Grid.CurrentRow == null ? -1 : m_Grid.CurrentRow.Index;
            m_Loading = true;
            m_Shown = m_Order.Lines.Where(line => !line.IsDeleted).ToList();
            m_Grid.Rows.Clear();
            foreach (OrderLine line in m_Shown)
            {
                // Calculate runs before NetWeight and BaseAmount are read, so the grid shows
                // amounts from the current weights and price.
                line.Calculate();
                m_Grid.Rows.Add(line.Product.Name, line.S1_Weight, Time(line.S1_Datetime), line.S2_Weight, Time(line.S2_Datetime), line.M3stk, line.UnitPrice, line.NetWeight, line.BaseAmount);
            }
            // Setting CurrentCell fires CurrentCellChanged, but ShowLine returns early while
            // m_Loading is set, so it runs just once, at the end.
            if (current >= 0 && current < m_Grid.Rows.Count)
                m_Grid.CurrentCell = m_Grid.Rows[current].Cells[0];
            m_Loading = false;
            ShowLine();
        }

        private static string Time(DateTime time)
        {
            return time == DateTime.MinValue ? string.Empty : time.ToString();
        }

        /// <summary>Shows the current line's product, quantity and price in the line's inputs.</summary>
        private void ShowLine()
        {
            if (m_Loading)
                return;
            OrderLine line = CurrentLine;
            m_Loading = true;
            // With no current line, the product list keeps its selection while quantity and price
            // are emptied.
            if (line != null)
                Select(m_Product, line.Product);
            SetText(m_Texts["M3stk"], line == null ? (decimal?)null : line.M3stk);
            SetText(m_Texts["UnitPrice"], line == null ? (decimal?)null : line.UnitPrice);
            m_Loading = false;
        }

        /// <summary>Shows the value, leaving text that already reads as that value as it is being typed.</summary>
        private static void SetText(TextBox text, decimal? value)
        {
            decimal typed;
            // Keeps the user's text when it already parses to the value, so 02 stays 02 rather
            // than being rewritten as 2, and typing isn't interrupted by the redraw that each line
            // edit triggers.
            if (value == null || !decimal.TryParse(text.Text, out typed) || typed != value)
                text.Text = Convert.ToString(value);
        }
    }

    /// <summary>
    /// The window of one order editor. Closing it with changes not saved asks whether to save them.
    /// </summary>
    public class OrderEditorForm : Content
    {
        private readonly MainOrderEditor m_Editor;

        internal OrderEditorForm(MainOrderEditor editor)
        {
            m_Editor = editor;
            Controls.Add(editor.EditorControl);
            Text = editor.EditorControl.Text;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Makes this window's order the active one each time the window is shown while it is
            // activated.
            if (Visible && IsActivated)
                EDLibrary.EditedOrdersCollections.OnActiveOrderChanged(m_Editor.EditedOrder);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (m_Editor.EditorControl.IsDirty)
            {
                // Yes saves and closes, No closes without saving, and Cancel keeps the window
                // open.
                DialogResult answer = MessageBox.Show("Save the changes of " + Text + "?", "TelreTia", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes)
                    m_Editor.EditorControl.SaveObject();
                e.Cancel = answer == DialogResult.Cancel;
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// The window that lists the open order editors; the one chosen is brought forward.
    /// </summary>
    public class OrderEditorDockForm : Content
    {
        private readonly ListBox m_List = new ListBox { Name = "lstOrders", Dock = DockStyle.Fill, DisplayMember = "Text" };

        public OrderEditorDockForm()
        {
            Text = "Ticket windows";
            Controls.Add(m_List);
            m_List.SelectedIndexChanged += delegate
            {
                OrderEditorForm form = m_List.SelectedItem as OrderEditorForm;
                // Choosing an entry shows that order's window in the main dock manager, which
                // brings it forward.
                if (form != null)
                    form.Show(EDLibrary.MainDockManager);
            };
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Rebuilt on every visibility change, hiding included, so it lists the windows open at
            // that moment, each shown by its Text.
            m_List.Items.Clear();
            for (int i = 0; i < EDLibrary.EditedOrdersCollections.Count; i++)
                m_List.Items.Add(EDLibrary.EditedOrdersCollections[i].ContentEditor);
        }
    }
}
