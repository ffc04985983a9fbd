/*
 * Base for import readers. It holds the source path and failure count that subclasses fill, plus
 * the shared output file paths under an Imports folder in the application directory. Its factory
 * returns a CSV reader for the CSV format and null for Excel or any other format.
 */
using System;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
	/// <summary>
	/// Reads a CSV file
	/// </summary>
	public class ImportFormatReader
	{
		protected string m_sourceFilePath;

        /// <summary>
        /// These paths are computed once when the type initializes, so changing ImportDirectory
        /// later does not move the two derived file paths.
        /// </summary>
        public static string ImportDirectory = AppDomain.CurrentDomain.BaseDirectory + @"Imports\";
        public static string ErrorsFilePath = String.Format("{0}FailedImportErrors.txt", ImportDirectory);
        public static string FailedImportsFilePath = String.Format("{0}FailedImportRecords.csv", ImportDirectory);

		protected int m_failedRecordsCount = 0;

		public ImportFormatReader ()
		{
		}

		public static IImportFormatReader ImportReader (ImportFormat format, ImportType type, string path)
		{
			switch (format)
			{
				case ImportFormat.CSV:
					return new CSVImportFormatReader (type, path);
				case ImportFormat.Excel:
					return null;
			}
			return null;
		}
	}
}
