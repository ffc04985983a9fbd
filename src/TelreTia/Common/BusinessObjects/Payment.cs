/*
 * A payment row of table Payments, tied to an order and a client. Each property reads or writes
 * one column of the field dictionary kept by PersistentObject, and nothing is saved until Write is
 * called.
 */
using System;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A payment of an order (table Payments).</summary>
    public class Payment : PersistentObject
    {
        public enum PaymentTypes
        {
            CreditCard,
            Cash
        }

        public Payment()
            : base("Payments")
        {
        }

        public Order Order
        {
            get { return GetObject<Order>("OrderID"); }
            set { SetValue("OrderID", value); }
        }

        public Client Client
        {
            get { return GetObject<Client>("ClientID"); }
            set { SetValue("ClientID", value); }
        }

        /// <summary>
        /// An empty column reads as DateTime.MinValue, and such a value is written back as NULL.
        /// </summary>
        public DateTime PaymentDateTime
        {
            get { return GetDate("PaymentDateTime"); }
            set { SetValue("PaymentDateTime", value); }
        }

        /// <summary>
        /// Held as an int column: an empty one reads 0, which is CreditCard, and Write stores the
        /// int.
        /// </summary>
        public PaymentTypes Type
        {
            get { return (PaymentTypes)GetInt("Type"); }
            set { SetValue("Type", (int)value); }
        }

        public decimal Value
        {
            get { return GetDecimal("Value"); }
            set { SetValue("Value", value); }
        }

        public string Info
        {
            get { return GetString("Info"); }
            set { SetValue("Info", value); }
        }

        public string Remarks
        {
            get { return GetString("Remarks"); }
            set { SetValue("Remarks", value); }
        }
    }
}
