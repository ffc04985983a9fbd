using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// The rows of one table matching Criteria, in OrderBy order: as business objects (indexer,
    /// enumeration) and as a DataTable (TableValue).
    /// </summary>
    public class GenericCollection : IEnumerable
    {
        private readonly List<PersistentObject> m_Items = new List<PersistentObject>();

        public GenericCollection(string tableName)
        {
            TableName = tableName;
            Criteria = string.Empty;
            OrderBy = string.Empty;
        }

        public string TableName { get; private set; }

        /// <summary>The WHERE condition, without the keyword.</summary>
        public string Criteria { get; set; }

        /// <summary>The ORDER BY columns, without the keyword.</summary>
        public string OrderBy { get; set; }

        /// <summary>The rows read by ReadCollection.</summary>
        public DataTable TableValue { get; private set; }

        public int Count
        {
            get { return m_Items.Count; }
        }

        public PersistentObject this[int index]
        {
            get { return m_Items[index]; }
        }

        public void ReadCollection()
        {
            throw new NotImplementedException();
        }

        public IEnumerator GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
    }
}
