using System;
using System.Text;
using FileHelpers;
using TelreTia.Common.DBEngine;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
	/// <summary>
	/// Defines delimited FileHelper record buffer class for Client.
	/// </summary>
	[IgnoreFirst]
	[IgnoreEmptyLines()]
	[DelimitedRecord(",")]
	class SellerImportInfo : ClientImportInfo
	{
		/// <summary>
		/// DLNumber
		/// </summary>
		public string DriversLicenseNbr;

		/// <summary>
		/// Drivers License type
		/// </summary>
		public string DriversLicense;
		
		/// <summary>
		/// Date of bith Date
		/// </summary>
        [FieldConverter(typeof(DateConverter))]
		public DateTime? DateOfBirth;
		
		/// <summary>
		/// Client Employeer
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForBoth)]
		public string Employeer;
		
		/// <summary>
		/// Client Employeer Phone
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForBoth)]
		public string EmployeerPhone;
		
		/// <summary>
		/// Height
		/// </summary>
		public string Height;
		
		/// <summary>
		/// Weight
		/// </summary>
		public string Weight;
		
		/// <summary>
		/// Eye Color
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForBoth)]
		public string EyeColor;
		
		/// <summary>
		/// Hair Color
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForBoth)]
		public string HairColor;
		
		/// <summary>
		/// Marks
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForBoth)]
		public string Marks;
		
		/// <summary>
		/// Sex
		/// </summary>
		public string Sex;

		/// <summary>
		/// Race
		/// </summary>
		public string Race;

		/// <summary>
		/// First Name
		/// </summary>
		public string FirstName;
		
		/// <summary>
		/// Middle Name
		/// </summary>
		public string MiddleName;
		
		/// <summary>
		/// Last Name
		/// </summary>
		public string LastName;
		
		/// <summary>
		/// Remarks
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForBoth)]
		public string Remarks;
		
		/// <summary>
		/// Columns are mapped in field declaration order, so this field is the final column of each
		/// record and any new field must sit at its file position.
		/// </summary>
		[FieldConverter(typeof(DateConverter))]
		public DateTime? IDExpiration;	
	
		/// <summary>
		/// Translate Info to BusinessObject
		/// </summary>
		/// <returns></returns>
		public override PersistentObject ToBusinessObject()
		{
			// The base conversion must return a Client, or this cast throws InvalidCastException.
			// Every seller record becomes a Certified client, whatever type the base conversion
			// set.
			Client newClientBO = (Client)base.ToBusinessObject();
			newClientBO.ClientType = ClientType.Certified;
			newClientBO.DriversLicenseNbr = DriversLicenseNbr;
			newClientBO.DriversLicense = DriversLicense;
			// A blank birth date gives DateTime.MinValue, not null, on the business object.
			newClientBO.DateOfBirth = DateOfBirth.GetValueOrDefault();
			newClientBO.Employeer = Employeer;
			newClientBO.EmployeerPhone = EmployeerPhone;
			newClientBO.Height = Height;
			newClientBO.Weight = Weight;
			newClientBO.EyeColor = EyeColor;
			newClientBO.HairColor = HairColor;
			newClientBO.Marks = Marks;
			newClientBO.Sex = Sex;
			newClientBO.Race = Race;
			newClientBO.FirstName =	FirstName;
			newClientBO.MiddleName = MiddleName;
			newClientBO.LastName = LastName;
			newClientBO.Remarks = Remarks;
			// A blank expiration also gives DateTime.MinValue.
			newClientBO.IDExpiration = IDExpiration.GetValueOrDefault();
			return newClientBO;
		}

		/// <summary>
		/// ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Starts from the base record's text and a comma, and each field after it ends with a
			// comma except the last, so the line stays one delimited row.
			StringBuilder sb = new StringBuilder(base.ToString() + ",");
			sb.AppendFormat("{0},", DriversLicenseNbr);
			sb.AppendFormat("{0},", DriversLicense);
			// A null date gives an empty string here, which leaves that column empty.
			sb.AppendFormat("{0},", DateOfBirth.ToString());
			sb.AppendFormat("{0},", QuotedString(Employeer));
			sb.AppendFormat("{0},", QuotedString(EmployeerPhone));
			sb.AppendFormat("{0},", Height);
			sb.AppendFormat("{0},", Weight);
			sb.AppendFormat("{0},", EyeColor);
			sb.AppendFormat("{0},", HairColor);
			sb.AppendFormat("{0},", QuotedString(Marks));
			sb.AppendFormat("{0},", Sex);
			sb.AppendFormat("{0},", Race);
			sb.AppendFormat("{0},", FirstName);
			sb.AppendFormat("{0},", MiddleName);
			sb.AppendFormat("{0},", LastName);
			sb.AppendFormat("{0},", QuotedString(Remarks));
			sb.AppendFormat("{0}", IDExpiration.ToString());
			return sb.ToString();
		}
	}
}
