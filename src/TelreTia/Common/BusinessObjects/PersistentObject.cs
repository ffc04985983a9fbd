using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// Base of the business objects: one row of a table, its columns held in a field dictionary
    /// by column name. A column that refers to another row holds that business object.
    /// Soft delete is the RecordDeleted column.
    /// </summary>
    public abstract class PersistentObject
    {
        private static Dictionary<string, Type> s_Types;
        private readonly Dictionary<string, Field> m_Fields = new Dictionary<string, Field>(StringComparer.OrdinalIgnoreCase);

        protected PersistentObject(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }

        public int ID
        {
            get { return GetInt("ID"); }
            set { SetValue("ID", value); }
        }

        public bool IsNew
        {
            get { return ID == 0; }
        }

        public bool IsDeleted
        {
            get { return GetBool("RecordDeleted"); }
            set { SetValue("RecordDeleted", value); }
        }

        public Field this[string column]
        {
            get
            {
                Field field;
                if (!m_Fields.TryGetValue(column, out field))
                {
                    field = new Field(column);
                    m_Fields.Add(column, field);
                }
                return field;
            }
        }

        /// <summary>Reads the row with that ID; the object is new (ID 0) when there is none.</summary>
        public virtual void Read(int id)
        {
            m_Fields.Clear();
            using (SqlConnection connection = DBAccess.OpenConnection())
            using (SqlCommand command = new SqlCommand("SELECT * FROM [" + TableName + "] WHERE ID = @ID", connection))
            {
                command.Parameters.AddWithValue("@ID", id);
                using (SqlDataReader reader = command.ExecuteReader())
                    if (reader.Read())
                        for (int i = 0; i < reader.FieldCount; i++)
                            SetValue(reader.GetName(i), reader.GetValue(i));
            }
        }

        /// <summary>
        /// Inserts a new object (setting ID and RecordCreated) or updates an existing one, with
        /// RecordEdited = now. Only fields that are columns of the table are written.
        /// </summary>
        public virtual void Write()
        {
            DateTime now = DateTime.Now;
            if (IsNew)
            {
                SetValue("RecordCreated", now);
                if (GetValue("RecordDeleted") == null)
                    SetValue("RecordDeleted", false);
            }
            SetValue("RecordEdited", now);

            Dictionary<string, Type> columns = DBAccess.GetColumns(TableName);
            using (SqlConnection connection = DBAccess.OpenConnection())
            using (SqlCommand command = new SqlCommand(string.Empty, connection))
            {
                List<string> names = new List<string>();
                List<string> sets = new List<string>();
                foreach (Field field in m_Fields.Values)
                {
                    Type type;
                    if (string.Equals(field.Name, "ID", StringComparison.OrdinalIgnoreCase) || !columns.TryGetValue(field.Name, out type))
                        continue;
                    string name = "@p" + names.Count;
                    SqlParameter parameter = command.Parameters.AddWithValue(name, ToDbValue(field.Value));
                    if (parameter.Value == DBNull.Value && type == typeof(byte[]))
                        parameter.SqlDbType = SqlDbType.VarBinary;
                    names.Add(name);
                    sets.Add("[" + field.Name + "]");
                }

                if (IsNew)
                {
                    command.CommandText = "INSERT INTO [" + TableName + "] (" + string.Join(", ", sets) + ") VALUES ("
                        + string.Join(", ", names) + "); SELECT SCOPE_IDENTITY()";
                    ID = Convert.ToInt32(command.ExecuteScalar());
                }
                else
                {
                    for (int i = 0; i < sets.Count; i++)
                        sets[i] += " = " + names[i];
                    command.CommandText = "UPDATE [" + TableName + "] SET " + string.Join(", ", sets) + " WHERE ID = @ID";
                    command.Parameters.AddWithValue("@ID", ID);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// A new business object of the class whose table that is (any class of this assembly
        /// derived from PersistentObject), or a plain row object for a table without a class.
        /// </summary>
        internal static PersistentObject Create(string tableName)
        {
            if (s_Types == null)
            {
                Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (Type type in typeof(PersistentObject).Assembly.GetTypes())
                    if (type.IsSubclassOf(typeof(PersistentObject)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                        types[((PersistentObject)Activator.CreateInstance(type)).TableName] = type;
                s_Types = types;
            }
            Type found;
            return s_Types.TryGetValue(tableName, out found) ? (PersistentObject)Activator.CreateInstance(found) : new TableRow(tableName);
        }

        /// <summary>Fills the fields from a row read by a collection.</summary>
        internal void Load(DataRow row)
        {
            m_Fields.Clear();
            foreach (DataColumn column in row.Table.Columns)
                SetValue(column.ColumnName, row[column]);
        }

        /// <summary>A field value as a parameter value: objects as their ID, enums as int, empty dates as NULL.</summary>
        private static object ToDbValue(object value)
        {
            PersistentObject obj = value as PersistentObject;
            if (obj != null)
                return obj.IsNew ? (object)DBNull.Value : obj.ID;
            if (value == null || (value is DateTime && (DateTime)value == DateTime.MinValue))
                return DBNull.Value;
            if (value is Enum)
                return Convert.ToInt32(value);
            return value;
        }

        public void Reload()
        {
            Read(ID);
        }

        protected object GetValue(string column)
        {
            Field field;
            if (!m_Fields.TryGetValue(column, out field) || field.Value == null || field.Value is DBNull)
                return null;
            return field.Value;
        }

        protected void SetValue(string column, object value)
        {
            this[column].Value = value;
        }

        protected string GetString(string column)
        {
            object value = GetValue(column);
            return value == null ? string.Empty : Convert.ToString(value);
        }

        protected int GetInt(string column)
        {
            object value = GetValue(column);
            return value == null ? 0 : Convert.ToInt32(value);
        }

        protected decimal GetDecimal(string column)
        {
            object value = GetValue(column);
            return value == null ? 0m : Convert.ToDecimal(value);
        }

        protected bool GetBool(string column)
        {
            object value = GetValue(column);
            return value != null && Convert.ToBoolean(value);
        }

        protected DateTime GetDate(string column)
        {
            return this[column].ValueAsDate();
        }

        /// <summary>
        /// The business object a column refers to. An empty column gives a new (IsNew) object;
        /// a column holding an ID gives the object read with that ID.
        /// </summary>
        protected T GetObject<T>(string column) where T : PersistentObject, new()
        {
            object value = GetValue(column);
            T obj = value as T;
            if (obj == null)
            {
                obj = new T();
                if (value != null)
                    obj.Read(Convert.ToInt32(value));
                SetValue(column, obj);
            }
            return obj;
        }
    }

    /// <summary>A row of a table that has no business-object class.</summary>
    internal class TableRow : PersistentObject
    {
        public TableRow(string tableName)
            : base(tableName)
        {
        }
    }

    /// <summary>One column value of a persistent object.</summary>
    public class Field
    {
        public Field(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public object Value { get; set; }

        /// <summary>The value as a date; DateTime.MinValue when it is empty.</summary>
        public DateTime ValueAsDate()
        {
            return Value == null || Value is DBNull ? DateTime.MinValue : Convert.ToDateTime(Value);
        }
    }
}
