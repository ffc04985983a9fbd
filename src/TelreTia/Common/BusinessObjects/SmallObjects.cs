using System;
using System.Data.SqlClient;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A project (table Projects).</summary>
    public class Project : PersistentObject
    {
        public Project()
            : base("Projects")
        {
        }

        public string Code
        {
            get { return GetString("Code"); }
            set { SetValue("Code", value); }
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
    }

    /// <summary>A post (zip) code (table PostCodes; the code is its column PostCode, as callers order by it).</summary>
    public class PostCode : PersistentObject
    {
        public PostCode()
            : base("PostCodes")
        {
        }

        public string Code
        {
            get { return GetString("PostCode"); }
            set { SetValue("PostCode", value); }
        }

        /// <summary>The ID of the post code row (not deleted) with the given code; 0 when there is none.</summary>
        public int GetIDFromZipCode(string zipCode)
        {
            using (SqlConnection connection = DBAccess.OpenConnection())
            using (SqlCommand command = new SqlCommand("SELECT MIN(ID) FROM PostCodes WHERE RecordDeleted = 0 AND PostCode = @PostCode", connection))
            {
                command.Parameters.AddWithValue("@PostCode", zipCode);
                object id = command.ExecuteScalar();
                return id == DBNull.Value ? 0 : Convert.ToInt32(id);
            }
        }

        public override string ToString()
        {
            return Code;
        }
    }

    /// <summary>A group of clients (table ClientGroups).</summary>
    public class ClientGroup : PersistentObject
    {
        public ClientGroup()
            : base("ClientGroups")
        {
        }
    }

    /// <summary>A group of products (table ProductGroups).</summary>
    public class ProductGroup : PersistentObject
    {
        public ProductGroup()
            : base("ProductGroups")
        {
        }
    }

    /// <summary>A type of product (table ProductTypes).</summary>
    public class ProductType : PersistentObject
    {
        public ProductType()
            : base("ProductTypes")
        {
        }
    }

    /// <summary>A unit of measure (table Units); Category above 0 means counted, not weighed.</summary>
    public class Unit : PersistentObject
    {
        public Unit()
            : base("Units")
        {
        }

        public int Category
        {
            get { return GetInt("Category"); }
            set { SetValue("Category", value); }
        }

        /// <summary>The unit as written in import files: its ID.</summary>
        public override string ToString()
        {
            return ID.ToString();
        }
    }

    /// <summary>A group of vehicles (table VehicleGroups).</summary>
    public class VehicleGroup : PersistentObject
    {
        public VehicleGroup()
            : base("VehicleGroups")
        {
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }
    }

    /// <summary>A cash drawer (table CashDrawer).</summary>
    public class CashDrawer : PersistentObject
    {
        public CashDrawer()
            : base("CashDrawer")
        {
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        public decimal Balance
        {
            get { return GetDecimal("Balance"); }
            set { SetValue("Balance", value); }
        }

        public decimal WarningLevel
        {
            get { return GetDecimal("WarningLevel"); }
            set { SetValue("WarningLevel", value); }
        }
    }

    /// <summary>
    /// A logged user activity (table Activities); Presence 0 none, 1 present, 2 leaving. It belongs
    /// to the current company and department, whose RefNo series it takes.
    /// </summary>
    public class Activities : PersistentObject
    {
        public Activities()
            : base("Activities")
        {
            SetValue("CompanyID", BOLibrary.CurrentCompany);
            SetValue("DepartmentID", BOLibrary.CurrentDepartment);
        }

        public int RefNo
        {
            get { return GetInt("RefNo"); }
            set { SetValue("RefNo", value); }
        }

        public int UserID
        {
            get { return GetInt("UserID"); }
            set { SetValue("UserID", value); }
        }

        public int OrderID
        {
            get { return GetInt("OrderID"); }
            set { SetValue("OrderID", value); }
        }

        public int Type
        {
            get { return GetInt("Type"); }
            set { SetValue("Type", value); }
        }

        public int Presence
        {
            get { return GetInt("Presence"); }
            set { SetValue("Presence", value); }
        }
    }
}
