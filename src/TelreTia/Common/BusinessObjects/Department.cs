/*
 * Maps one row of Departments and one of Companies onto business objects whose properties read and
 * write the column of the same name through the base class. A department belongs to a company
 * through CompanyID. It holds its business, export and grouped-email kinds as ints cast to enums,
 * and carries its check printing and card processing options. Both types return their Name from
 * ToString.
 */
using System;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A department of a company (table Departments).</summary>
    public class Department : PersistentObject
    {
        public Department()
            : base("Departments")
        {
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        public int RefNo
        {
            get { return GetInt("RefNo"); }
            set { SetValue("RefNo", value); }
        }

        public Company Company
        {
            get { return GetObject<Company>("CompanyID"); }
            set { SetValue("CompanyID", value); }
        }

        public string Email
        {
            get { return GetString("Email"); }
            set { SetValue("Email", value); }
        }

        /// <summary>
        /// Stored as an int in declaration order, Retail 0 to Toll 4. The cast is unchecked, so a
        /// stored number outside that range reads as an undefined BusinessTypes value. ExportType
        /// and GroupEmailType work the same way.
        /// </summary>
        public BusinessTypes BusinessType
        {
            get { return (BusinessTypes)GetInt("BusinessType"); }
            set { SetValue("BusinessType", (int)value); }
        }

        public ExportTypes ExportType
        {
            get { return (ExportTypes)GetInt("ExportType"); }
            set { SetValue("ExportType", (int)value); }
        }

        public GroupEmailTypes GroupEmailType
        {
            get { return (GroupEmailTypes)GetInt("GroupEmailType"); }
            set { SetValue("GroupEmailType", (int)value); }
        }

        public bool UsePrintChecks
        {
            get { return GetBool("UsePrintChecks"); }
            set { SetValue("UsePrintChecks", value); }
        }

        public decimal CheckThreshold
        {
            get { return GetDecimal("CheckThreshold"); }
            set { SetValue("CheckThreshold", value); }
        }

        public string CheckPrinterName
        {
            get { return GetString("CheckPrinterName"); }
            set { SetValue("CheckPrinterName", value); }
        }

        public bool UseCreditCardProcessing
        {
            get { return GetBool("UseCreditCardProcessing"); }
            set { SetValue("UseCreditCardProcessing", value); }
        }

        /// <summary>
        /// A plain int, not an enum, so no range is checked.
        /// </summary>
        public int CardProcessingType
        {
            get { return GetInt("CardProcessingType"); }
            set { SetValue("CardProcessingType", value); }
        }

        /// <summary>
        /// APILoginKey and TransactionKey are stored as plain text columns, like every other string
        /// property here.
        /// </summary>
        public string APILoginKey
        {
            get { return GetString("APILoginKey"); }
            set { SetValue("APILoginKey", value); }
        }

        public string TransactionKey
        {
            get { return GetString("TransactionKey"); }
            set { SetValue("TransactionKey", value); }
        }

        /// <summary>
        /// Returns the Name column as is, so a department without a name shows whatever GetString
        /// gives for it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A company (table Companies).</summary>
    public class Company : PersistentObject
    {
        public Company()
            : base("Companies")
        {
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        /// <summary>
        /// Kept as a plain int; no unit or range is checked here.
        /// </summary>
        public int iW8_SyncInterval
        {
            get { return GetInt("iW8_SyncInterval"); }
            set { SetValue("iW8_SyncInterval", value); }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
