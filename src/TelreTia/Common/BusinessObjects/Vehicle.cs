/*
 * Maps rows of the Vehicles and VehicleWeights tables to typed properties, each reading or writing
 * one column by name through the PersistentObject helpers. A vehicle holds number and text columns
 * plus three links, to a company, a vehicle group and an owning client, each kept in an ID column.
 * A vehicle weight links back to a vehicle through VehicleID and records a tare weight, the date
 * it was taken, a maximum weight, a flag and remarks.
 */
using System;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A vehicle (table Vehicles).</summary>
    public class Vehicle : PersistentObject
    {
        public Vehicle()
            : base("Vehicles")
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

        public string RegNo
        {
            get { return GetString("RegNo"); }
            set { SetValue("RegNo", value); }
        }

        public string State
        {
            get { return GetString("State"); }
            set { SetValue("State", value); }
        }

        /// <summary>
        /// Year is kept as text, not as a number, so it carries whatever string the column holds.
        /// </summary>
        public string Year
        {
            get { return GetString("Year"); }
            set { SetValue("Year", value); }
        }

        public string Make
        {
            get { return GetString("Make"); }
            set { SetValue("Make", value); }
        }

        public string Model
        {
            get { return GetString("Model"); }
            set { SetValue("Model", value); }
        }

        public string Color
        {
            get { return GetString("Color"); }
            set { SetValue("Color", value); }
        }

        public Company Company
        {
            get { return GetObject<Company>("CompanyID"); }
            set { SetValue("CompanyID", value); }
        }

        public VehicleGroup VehicleGroup
        {
            get { return GetObject<VehicleGroup>("VehicleGroupID"); }
            set { SetValue("VehicleGroupID", value); }
        }

        /// <summary>
        /// The owner is a Client, held in the OwnerID column rather than a column named after the
        /// property.
        /// </summary>
        public Client Owner
        {
            get { return GetObject<Client>("OwnerID"); }
            set { SetValue("OwnerID", value); }
        }

        public string Remarks
        {
            get { return GetString("Remarks"); }
            set { SetValue("Remarks", value); }
        }
    }

    /// <summary>A stored tare weight of a vehicle (table VehicleWeights).</summary>
    public class VehicleWeight : PersistentObject
    {
        public VehicleWeight()
            : base("VehicleWeights")
        {
        }

        public Vehicle Vehicle
        {
            get { return GetObject<Vehicle>("VehicleID"); }
            set { SetValue("VehicleID", value); }
        }

        /// <summary>
        /// TaraWeight and MaxWeight use decimal, so weights keep their decimal fraction digits
        /// without binary rounding.
        /// </summary>
        public decimal TaraWeight
        {
            get { return GetDecimal("TaraWeight"); }
            set { SetValue("TaraWeight", value); }
        }

        public DateTime TaraDate
        {
            // The only date column in these two classes, read through GetDate.
            get { return GetDate("TaraDate"); }
            set { SetValue("TaraDate", value); }
        }

        public decimal MaxWeight
        {
            get { return GetDecimal("MaxWeight"); }
            set { SetValue("MaxWeight", value); }
        }

        public bool Flag1
        {
            get { return GetBool("Flag1"); }
            set { SetValue("Flag1", value); }
        }

        public string Remarks
        {
            get { return GetString("Remarks"); }
            set { SetValue("Remarks", value); }
        }
    }
}
