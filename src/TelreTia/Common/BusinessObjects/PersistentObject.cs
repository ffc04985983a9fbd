using System;
using System.Collections.Generic;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// Base of the business objects: one row of a table, its columns held in a field dictionary
    /// by column name. A column that refers to another row holds that business object.
    /// Soft delete is the RecordDeleted column.
    /// </summary>
    public abstract class PersistentObject
    {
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

        public virtual void Read(int id)
        {
            throw new NotImplementedException();
        }

        public virtual void Write()
        {
            throw new NotImplementedException();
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
