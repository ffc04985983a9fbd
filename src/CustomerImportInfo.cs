/*
 * Extends the client record with two contacts and remarks, read as columns after the client
 * columns. ToBusinessObject writes the client through the base method, then writes each present
 * contact linked to that client.
 */
using System.Text;
using FileHelpers;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace Weighing_System
{
	/// <summary>
	/// Summary description for CustomerImportInfo.
	/// </summary>
	[IgnoreFirst]
	[IgnoreEmptyLines]
	[DelimitedRecordAttribute(",")]
	class CustomerImportInfo : ClientImportInfo
	{
		[FieldQuoted(QuoteMode.OptionalForRead)]
		[FieldConverter(typeof (ClientContactConverter))]
        public ClientContact contact1;

		[FieldQuoted(QuoteMode.OptionalForRead)]
		public string Contact1Phone;

		[FieldQuoted(QuoteMode.OptionalForRead)]
		[FieldConverter (typeof (ClientContactConverter))]
		public ClientContact contact2;

		[FieldQuoted(QuoteMode.OptionalForRead)]
		public string Contact2Phone;

		[FieldQuoted(QuoteMode.OptionalForRead)]
		public string Remarks;

		public override PersistentObject ToBusinessObject ()
		{
			var client = (Client)base.ToBusinessObject();

			if (contact1 != null)
			{
				contact1.Client = client;
				contact1.Tel1 = Contact1Phone;
				contact1.Write ();
			}

			if (contact2 != null)
			{
				contact2.Client = client;
				contact2.Tel1 = Contact2Phone;
				contact2.Write ();
			}

			// This is set after the base method has already written the client, so it is stored
			// only by the Write that SaveRecords calls on the returned object.
			client.Remarks = Remarks;

			return client;
		}

		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder (base.ToString () + ",");

			if (contact1 != null)
			{
				sb.AppendFormat ("{0} {1},", contact1.Name, contact1.SurName);
				sb.AppendFormat ("{0},", Contact1Phone);
			}
			else
			{
				// A missing contact still fills its two columns, writing a single space and an
				// empty phone, so the Remarks column keeps its position.
				sb.AppendFormat ("{0} {1},", string.Empty, string.Empty);
				sb.AppendFormat ("{0},", string.Empty);
			}

			if (contact2 != null)
			{
				sb.AppendFormat ("{0} {1},", contact2.Name, contact2.SurName);
				sb.AppendFormat ("{0},", Contact2Phone);
			}
			else
			{
				sb.AppendFormat ("{0} {1},", string.Empty, string.Empty);
				sb.AppendFormat ("{0},", string.Empty);
			}
			sb.AppendFormat ("{0}", QuotedString(Remarks));

			return sb.ToString ();
		}
	}
}
