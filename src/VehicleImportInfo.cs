/*
 * Defines the CSV record for vehicles. ToBusinessObject creates a Vehicle with the next reference
 * number for the current company and the vehicle group with ID 1, and links an owner client when a
 * client ID is given. It then copies the text columns and writes the vehicle. ToString rebuilds
 * the CSV line.
 */
using System;
using System.Text;
using FileHelpers;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace Weighing_System
{
	/// <summary>
	/// Summary description for VehicleImportInfo.
	/// </summary>
	[IgnoreFirst]
	[IgnoreEmptyLines]	
	[DelimitedRecordAttribute (",")]
	class VehicleImportInfo : ImportInfo
	{
		[FieldQuoted (QuoteMode.OptionalForRead)]
		public string RegNo;

		[FieldQuoted (QuoteMode.OptionalForRead)]
		public string Name;

        [FieldQuoted(QuoteMode.OptionalForRead)]
        public string ClientId;

        [FieldQuoted (QuoteMode.OptionalForRead)]
		public string State;

        [FieldQuoted(QuoteMode.OptionalForRead)]
		public string Year;

        [FieldQuoted(QuoteMode.OptionalForRead)]
		public string Make;

        [FieldQuoted(QuoteMode.OptionalForRead)]
		public string Model;

        [FieldQuoted(QuoteMode.OptionalForRead)]
		public string Color;

		[FieldQuoted (QuoteMode.OptionalForRead)]
		public string Remarks;

		public override PersistentObject ToBusinessObject()
		{
			var bo = new Vehicle();
			bo.RefNo = Convert.ToInt32 (DBAccess.GetNextRefNo ("Vehicles", BOLibrary.CurrentCompany));
			bo.Company = BOLibrary.CurrentCompany;
			
			var vehicleGroups = new GenericCollection ("VehicleGroups");
			vehicleGroups.Criteria = "RecordDeleted = 0 AND ID = 1";
			vehicleGroups.OrderBy = "Name";
			vehicleGroups.ReadCollection ();
			bo.VehicleGroup = (VehicleGroup)vehicleGroups[0];

			// Only an empty string skips the owner lookup. A non-empty value must be an integer
			// client ID, and a null one becomes ID 0 through Convert.ToInt32.
			if (ClientId != string.Empty)
			{
				var clients = new GenericCollection ("Clients");
				clients.Criteria = "RecordDeleted = 0 AND ID = " + Convert.ToInt32 (ClientId);
				clients.OrderBy = "Name";
				clients.ReadCollection ();
				bo.Owner = (Client)clients[0];
			}

		    // Registration numbers keep only their first 30 characters; for example, a
		    // 35-character value loses its last 5.
		    bo.RegNo = RegNo.Length > 30 ? RegNo.Substring(0, 30) : RegNo;
            bo.Name = Name;
            bo.Year = Year;
            bo.Make = Make;
            bo.Model = Model;
            bo.Color = Color;
            bo.Remarks = Remarks;
		    
			bo.Write ();
			return bo;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder ();
			sb.AppendFormat ("{0},", QuotedString (RegNo));
			sb.AppendFormat ("{0},", QuotedString (Name));
			sb.AppendFormat ("{0},", QuotedString (ClientId));
			sb.AppendFormat ("{0},", QuotedString (State));
			sb.AppendFormat ("{0},", QuotedString (Year));
			sb.AppendFormat ("{0},", QuotedString (Make));
			sb.AppendFormat ("{0},", QuotedString (Model));
			sb.AppendFormat ("{0},", QuotedString (Color));
			// Every column, including the last, ends with a comma, so a subclass can append its
			// own columns directly.
			sb.AppendFormat ("{0},", QuotedString (Remarks));

			return sb.ToString ();
		}
	}
}
