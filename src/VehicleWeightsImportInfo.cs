/*
 * Extends the vehicle record with a tare weight and a tare date. After the base method writes the
 * vehicle, a non-empty tare weight is written as a VehicleWeight linked to that vehicle.
 */
using System;
using System.Text;
using FileHelpers;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace Weighing_System
{
	/// <summary>
	/// Summary description for VehicleWeightsInfo.
	/// </summary>
	[IgnoreFirst]
	[IgnoreEmptyLines]
	[DelimitedRecordAttribute(",")]
	class VehicleWeightsImportInfo : VehicleImportInfo
	{
		/// <summary>
		/// An empty column becomes an empty string, which skips creating the weight record.
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForRead)]
		[FieldNullValue(typeof (string), "")]
		public string TareWeight;

		/// <summary>
		/// Dates are parsed as month/day/two-digit year, and an empty column takes the null value
		/// given here.
		/// </summary>
		[FieldQuoted(QuoteMode.OptionalForRead)]
		[FieldNullValue (typeof (DateTime), "01-01-1965")]
		[FieldConverter (ConverterKind.Date, "MM/dd/yy")]
		public DateTime TareDate;

		public override PersistentObject ToBusinessObject()
		{
			var vehicle = (Vehicle)base.ToBusinessObject();

			if (TareWeight != string.Empty)
			{
			    var weight = new VehicleWeight();
				// The text is parsed with the current culture's number format.
				weight.TaraWeight = Convert.ToDecimal (TareWeight);
				weight.Vehicle = vehicle;
				weight.TaraDate = TareDate;
				weight.Remarks = "Tare Weight";
				weight.Flag1 = false;
				weight.MaxWeight = decimal.Zero;
				weight.Write ();
			}

			return vehicle;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder (base.ToString ());
			sb.AppendFormat ("{0},", TareWeight);
			sb.AppendFormat ("{0},", TareDate);
			return sb.ToString ();
		}
	}
}
