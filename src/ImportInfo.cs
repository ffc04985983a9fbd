/*
 * Base CSV record type. Subclasses override ToBusinessObject, which returns null here, and
 * ImportInfoWithType maps an ImportType to a blank record whose type picks the parser.
 */
using FileHelpers;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace Weighing_System
{
	/// <summary>
	/// Summary description for ImportInfo.
	/// </summary>
	[IgnoreFirst]
	[DelimitedRecordAttribute(",")]
	[IgnoreEmptyLines]
	public class ImportInfo
	{
		public virtual PersistentObject ToBusinessObject ()
		{
			return null;
		}

		public static ImportInfo ImportInfoWithType (ImportType type)
		{
			switch (type)
			{
				case ImportType.Customer:
					return new CustomerImportInfo ();
				case ImportType.Seller:
					return new SellerImportInfo ();
				case ImportType.Product:
					return new ProductImportInfo ();
				// Vehicle maps to the weights record, so vehicle imports carry the tare columns.
				// Any type not listed gives null.
				case ImportType.Vehicle:
					return new VehicleWeightsImportInfo ();
			}
			return null;
		}

		protected string QuotedString (string inString)
		{
			// Quotes only text that contains a comma; for example, a,b becomes "a,b". A null
			// argument throws.
			return (inString.Contains (",") ? string.Format ("\"{0}\"", inString) : inString);
		}
	}
}
