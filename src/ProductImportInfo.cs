/*
 * Defines the CSV record for products, read in field declaration order. ToBusinessObject builds an
 * unsaved Product with the next reference number for the current company, the product group and
 * product type with ID 1, zeroed pricing extras and the parsed columns. ToString rebuilds the CSV
 * line in the same column order.
 */
using System;
using System.Text;
using FileHelpers;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace Weighing_System
{
	/// <summary>
	/// Summary description for ProductImportInfo.
	/// </summary>
	[IgnoreFirst]
	[IgnoreEmptyLines]
	[DelimitedRecordAttribute(",")]
	class ProductImportInfo : ImportInfo
	{
		[FieldQuoted(QuoteMode.OptionalForRead)]
		public string Name;

		/// <summary>
		/// Parsed by ProductUnitConverter from a numeric unit ID.
		/// </summary>
		[FieldConverter(typeof (ProductUnitConverter))]
		public Unit UnitID;

		/// <summary>
		/// Empty numeric columns become 0, here and in the decimal fields below. GetValueOrDefault
		/// in ToBusinessObject also turns any null into 0.
		/// </summary>
		[FieldNullValue (typeof (decimal), "0")]
		public decimal? UnitPrice;

        [FieldNullValue(typeof(decimal), "0")]
        public decimal? VATPercent;

		public string QBCOGSAccount;

		public string QBIncomeAccount;

		public string QBAssetAccount;

		[FieldQuoted(QuoteMode.OptionalForRead)]
		public string Remarks;

		[FieldNullValue(typeof(decimal), "0")]
		public decimal? InventoryAmount;

		[FieldNullValue(typeof(decimal), "0")]
		public decimal? CostUnitPrice;

		/// <summary>
		/// Unlike the client and vehicle records, this does not call Write; the product is stored
		/// only by the Write in SaveRecords.
		/// </summary>
		public override PersistentObject ToBusinessObject()
		{
			var product = new Product();
			product.RefNo = Convert.ToInt32 (DBAccess.GetNextRefNo ("Products", BOLibrary.CurrentCompany));
			product.Category = ProductCategory.Category_Product;
			product.Direction = 3;
			product.Company = BOLibrary.CurrentCompany;
		    product.ImpuritiesPercent = decimal.Zero;
			product.HumidityPercent = decimal.Zero;
			product.PriceThreshold = decimal.Zero;
			product.CalcFormulaId = 0;
			product.TaxExcise = decimal.Zero;
			product.MinTotalPrice = decimal.Zero;

			var productGroups = new GenericCollection ("ProductGroups");
			productGroups.Criteria = "RecordDeleted = 0 AND ID = 1";
			productGroups.OrderBy = "Name";
			productGroups.ReadCollection ();
			product.ProductGroup = (ProductGroup)productGroups[0];

			var productTypes = new GenericCollection ("ProductTypes");
			productTypes.Criteria = "RecordDeleted = 0 AND ID = 1";
			productTypes.OrderBy = "Name";
			productTypes.ReadCollection ();
			product.ProductType = (ProductType)productTypes[0];

			product.Name = Name;
			product.Unit = UnitID;
			product.UnitPrice = UnitPrice.GetValueOrDefault();
		    product.VATPercent = VATPercent.GetValueOrDefault();
			product.QBCOGSAccount = QBCOGSAccount;
			product.QBIncomeAccount = QBIncomeAccount;
			product.QBAssetAccount = QBAssetAccount;
			product.Remarks = Remarks;

			product.InventoryAmount = InventoryAmount.GetValueOrDefault();
			product.CostUnitPrice = CostUnitPrice.GetValueOrDefault();

			return product;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder ();
			sb.AppendFormat ("{0},", QuotedString (Name));
			// Nullable numbers are written with default formatting, so a null value gives an empty
			// column.
			sb.AppendFormat ("{0},", UnitID);
			sb.AppendFormat ("{0},", UnitPrice);
			sb.AppendFormat ("{0},", VATPercent);
			sb.AppendFormat ("{0},", QBCOGSAccount);
			sb.AppendFormat ("{0},", QBIncomeAccount);
			sb.AppendFormat ("{0},", QBAssetAccount);
			sb.AppendFormat ("{0},", QuotedString(Remarks));
			sb.AppendFormat ("{0},", InventoryAmount);
			sb.AppendFormat ("{0}", CostUnitPrice);
			return sb.ToString ();
		}
	}
}
