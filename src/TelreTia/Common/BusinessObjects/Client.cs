/*
 * Represents one row of the Clients table as a business object. Almost every property maps to the
 * column of the same name through the base class's typed get and set helpers: enums pass through
 * as ints, and related records (company, group, post code) pass through their ID columns. The
 * contacts list is held in memory beside the columns. IsUnderAge combines the stored birth date
 * with the shared BOLibrary.SellerMinimumAgeRequired, so its answer depends on whatever that
 * static holds when it is called.
 */
using System;
using System.Collections.Generic;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A customer, seller or haulier (table Clients).</summary>
    public class Client : PersistentObject
    {
        /// <summary>
        /// Created with the object and never replaced, so Contacts always returns this same list;
        /// it is kept outside the column values.
        /// </summary>
        private readonly List<ClientContact> m_Contacts = new List<ClientContact>();

        public Client()
            : base("Clients")
        {
        }

        /// <summary>
        /// DBAccess.GetNextRefNo with a Company gives the next number as the highest stored RefNo
        /// for that company plus one, or 1 when the company has none.
        /// </summary>
        public int RefNo
        {
            get { return GetInt("RefNo"); }
            set { SetValue("RefNo", value); }
        }

        /// <summary>
        /// Stored as an int, with ClientType_Client as 0 and Certified as 1. The getter casts
        /// without a range check, so an unknown stored number comes back as an undefined enum
        /// value.
        /// </summary>
        public ClientType ClientType
        {
            get { return (ClientType)GetInt("ClientType"); }
            set { SetValue("ClientType", (int)value); }
        }

        public Company Company
        {
            get { return GetObject<Company>("CompanyID"); }
            set { SetValue("CompanyID", value); }
        }

        public ClientGroup ClientGroup
        {
            get { return GetObject<ClientGroup>("ClientGroupID"); }
            set { SetValue("ClientGroupID", value); }
        }

        /// <summary>
        /// Name stands apart from FirstName, MiddleName and LastName; no property here builds one
        /// from the others, so each keeps the value it was given.
        /// </summary>
        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        public string FirstName
        {
            get { return GetString("FirstName"); }
            set { SetValue("FirstName", value); }
        }

        public string MiddleName
        {
            get { return GetString("MiddleName"); }
            set { SetValue("MiddleName", value); }
        }

        public string LastName
        {
            get { return GetString("LastName"); }
            set { SetValue("LastName", value); }
        }

        public string Address1
        {
            get { return GetString("Address1"); }
            set { SetValue("Address1", value); }
        }

        public string Address2
        {
            get { return GetString("Address2"); }
            set { SetValue("Address2", value); }
        }

        public PostCode PostCode
        {
            get { return GetObject<PostCode>("PostCodeID"); }
            set { SetValue("PostCodeID", value); }
        }

        public string PostOffice
        {
            get { return GetString("PostOffice"); }
            set { SetValue("PostOffice", value); }
        }

        public string State
        {
            get { return GetString("State"); }
            set { SetValue("State", value); }
        }

        public string Tel1
        {
            get { return GetString("Tel1"); }
            set { SetValue("Tel1", value); }
        }

        public string Tel2
        {
            get { return GetString("Tel2"); }
            set { SetValue("Tel2", value); }
        }

        public string Fax1
        {
            get { return GetString("Fax1"); }
            set { SetValue("Fax1", value); }
        }

        public string Fax2
        {
            get { return GetString("Fax2"); }
            set { SetValue("Fax2", value); }
        }

        public string Email
        {
            get { return GetString("Email"); }
            set { SetValue("Email", value); }
        }

        public string Web
        {
            get { return GetString("Web"); }
            set { SetValue("Web", value); }
        }

        public string Remarks
        {
            get { return GetString("Remarks"); }
            set { SetValue("Remarks", value); }
        }

        public bool PrintPrice
        {
            get { return GetBool("PrintPrice"); }
            set { SetValue("PrintPrice", value); }
        }

        public bool PrintTicket
        {
            get { return GetBool("PrintTicket"); }
            set { SetValue("PrintTicket", value); }
        }

        public bool Exportable
        {
            get { return GetBool("Exportable"); }
            set { SetValue("Exportable", value); }
        }

        /// <summary>
        /// TaxExempt and VATPercent are independent columns, and setting one leaves the other as it
        /// was.
        /// </summary>
        public bool TaxExempt
        {
            get { return GetBool("TaxExempt"); }
            set { SetValue("TaxExempt", value); }
        }

        public decimal VATPercent
        {
            get { return GetDecimal("VATPercent"); }
            set { SetValue("VATPercent", value); }
        }

        /// <summary>
        /// DriversLicense and DriversLicenseNbr are two separate text columns, read and written
        /// independently.
        /// </summary>
        public string DriversLicense
        {
            get { return GetString("DriversLicense"); }
            set { SetValue("DriversLicense", value); }
        }

        public string DriversLicenseNbr
        {
            get { return GetString("DriversLicenseNbr"); }
            set { SetValue("DriversLicenseNbr", value); }
        }

        public DateTime IDExpiration
        {
            get { return GetDate("IDExpiration"); }
            set { SetValue("IDExpiration", value); }
        }

        public DateTime DateOfBirth
        {
            get { return GetDate("DateOfBirth"); }
            set { SetValue("DateOfBirth", value); }
        }

        /// <summary>
        /// The string keys must match the table's column names exactly, so renaming these
        /// properties must not change the keys.
        /// </summary>
        public string Employeer
        {
            get { return GetString("Employeer"); }
            set { SetValue("Employeer", value); }
        }

        public string EmployeerPhone
        {
            get { return GetString("EmployeerPhone"); }
            set { SetValue("EmployeerPhone", value); }
        }

        /// <summary>
        /// Height and Weight are free text, not numbers, so no unit or range is checked here.
        /// </summary>
        public string Height
        {
            get { return GetString("Height"); }
            set { SetValue("Height", value); }
        }

        public string Weight
        {
            get { return GetString("Weight"); }
            set { SetValue("Weight", value); }
        }

        public string EyeColor
        {
            get { return GetString("EyeColor"); }
            set { SetValue("EyeColor", value); }
        }

        public string HairColor
        {
            get { return GetString("HairColor"); }
            set { SetValue("HairColor", value); }
        }

        public string Marks
        {
            get { return GetString("Marks"); }
            set { SetValue("Marks", value); }
        }

        public string Sex
        {
            get { return GetString("Sex"); }
            set { SetValue("Sex", value); }
        }

        public string Race
        {
            get { return GetString("Race"); }
            set { SetValue("Race", value); }
        }

        /// <summary>
        /// Getter only: callers add or remove contacts on the returned list itself.
        /// </summary>
        public List<ClientContact> Contacts
        {
            get { return m_Contacts; }
        }

        /// <summary>True when the client is younger than BOLibrary.SellerMinimumAgeRequired years.</summary>
        public bool IsUnderAge()
        {
            // A DateTime.MinValue birth date counts as unknown and gives false. Otherwise the
            // client is under age while the birthday that reaches the minimum lies after today.
            // With a minimum of 18, a client whose 18th birthday is tomorrow gives true; on the
            // birthday itself the sum equals today rather than being later, so the result is
            // false. With the minimum at 0, only a birth date after today gives true.
            return DateOfBirth != DateTime.MinValue && DateOfBirth.AddYears(BOLibrary.SellerMinimumAgeRequired) > DateTime.Today;
        }
    }
}
