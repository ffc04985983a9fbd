/*
 * Maps rows of the ClientContacts and ClientContactsCreditCards tables onto two business objects,
 * each property reading and writing the column of the same name through the base class. A contact
 * points to its Client through ClientID and keeps its cards in an in-memory list, while a card
 * points back to its contact through ClientContactID. A card stores its type, last four digits,
 * expiry and two long identifiers.
 */
using System;
using System.Collections.Generic;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A contact person of a client (table ClientContacts).</summary>
    public class ClientContact : PersistentObject
    {
        /// <summary>
        /// Created with the contact and never replaced, so ContactCreditCards always returns this
        /// list; its contents are not read from a column.
        /// </summary>
        private readonly List<ClientContactCreditCard> m_ContactCreditCards = new List<ClientContactCreditCard>();

        public ClientContact()
            : base("ClientContacts")
        {
        }

        public Client Client
        {
            get { return GetObject<Client>("ClientID"); }
            set { SetValue("ClientID", value); }
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        public string SurName
        {
            get { return GetString("SurName"); }
            set { SetValue("SurName", value); }
        }

        public string Tel1
        {
            get { return GetString("Tel1"); }
            set { SetValue("Tel1", value); }
        }

        public string Address1
        {
            get { return GetString("Address1"); }
            set { SetValue("Address1", value); }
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

        public List<ClientContactCreditCard> ContactCreditCards
        {
            get { return m_ContactCreditCards; }
        }
    }

    /// <summary>A stored credit card of a contact (table ClientContactsCreditCards); TypeOfCard 0 Visa, 1 MasterCard, 2 Discover, 3 American Express.</summary>
    public class ClientContactCreditCard : PersistentObject
    {
        public ClientContactCreditCard()
            : base("ClientContactsCreditCards")
        {
        }

        public ClientContact ClientContact
        {
            get { return GetObject<ClientContact>("ClientContactID"); }
            set { SetValue("ClientContactID", value); }
        }

        /// <summary>
        /// Kept as a plain int rather than an enum, so no range is checked on set or get.
        /// </summary>
        public int TypeOfCard
        {
            get { return GetInt("TypeOfCard"); }
            set { SetValue("TypeOfCard", value); }
        }

        public string LastFourDigits
        {
            get { return GetString("LastFourDigits"); }
            set { SetValue("LastFourDigits", value); }
        }

        /// <summary>
        /// Month and year are strings, so an expiry is not compared as a date here.
        /// </summary>
        public string ExpirationMonth
        {
            get { return GetString("ExpirationMonth"); }
            set { SetValue("ExpirationMonth", value); }
        }

        public string ExpirationYear
        {
            get { return GetString("ExpirationYear"); }
            set { SetValue("ExpirationYear", value); }
        }

        /// <summary>
        /// Read through GetValue and Convert.ToInt64 instead of a typed getter, so whatever numeric
        /// type the column value has is widened to long; ContactAuthorizeID is read the same way.
        /// </summary>
        public long AuthorizeID
        {
            get { return Convert.ToInt64(GetValue("AuthorizeID")); }
            set { SetValue("AuthorizeID", value); }
        }

        public long ContactAuthorizeID
        {
            get { return Convert.ToInt64(GetValue("ContactAuthorizeID")); }
            set { SetValue("ContactAuthorizeID", value); }
        }
    }
}
