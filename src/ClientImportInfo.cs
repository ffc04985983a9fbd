/*
 * Defines the CSV record for clients and the field converters the record classes use. FileHelpers
 * fills the public fields in declaration order, skipping the header line and blank lines, with
 * quotes optional around text. Each converter turns one column's text into a business object or
 * value. ToBusinessObject maps a parsed record onto a new Client, and ToString writes it back as a
 * CSV line in the same column order; that line is what lands in the failed-records file.
 */
using System;
using System.Linq;
using System.Text;
using FileHelpers;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace Weighing_System
{
	/// <summary>
	/// Summary description for ClientImportInfo.
	/// </summary>
	[IgnoreFirst]
	[IgnoreEmptyLines]
	[DelimitedRecordAttribute(",")]
	class ClientImportInfo : ImportInfo
	{
		[FieldQuoted(QuoteMode.OptionalForRead)]
		public string	Name;

        [FieldQuoted(QuoteMode.OptionalForRead)]
		public string	Address1;

        [FieldQuoted(QuoteMode.OptionalForRead)]
		public string	Address2;

		/// <summary>
		/// The column text goes through PostCodeConverter, which yields an empty PostCode rather
		/// than failing when no match is found.
		/// </summary>
		[FieldConverter(typeof(PostCodeConverter))]
		public PostCode PostCodeID;

        [FieldQuoted(QuoteMode.OptionalForRead)]
		public string 	PostOffice;

		public string	State;

		public string	Tel1;

		public string	Tel2;

		public string	Fax1;

		public string	Fax2;

		public string	Email;

		public string	Web;

		/// <summary>
		/// An empty column becomes false; otherwise TaxExemptConverter decides.
		/// </summary>
		[FieldConverter(typeof(TaxExemptConverter))]
		[FieldNullValue(typeof(bool), "False")]
		public bool?	TaxExempt;

		[FieldNullValue(typeof(decimal), "0")]
		public decimal? VATPercent;

		/// <summary>
		/// Takes the next client reference number for the current company and assigns the client
		/// group with ID 1. It then copies the columns, turning a missing tax flag or VAT value
		/// into false or 0, and writes the client before returning it.
		/// </summary>
		public override PersistentObject ToBusinessObject ()
		{
			var bo = new Client ();
			bo.RefNo = DBAccess.GetNextRefNo ("Clients", BOLibrary.CurrentCompany);
			bo.ClientType = ClientType.ClientType_Client;
			bo.Company = BOLibrary.CurrentCompany;

			bo.PrintPrice = true;
			bo.PrintTicket = true;
			bo.Exportable = true;

			var clientGroups = new GenericCollection("ClientGroups");
			clientGroups.Criteria = "RecordDeleted = 0 AND ID = 1";
			clientGroups.OrderBy = "Name";
			clientGroups.ReadCollection();
			bo.ClientGroup = (ClientGroup) clientGroups[0];

			bo.Name = Name;
            bo.Address1 = Address1;
            bo.Address2 = Address2;
            bo.PostCode = PostCodeID;
            bo.PostOffice = PostOffice;
			bo.State = State;
			bo.Tel1 = Tel1;
			bo.Tel2 = Tel2;
			bo.Fax1 = Fax1;
			bo.Fax2 = Fax2;
			bo.Email = Email;
			bo.Web = Web;

			bo.TaxExempt = TaxExempt.GetValueOrDefault ();
			bo.VATPercent = VATPercent.GetValueOrDefault ();

			bo.Write ();
			return bo;
		}

		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder ();
			sb.AppendFormat ("{0},", QuotedString (Name));
            sb.AppendFormat ("{0},", QuotedString (Address1));
            sb.AppendFormat ("{0},", QuotedString (Address2));
            // A post code is written back as its Code, so the line has the same shape as the input
            // column.
            if (PostCodeID != null)
                sb.AppendFormat ("{0},", PostCodeID.Code);
            else
                sb.AppendFormat ("{0},", String.Empty);
            sb.AppendFormat ("{0},", QuotedString (PostOffice));
			sb.AppendFormat ("{0},", State);
			sb.AppendFormat ("{0},", Tel1);
			sb.AppendFormat ("{0},", Tel2);
			sb.AppendFormat ("{0},", Fax1);
			sb.AppendFormat ("{0},", Fax2);
			sb.AppendFormat ("{0},", Email);
			sb.AppendFormat ("{0},", Web);
			sb.AppendFormat ("{0},", TaxExempt);
			sb.AppendFormat ("{0}", VATPercent);

			return sb.ToString ();
		}
	}

	#region Field Converters

	class VehicleTareWeightConverter : ConverterBase
	{
		public override string FieldToString(object from)
		{
			return base.FieldToString (from);
		}

		/// <summary>
		/// The text is parsed with the current culture's number format.
		/// </summary>
		public override object StringToField(string from)
		{
		    TelreTia.Common.BusinessObjects.VehicleWeight result = new VehicleWeight();
			result.TaraWeight = Convert.ToDecimal (from);
			return result;
		}
	}


	class ClientContactConverter : ConverterBase
	{
		public override string FieldToString(object from)
		{
			return base.FieldToString (from);
		}

		/// <summary>
		/// Splits on single spaces. For example, "A" gives Name A and SurName n/a, while "A B C"
		/// gives A and C, dropping the middle word. An empty value gives n/a for both.
		/// </summary>
		public override object StringToField(string from)
		{
			var contact = new ClientContact ();
			string firstName = "n/a";
			string lastName = "n/a";

			if (!String.IsNullOrEmpty (from))
			{
				string[] names = from.Split (' ');

				if (names.Length == 1)
				{
					firstName = names.First ();
				}
				if (names.Length >= 2)
				{
					firstName = names.First ();
					lastName = names.Last ();
				}
			}

			contact.Name = firstName;
			contact.SurName = lastName;
			return contact;
		}
	}


	class DateConverter : ConverterBase
	{
		public override string FieldToString(object from)
		{
			return base.FieldToString (from);
		}

		/// <summary>
		/// An empty value gives DateTime.MinValue; any other text is parsed with the current
		/// culture.
		/// </summary>
		public override object StringToField(string from)
		{
			System.DateTime date = System.DateTime.MinValue;
			if (!String.IsNullOrEmpty (from))
			{
				date = Convert.ToDateTime (from);
			}
			return date;
		}
	}

    class PostCodeConverter : ConverterBase
    {
        public override string FieldToString(object from)
        {
            return base.FieldToString(from);
        }

        /// <summary>
        /// Looks up the post code ID for the text, then reads that row. Any exception during the
        /// lookup is swallowed, and both that case and no match return a new, empty PostCode.
        /// </summary>
        public override object StringToField(string from)
        {
            var result = new PostCode();
            if (!String.IsNullOrEmpty(from))
            {
                try
                {
                    var postCodes = new GenericCollection("PostCodes");
                    postCodes.Criteria = "RecordDeleted = 0 AND ID = " + new PostCode().GetIDFromZipCode(from);
                    postCodes.OrderBy = "PostCode";
                    postCodes.ReadCollection();
                    if (postCodes.Count > 0)
                    {
                        result = (PostCode)postCodes[0];
                    }
                }
                catch
                {}
                finally                {                }
            }
            return result;
        } 
    }

	class ProductUnitConverter : ConverterBase
	{
		public override string FieldToString(object from)
		{
			return base.FieldToString (from);
		}

		/// <summary>
		/// The column must hold a numeric unit ID, since Convert.ToInt32 throws on other text. An
		/// empty value gives a new Unit.
		/// </summary>
		public override object StringToField(string from)
		{
			var bo = new Unit ();
			if (!String.IsNullOrEmpty (from))
			{
				var units = new GenericCollection ("Units");
				units.Criteria = "RecordDeleted = 0 AND ID = " + Convert.ToInt32 (from);
				units.OrderBy = "Name";
				units.ReadCollection ();
				bo = (Unit)units[0];
			}
			return bo;
		}
	}

	class TaxExemptConverter : ConverterBase
	{
		public override string FieldToString(object from)
		{
			return base.FieldToString (from);
		}

		public override object StringToField(string from)
		{
		    // YES or TRUE in any case, or exactly 1, gives true. For example, "Yes" is true, while
		    // "0" or "no" is false.
		    return (from.ToUpper () == "YES" || from.ToUpper () == "TRUE" || from == "1");
		}
	}

	#endregion
}
