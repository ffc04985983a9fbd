using System;
using System.Collections.Generic;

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

        public List<OrderMedia> Media
        {
            get { return m_Media; }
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
    }
}
