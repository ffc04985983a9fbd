/*
 * A product row of table Products, whose columns are read and set through the PersistentObject
 * field dictionary. Reference properties such as Company, Unit and Unit2 give business objects
 * that are read by ID on first access and then kept in the field. OrderLine.IsCounted looks at
 * Category and at both units' Category to decide whether a line is sold by count or by weight.
 * Empty numeric columns read as 0 and empty strings as the empty string.
 */
using System;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A product (table Products).</summary>
    public class Product : PersistentObject
    {
        public Product()
            : base("Products")
        {
        }

        public int RefNo
        {
            get { return GetInt("RefNo"); }
            set { SetValue("RefNo", value); }
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        /// <summary>
        /// Stored as an int and cast to ProductCategory; an empty column gives 0, and only a value
        /// above 0 makes OrderLine.IsCounted count the line.
        /// </summary>
        public ProductCategory Category
        {
            get { return (ProductCategory)GetInt("Category"); }
            set { SetValue("Category", (int)value); }
        }

        public int Direction
        {
            get { return GetInt("Direction"); }
            set { SetValue("Direction", value); }
        }

        /// <summary>
        /// An empty CompanyID gives a new unsaved Company, stored back in the field, which Write
        /// sends as NULL; setting an object writes its ID.
        /// </summary>
        public Company Company
        {
            get { return GetObject<Company>("CompanyID"); }
            set { SetValue("CompanyID", value); }
        }

        public ProductGroup ProductGroup
        {
            get { return GetObject<ProductGroup>("ProductGroupID"); }
            set { SetValue("ProductGroupID", value); }
        }

        public ProductType ProductType
        {
            get { return GetObject<ProductType>("ProductTypeID"); }
            set { SetValue("ProductTypeID", value); }
        }

        /// <summary>
        /// A line counts rather than weighs when this unit or Unit2 has Category above 0; with no
        /// UnitID the new Unit has Category 0, so it does not tip the choice.
        /// </summary>
        public Unit Unit
        {
            get { return GetObject<Unit>("UnitID"); }
            set { SetValue("UnitID", value); }
        }

        /// <summary>
        /// Read the same way as Unit, from its own column Unit2ID; OrderLine.IsCounted checks both
        /// units.
        /// </summary>
        public Unit Unit2
        {
            get { return GetObject<Unit>("Unit2ID"); }
            set { SetValue("Unit2ID", value); }
        }

        public bool Exportable
        {
            get { return GetBool("Exportable"); }
            set { SetValue("Exportable", value); }
        }

        /// <summary>
        /// Empty columns read 0m, so a product without a price or VAT rate gives 0 in either.
        /// </summary>
        public decimal UnitPrice
        {
            get { return GetDecimal("UnitPrice"); }
            set { SetValue("UnitPrice", value); }
        }

        public decimal CostUnitPrice
        {
            get { return GetDecimal("CostUnitPrice"); }
            set { SetValue("CostUnitPrice", value); }
        }

        public decimal VATPercent
        {
            get { return GetDecimal("VATPercent"); }
            set { SetValue("VATPercent", value); }
        }

        public decimal TaxExcise
        {
            get { return GetDecimal("TaxExcise"); }
            set { SetValue("TaxExcise", value); }
        }

        public decimal MinTotalPrice
        {
            get { return GetDecimal("MinTotalPrice"); }
            set { SetValue("MinTotalPrice", value); }
        }

        public decimal PriceThreshold
        {
            get { return GetDecimal("PriceThreshold"); }
            set { SetValue("PriceThreshold", value); }
        }

        public decimal ImpuritiesPercent
        {
            get { return GetDecimal("ImpuritiesPercent"); }
            set { SetValue("ImpuritiesPercent", value); }
        }

        public decimal HumidityPercent
        {
            get { return GetDecimal("HumidityPercent"); }
            set { SetValue("HumidityPercent", value); }
        }

        public decimal InventoryAmount
        {
            get { return GetDecimal("InventoryAmount"); }
            set { SetValue("InventoryAmount", value); }
        }

        public int CalcFormulaId
        {
            get { return GetInt("CalcFormulaId"); }
            set { SetValue("CalcFormulaId", value); }
        }

        public string QBCOGSAccount
        {
            get { return GetString("QBCOGSAccount"); }
            set { SetValue("QBCOGSAccount", value); }
        }

        public string QBIncomeAccount
        {
            get { return GetString("QBIncomeAccount"); }
            set { SetValue("QBIncomeAccount", value); }
        }

        public string QBAssetAccount
        {
            get { return GetString("QBAssetAccount"); }
            set { SetValue("QBAssetAccount", value); }
        }

        public string Remarks
        {
            get { return GetString("Remarks"); }
            set { SetValue("Remarks", value); }
        }
    }
}
