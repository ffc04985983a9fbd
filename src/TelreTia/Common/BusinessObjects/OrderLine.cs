using System;
using System.Collections.Generic;
using System.Linq;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>One line of an order (table OrderLines).</summary>
    public class OrderLine : PersistentObject
    {
        private readonly List<OrderMedia> m_Media = new List<OrderMedia>();

        public OrderLine()
            : base("OrderLines")
        {
        }

        public Order Order
        {
            get { return GetObject<Order>("OrderID"); }
            set { SetValue("OrderID", value); }
        }

        public Product Product
        {
            get { return GetObject<Product>("ProductID"); }
            set { SetValue("ProductID", value); }
        }

        public string Notes
        {
            get { return GetString("Notes"); }
            set { SetValue("Notes", value); }
        }

        public decimal M3stk
        {
            get { return GetDecimal("M3stk"); }
            set { SetValue("M3stk", value); }
        }

        public DateTime S1_Datetime
        {
            get { return GetDate("S1_Datetime"); }
            set { SetValue("S1_Datetime", value); }
        }

        public DateTime S2_Datetime
        {
            get { return GetDate("S2_Datetime"); }
            set { SetValue("S2_Datetime", value); }
        }

        public decimal S1_Weight
        {
            get { return GetDecimal("S1_Weight"); }
            set { SetValue("S1_Weight", value); }
        }

        public decimal S2_Weight
        {
            get { return GetDecimal("S2_Weight"); }
            set { SetValue("S2_Weight", value); }
        }

        public decimal NetWeight
        {
            get { return GetDecimal("NetWeight"); }
        }

        public decimal UnitPrice
        {
            get { return GetDecimal("UnitPrice"); }
            set { SetValue("UnitPrice", value); }
        }

        public decimal VATPercent
        {
            get { return GetDecimal("VATPercent"); }
            set { SetValue("VATPercent", value); }
        }

        public decimal BaseAmount
        {
            get { return GetDecimal("BaseAmount"); }
        }

        /// <summary>
        /// True for a product sold by count (its unit, second unit or own category above zero):
        /// its quantity is M3stk; any other is sold by its net weight.
        /// </summary>
        public bool IsCounted
        {
            get { return Product.Unit.Category > 0 | Product.Unit2.Category > 0 || (int)Product.Category > 0; }
        }

        /// <summary>
        /// Works out the net weight (between the two weighings, once both are taken), the quantity
        /// and the amount (quantity times unit price).
        /// </summary>
        public void Calculate()
        {
            decimal net = S1_Datetime == DateTime.MinValue || S2_Datetime == DateTime.MinValue ? 0 : Math.Abs(S2_Weight - S1_Weight);
            SetValue("NetWeight", net);
            SetValue("Quantity", IsCounted ? M3stk : net);
            SetValue("BaseAmount", GetDecimal("Quantity") * UnitPrice);
        }

        public List<OrderMedia> Media
        {
            get { return m_Media; }
        }

        /// <summary>Reads the line's media that are not deleted.</summary>
        internal void ReadMedia()
        {
            GenericCollection media = new GenericCollection("OrderMedia") { Criteria = "RecordDeleted = 0 AND OrderLineID = " + ID, OrderBy = "ID" };
            media.ReadCollection();
            m_Media.Clear();
            m_Media.AddRange(media.Cast<OrderMedia>());
        }

        /// <summary>Writes the line and its media.</summary>
        public override void Write()
        {
            base.Write();
            foreach (OrderMedia media in m_Media)
            {
                media["OrderLineID"].Value = ID;
                media.Write();
            }
        }
    }

    /// <summary>A picture or file attached to an order line.</summary>
    public class OrderMedia : PersistentObject
    {
        public OrderMedia()
            : base("OrderMedia")
        {
        }

        public string MediaName
        {
            get { return GetString("MediaName"); }
            set { SetValue("MediaName", value); }
        }

        /// <summary>
        /// Gives the media the name its picture gets when its ticket is saved, the running number
        /// in front ("runningNo_name"), and writes it; a name that has it already stays.
        /// </summary>
        public void Rename(string runningNo)
        {
            if (MediaName.StartsWith(runningNo + "_"))
                return;
            MediaName = runningNo + "_" + MediaName;
            Write();
        }
    }
}
