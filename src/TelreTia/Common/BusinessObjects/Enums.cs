/*
 * Declares the enums that the business objects store as int columns and cast back on read, so each
 * member's number is part of the stored data. Only OrderStatuses fixes its numbers explicitly. The
 * others count from 0 in declaration order, so inserting or reordering members changes what stored
 * rows mean.
 */
namespace TelreTia.Common.BusinessObjects
{
    /// <summary>Status of an order (weighing ticket), stored in Orders.Status.</summary>
    public enum OrderStatuses
    {
        /// <summary>
        /// The numbers follow neither workflow nor name order (Finishing is 3, after Finished at
        /// 2), so any new status needs a fresh number.
        /// </summary>
        New = 0,
        Saving = 1,
        Finished = 2,
        Finishing = 3,
        Ready_To_Finish = 4,
        InCourse = 5,
        Weighed = 6,
        Incomplete = 7,
        ordOpen = 8,
        ordTemporarySaved = 9
    }

    public enum BusinessTypes
    {
        Retail,
        Recycling,
        Aggregate,
        Laboratory,
        Toll
    }

    public enum TelreTiaApps
    {
        Weighing
    }

    public enum ExportTypes
    {
        None,
        Manual,
        Automatic
    }

    public enum GroupEmailTypes
    {
        NoGrouping,
        GroupByVehicle,
        GroupByCustomer,
        GroupBySupplier,
        ProjectClient,
        GroupByProduct
    }

    public enum UserActivities
    {
        LogOut
    }

    public enum ClientType
    {
        ClientType_Client,
        Certified
    }

    public enum ProductCategory
    {
        Category_Product
    }

    /// <summary>The application settings read through SetLibrary.GetAppSetting.</summary>
    public enum AppSettingsItems
    {
        TicketTemplatePath,
        PrinterName,
        ShiftPrinter,
        SecondPrinterTicketTemplatePath,
        SecondPrinterShiftPrinter,
        SecondPrinterTemplate,
        SecondPrinterName,
        ReceiptTemplatePath,
        PrintSecondReceipt,
        ReceiptPrintingMethod,
        ClientPrinterName,
        ManagerEmails,
        NagAllowSendEmail
    }
}
