// Replacement for Stimulsoft.Report (Stimulsoft Reports.Net, a commercial report engine that is
// not available here): the members the program calls. Loading, rendering and exporting a report
// template are not written yet and throw NotImplementedException.

using System;
using System.Collections.Generic;
using System.Data;

namespace Stimulsoft.Report
{
    public enum StiExportFormat
    {
        Pdf
    }

    /// <summary>
    /// A report: a template (.mrt) filled with registered data, rendered and exported.
    /// </summary>
    public class StiReport : IDisposable
    {
        private readonly Dictionary<string, object> m_Variables = new Dictionary<string, object>();

        public StiReport()
        {
            Dictionary = new StiDictionary();
            DataSources = new List<DataSet>();
        }

        public StiDictionary Dictionary { get; private set; }

        /// <summary>
        /// The data sets registered with RegData.
        /// </summary>
        public List<DataSet> DataSources { get; private set; }

        /// <summary>
        /// A report variable.
        /// </summary>
        public object this[string name]
        {
            get { return m_Variables[name]; }
            set { m_Variables[name] = value; }
        }

        public void Load(string path)
        {
            throw new NotImplementedException();
        }

        public void RegData(DataSet dataSet)
        {
            DataSources.Add(dataSet);
        }

        public void Compile()
        {
            throw new NotImplementedException();
        }

        public void Render(bool showProgress)
        {
            throw new NotImplementedException();
        }

        public void ExportDocument(StiExportFormat format, string fileName)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The report's dictionary: its database connections.
    /// </summary>
    public class StiDictionary
    {
        public List<object> Databases { get; } = new List<object>();
    }
}
