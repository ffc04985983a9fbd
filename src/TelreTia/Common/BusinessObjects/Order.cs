using System;
using System.Collections.Generic;
using System.Linq;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A weighing ticket (table Orders).</summary>
    public class Order : PersistentObject
    {
        private readonly OrderLines m_Lines = new OrderLines();

        public Order()
            : base("Orders")
        {
        }

        public OrderStatuses Status
        {
            get { return (OrderStatuses)GetInt("Status"); }
            set { SetValue("Status", (int)value); }
        }

        public int DepRunningNo
        {
            get { return GetInt("DepRunningNo"); }
            set { SetValue("DepRunningNo", value); }
        }

        public Department Department
        {
            get { return GetObject<Department>("DepartmentID"); }
            set { SetValue("DepartmentID", value); }
        }

        public Client Client
        {
            get { return GetObject<Client>("ClientID"); }
            set { SetValue("ClientID", value); }
        }

        public Client Supplier
        {
            get { return GetObject<Client>("SupplierID"); }
            set { SetValue("SupplierID", value); }
        }

        public Client Haulier
        {
            get { return GetObject<Client>("HaulierID"); }
            set { SetValue("HaulierID", value); }
        }

        public Vehicle Vehicle
        {
            get { return GetObject<Vehicle>("VehicleID"); }
            set { SetValue("VehicleID", value); }
        }

        public string VehicleRegNo
        {
            get { return GetString("VehicleRegNo"); }
            set { SetValue("VehicleRegNo", value); }
        }

        public Project Project
        {
            get { return GetObject<Project>("ProjectID"); }
            set { SetValue("ProjectID", value); }
        }

        public Order LinkedOrder
        {
            get { return GetObject<Order>("LinkedOrderID"); }
            set { SetValue("LinkedOrderID", value); }
        }

        public string Notes
        {
            get { return GetString("Notes"); }
            set { SetValue("Notes", value); }
        }

        public string OrderBarcode
        {
            get { return GetString("OrderBarcode"); }
            set { SetValue("OrderBarcode", value); }
        }

        public string Custom1
        {
            get { return GetString("Custom1"); }
            set { SetValue("Custom1", value); }
        }

        public string Custom2
        {
            get { return GetString("Custom2"); }
            set { SetValue("Custom2", value); }
        }

        public string Custom3
        {
            get { return GetString("Custom3"); }
            set { SetValue("Custom3", value); }
        }

        public string Custom4
        {
            get { return GetString("Custom4"); }
            set { SetValue("Custom4", value); }
        }

        public string Custom5
        {
            get { return GetString("Custom5"); }
            set { SetValue("Custom5", value); }
        }

        public byte[] Fingerprint
        {
            get { return GetValue("Fingerprint") as byte[]; }
            set { SetValue("Fingerprint", value); }
        }

        public string FingerPrintPath
        {
            get { return GetString("FingerPrintPath"); }
            set { SetValue("FingerPrintPath", value); }
        }

        public byte[] Signature
        {
            get { return GetValue("Signature") as byte[]; }
            set { SetValue("Signature", value); }
        }

        public string SignaturePath
        {
            get { return GetString("SignaturePath"); }
            set { SetValue("SignaturePath", value); }
        }

        public string FaceImagePath
        {
            get { return GetString("FaceImagePath"); }
            set { SetValue("FaceImagePath", value); }
        }

        /// <summary>When the order was finished (column Finished_DateTime, as the totals query names it).</summary>
        public DateTime Finish_DateTime
        {
            get { return GetDate("Finished_DateTime"); }
            set { SetValue("Finished_DateTime", value); }
        }

        public int? FinishedById
        {
            get { return GetValue("FinishedById") == null ? (int?)null : GetInt("FinishedById"); }
            set { SetValue("FinishedById", value); }
        }

        public bool Payment
        {
            get { return GetBool("Payment"); }
            set { SetValue("Payment", value); }
        }

        public bool PaymentCard
        {
            get { return GetBool("PaymentCard"); }
            set { SetValue("PaymentCard", value); }
        }

        public bool PaymentCheck
        {
            get { return GetBool("PaymentCheck"); }
            set { SetValue("PaymentCheck", value); }
        }

        public decimal AmountPaidCard
        {
            get { return GetDecimal("AmountPaidCard"); }
            set { SetValue("AmountPaidCard", value); }
        }

        public decimal AmountPaidCash
        {
            get { return GetDecimal("AmountPaidCash"); }
            set { SetValue("AmountPaidCash", value); }
        }

        public decimal AmountPaidCheck
        {
            get { return GetDecimal("AmountPaidCheck"); }
            set { SetValue("AmountPaidCheck", value); }
        }

        public decimal AmountTendered
        {
            get { return GetDecimal("AmountTendered"); }
            set { SetValue("AmountTendered", value); }
        }

        public DateTime CheckIssuedDate
        {
            get { return GetDate("CheckIssuedDate"); }
            set { SetValue("CheckIssuedDate", value); }
        }

        public int CheckNumber
        {
            get { return GetInt("CheckNumber"); }
            set { SetValue("CheckNumber", value); }
        }

        public bool CashMachineUsed
        {
            get { return GetBool("CashMachineUsed"); }
            set { SetValue("CashMachineUsed", value); }
        }

        public decimal AmountDispensed
        {
            get { return GetDecimal("AmountDispensed"); }
            set { SetValue("AmountDispensed", value); }
        }

        /// <summary>The order's lines.</summary>
        public OrderLines Lines
        {
            get { return m_Lines; }
        }

        /// <summary>True when any line has media.</summary>
        public bool HasMedia
        {
            get
            {
                foreach (OrderLine line in m_Lines)
                    if (line.Media.Count > 0)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// True for a ticket not finished or deleted whose lines are all complete: a product sold
        /// by count has its quantity, any other has both weighings (the rule of the ticket status check).
        /// </summary>
        public bool IsValidToClose
        {
            get
            {
                if (Status == OrderStatuses.Finished || IsDeleted || !m_Lines.Exists(line => !line.IsDeleted))
                    return false;
                return m_Lines.TrueForAll(line => line.IsDeleted || (line.IsCounted ? line.M3stk != 0
                    : line.S1_Datetime != DateTime.MinValue && line.S2_Datetime != DateTime.MinValue));
            }
        }

        /// <summary>
        /// True for a finished ticket, not deleted, that has paid out nothing: no check issued and
        /// no cash dispensed.
        /// </summary>
        public bool IsValidToUnCloseUSA
        {
            get { return Status == OrderStatuses.Finished && !IsDeleted && CheckIssuedDate == DateTime.MinValue && !CashMachineUsed; }
        }

        /// <summary>Reads the order with its lines that are not deleted, and their media.</summary>
        public override void Read(int id)
        {
            base.Read(id);
            m_Lines.Clear();
            GenericCollection lines = new GenericCollection("OrderLines") { Criteria = "RecordDeleted = 0 AND OrderID = " + id, OrderBy = "ID" };
            lines.ReadCollection();
            foreach (OrderLine line in lines)
            {
                line.Order = this;
                line.ReadMedia();
                m_Lines.Add(line);
            }
        }

        public override void Write()
        {
            Write(true);
        }

        /// <summary>
        /// Writes the order; false writes the order's own row only, without its lines. A new order
        /// takes the department's next running number; lines deleted before they were saved are dropped.
        /// The names of the client and seller are written with it (ClientName, SupplierName).
        /// </summary>
        public void Write(bool writeLines)
        {
            if (IsNew)
                DepRunningNo = NextRunningNo(Department);
            SetValue("ClientName", Client.Name);
            SetValue("SupplierName", Supplier.Name);
            base.Write();
            if (!writeLines)
                return;
            m_Lines.RemoveAll(line => line.IsNew && line.IsDeleted);
            foreach (OrderLine line in m_Lines)
            {
                line.Order = this;
                line.Calculate();
                line.Write();
            }
        }

        /// <summary>The department's next ticket number.</summary>
        public static int NextRunningNo(Department department)
        {
            return DBAccess.NextNumber("Orders", "DepRunningNo", "DepartmentID", department);
        }

        /// <summary>The order as sent to a terminal: its ID.</summary>
        public override string ToString()
        {
            return ID.ToString();
        }
    }

    /// <summary>The lines of an order, with the order's totals.</summary>
    public class OrderLines : List<OrderLine>
    {
        /// <summary>True when the order has a line to print.</summary>
        public bool PrintTicket
        {
            get { return Exists(line => !line.IsDeleted); }
        }

        /// <summary>The net weight of the lines.</summary>
        public decimal TotalNet()
        {
            return Live().Sum(line => line.NetWeight);
        }

        /// <summary>The amount of the lines without VAT.</summary>
        public decimal TotalNetPrice()
        {
            return Live().Sum(line => line.BaseAmount);
        }

        /// <summary>The amount of the lines with VAT.</summary>
        public decimal TotalOrder()
        {
            return Live().Sum(line => line.BaseAmount + line.BaseAmount * line.VATPercent / 100);
        }

        /// <summary>The amount of a recycling (waste) ticket: bought scrap carries no VAT.</summary>
        public decimal TotalOrderWaste()
        {
            return TotalNetPrice();
        }

        private IEnumerable<OrderLine> Live()
        {
            return this.Where(line => !line.IsDeleted);
        }
    }
}
