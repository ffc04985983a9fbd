using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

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

        /// <summary>Reads the rows: SELECT * FROM the table WHERE Criteria ORDER BY OrderBy.</summary>
        public void ReadCollection()
        {
            string sql = "SELECT * FROM [" + TableName + "]";
            if (!string.IsNullOrEmpty(Criteria))
                sql += " WHERE " + Criteria;
            if (!string.IsNullOrEmpty(OrderBy))
                sql += " ORDER BY " + OrderBy;

            DataTable table = new DataTable(TableName);
            using (SqlConnection connection = DBAccess.OpenConnection())
                new SqlDataAdapter(sql, connection).Fill(table);

            m_Items.Clear();
            foreach (DataRow row in table.Rows)
            {
                PersistentObject obj = PersistentObject.Create(TableName);
                obj.Load(row);
                m_Items.Add(obj);
            }
            TableValue = table;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
    }
}
