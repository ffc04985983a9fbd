using System.Collections.Generic;

namespace Weighing_System
{
    /// <summary>
    /// Reads the records of an import file and saves them as business objects.
    /// </summary>
    public interface IImportFormatReader
    {
        int FailedRecords { get; }
        List<ImportInfo> Import();
    }

    public enum ImportType
    {
        Customer,
        Seller,
        Product,
        Vehicle
    }

    public enum ImportFormat
    {
        CSV,
        Excel
    }
}
