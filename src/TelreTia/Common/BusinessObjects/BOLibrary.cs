/*
 * Holds the business layer's process-wide state as static properties that any code can read or
 * replace; nothing here loads them, so each value stays at its default until set. CurrentCompany
 * and CurrentDepartment start as new objects, which DBAccess.GetAppSetting treats as no scope, so
 * settings read before a choice is made are the unscoped ones. The Required flags start false, so
 * no ticket field is demanded until they are set.
 */
using System.Collections.Generic;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The business layer's current state: application, company, department, cash drawer and
    /// the department's options.
    /// </summary>
    public static class BOLibrary
    {
        /// <summary>
        /// Has no initializer, so it holds the enum's zero value, Weighing, until assigned.
        /// </summary>
        public static TelreTiaApps CurrentApplication { get; set; }

        /// <summary>The current company; a new (IsNew) one until the main window chooses one.</summary>
        public static Company CurrentCompany { get; set; } = new Company();

        /// <summary>The current department; a new (IsNew) one until the main window chooses one.</summary>
        public static Department CurrentDepartment { get; set; } = new Department();

        /// <summary>
        /// Null until assigned, as are Cameras and MediaPath.
        /// </summary>
        public static CashDrawer CashDrawer { get; set; }

        /// <summary>
        /// Null until assigned, so a list must be set before anything is added to it.
        /// </summary>
        public static List<string> Cameras { get; set; }

        public static string MediaPath { get; set; }

        /// <summary>
        /// Each option is a plain static flag, and setting it takes effect for every later reader
        /// in the process.
        /// </summary>
        public static bool AutoDeletePdfTicketFiles { get; set; }

        public static bool AllowMultiplePayments { get; set; }

        public static bool EnablePOSWindow { get; set; }

        public static bool BuyAsDefaultTicketDirection { get; set; }

        /// <summary>Minimum age of a seller; 0 means no minimum.</summary>
        public static int SellerMinimumAgeRequired { get; set; }

        // Fields a ticket must have before it can be finished.
        public static bool AccountEmailRequired { get; set; }
        public static bool Custom1Required { get; set; }
        public static bool Custom2Required { get; set; }
        public static bool Custom3Required { get; set; }
        public static bool Custom4Required { get; set; }
        public static bool Custom5Required { get; set; }
        public static bool CustomerRequired { get; set; }
        /// <summary>
        /// FacialImageRequired and FingerprintRequired, like the other Required flags, are only
        /// stored here; checking a ticket against them is done by the code that reads them.
        /// </summary>
        public static bool FacialImageRequired { get; set; }
        public static bool FingerprintRequired { get; set; }
        public static bool NotesRequired { get; set; }
        public static bool ProductDescRequired { get; set; }
        public static bool ProductGroupRequired { get; set; }
        public static bool ProductImageRequired { get; set; }
        public static bool ProductRequired { get; set; }
        public static bool ProjectAddressRequired { get; set; }
        public static bool ProjectCityRequired { get; set; }
        public static bool ProjectJobNumberRequired { get; set; }
        public static bool ProjectPONumberRequired { get; set; }
        public static bool ProjectRequired { get; set; }
        public static bool ProjectStateRequired { get; set; }
        public static bool ProjectZipRequired { get; set; }
        public static bool SellerAddressRequired { get; set; }
        public static bool SellerDOBRequired { get; set; }
        public static bool SellerDriversLicenseNumberRequired { get; set; }
        public static bool SellerEmployerPhoneNumberRequired { get; set; }
        public static bool SellerEmployerRequired { get; set; }
        public static bool SellerEthnicityRequired { get; set; }
        public static bool SellerEyeColorRequired { get; set; }
        public static bool SellerGenderRequired { get; set; }
        public static bool SellerHairColorRequired { get; set; }
        public static bool SellerHeightRequired { get; set; }
        public static bool SellerMarksRequired { get; set; }
        public static bool SellerPhoneNumberRequired { get; set; }
        public static bool SellerPhysicalAddressRequired { get; set; }
        /// <summary>
        /// Flags without a field suffix, such as SellerRequired, VehicleRequired or
        /// ProjectRequired, stand beside the detail flags for the same party; each is separate, and
        /// setting one sets no other.
        /// </summary>
        public static bool SellerRequired { get; set; }
        public static bool SellerValidDriversLicenseRequired { get; set; }
        public static bool SellerWeightRequired { get; set; }
        public static bool SignatureRequired { get; set; }
        public static bool VehicleColorRequired { get; set; }
        public static bool VehicleGroupRequired { get; set; }
        public static bool VehicleMakeRequired { get; set; }
        public static bool VehicleModelRequired { get; set; }
        public static bool VehicleRequired { get; set; }
        public static bool VehicleStateRequired { get; set; }
        public static bool VehicleYearRequired { get; set; }
    }
}
