/*
 * Imports records of one chosen kind from a CSV file into the database in two passes. The
 * constructor turns the ImportType into a blank ImportInfo whose runtime type picks the
 * FileHelpers record class. Import then parses the whole file, and afterwards converts and writes
 * each parsed record. Lines that fail to parse and records that fail to write both go to the
 * shared error and failed-records files. m_failedRecordsCount ends as the sum of the two failure
 * counts, so ReadRecords must run before SaveRecords.
 */
using System;
using System.Linq;
using FileHelpers;
using System.Collections.Generic;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
	public class CSVImportFormatReader : ImportFormatReader, IImportFormatReader
	{
		/// <summary>
		/// Used only for its runtime type, which ReadRecords tests to choose the record class
		/// FileHelpers parses into.
		/// </summary>
		private ImportInfo m_classMap;

		int IImportFormatReader.FailedRecords
		{
            get { return m_failedRecordsCount; }
		}

		public CSVImportFormatReader ()
		{

		}

		public CSVImportFormatReader (ImportType type, string sourceFilePath)
		{
			m_classMap = ImportInfo.ImportInfoWithType (type);
			m_sourceFilePath = sourceFilePath;
		}

		List<ImportInfo> IImportFormatReader.Import()
		{
			var records = ReadRecords ();
			SaveRecords (records);
			return records;
		}

		/// <summary>
		/// Reads the records from the .csv file
		/// </summary>
		/// <returns>All Records that were read</returns>
		private List<ImportInfo> ReadRecords ()
		{
			// Subclasses are tested before their bases (CustomerImportInfo before
			// ClientImportInfo, VehicleWeightsImportInfo before VehicleImportInfo) because an is
			// test also matches a derived object. When m_classMap is null or of no listed type,
			// the method returns null.
			if (m_classMap is CustomerImportInfo)
			{
				return ReadRecords (new FileHelperEngine <CustomerImportInfo> ());
			}
			else if (m_classMap is SellerImportInfo)
			{
				return ReadRecords (new FileHelperEngine <SellerImportInfo> ());
			}
			else if (m_classMap is ProductImportInfo)
			{
				return ReadRecords (new FileHelperEngine <ProductImportInfo> ());
			}
			else if (m_classMap is VehicleWeightsImportInfo)
			{
				return ReadRecords (new FileHelperEngine <VehicleWeightsImportInfo>());
			}
			else if (m_classMap is ClientImportInfo)
			{
				return ReadRecords (new FileHelperEngine <ClientImportInfo> ());
			}
			else if (m_classMap is VehicleImportInfo)
			{
				return ReadRecords (new FileHelperEngine <VehicleImportInfo> ());
			}
			return null;
		}

		/// <summary>
		/// Reads Records from the Source File
		/// </summary>
		/// <typeparam name="T">Type of the info object</typeparam>
		/// <param name="engine">Engine that reads the file for the specific ImportType asked for from the User</param>
        private List<ImportInfo> ReadRecords<T> (FileHelperEngine<T> engine) where T : ImportInfo
        {
            // SaveAndContinue makes bad lines collect in ErrorManager instead of stopping the
            // read.
            engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;
            var records = engine.ReadFile(m_sourceFilePath).ToList<ImportInfo>();
            // Overwrites the failed-records file with the header first, so the appends that follow
            // build a CSV that starts with a header line.
            System.IO.File.WriteAllText(ImportFormatReader.FailedImportsFilePath, engine.HeaderText);
            SaveFailedFileReads(engine.ErrorManager, engine.HeaderText);
            // Assigns rather than adds; SaveSQLWriteErrors later adds the write failures to this
            // count.
            m_failedRecordsCount = engine.ErrorManager.Errors.Count();
            return records;
        }

		protected void SaveFailedFileReads(ErrorManager errorManager, string headers)
		{
			errorManager.SaveErrors(ImportFormatReader.ErrorsFilePath);

			var failedRecords = new List<string>();
			foreach (var error in errorManager.Errors)
			{
				failedRecords.Add(error.RecordString);
			}

			WriteCollection(failedRecords, ImportFormatReader.FailedImportsFilePath);
		}

		private void SaveRecords (List<ImportInfo> records)
        {
            var failedRecords = new List<ImportInfo>();
            var errors = new List<string>();
            foreach (var record in records)
            {
                try
                {
                    // Each record gets its own try, so a failure, including the exception from a
                    // null returned by ToBusinessObject, does not stop the remaining writes. Each
                    // failure produces an error line such as: SQL WRITE ERROR | <record as CSV> |
                    // <exception message>.
                    record.ToBusinessObject().Write();
                }
                catch (Exception ex)
                {
                    failedRecords.Add(record);
                    string error = string.Format("SQL WRITE ERROR | {0} | {1}", record.ToString(), ex.Message);
                    errors.Add(error);
                }
            }
            SaveSQLWriteErrors(failedRecords, errors); 
        }

        protected void SaveSQLWriteErrors(List<ImportInfo> failedRecords, List<string> errors)
        {
            WriteCollection(errors, ImportFormatReader.ErrorsFilePath);
            WriteCollection(failedRecords, ImportFormatReader.FailedImportsFilePath);
            m_failedRecordsCount += failedRecords.Count;
        }

        protected void WriteCollection<T>(List<T> collection, string path) where T : class
        {
            // Opens in append mode, creating the file if absent, so earlier content stays. Each
            // entry is written as its ToString, which for the record classes is a CSV line in
            // column order.
            using (var writer = new System.IO.StreamWriter (path, true))
            {
                foreach (var failedEntry in collection)
                {
                    writer.WriteLine(failedEntry.ToString());
                }
            }
        }
	}
}
