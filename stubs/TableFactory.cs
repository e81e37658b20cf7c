// Stand-in for the legacy factory of one table: fields and rows kept in memory, in the order they
// were added. A removed row is gone, a set value is stored, a filter lists the rows there are.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorvevia.TD.Client.Ota.QC9 {
    public class TableFactory: IBaseFactory {
        private readonly List<TDField> m_fields = new List<TDField>();
        private readonly List<Row> m_rows = new List<Row>();

        public TDField AddField(string name, int type, FieldProperty property) {
            TDField field = new TDField(name, type, property);
            m_fields.Add(field);
            return field;
        }

        public Row AddRow(object id) {
            Row row = new Row(id);
            m_rows.Add(row);
            return row;
        }

        public object Fields {
            get { return new TDList(m_fields); }
        }

        public object Filter {
            get { return new TDFilter(m_rows); }
        }

        public IRow this[object id] {
            get { return m_rows[IndexOf(id)]; }
        }

        /// <summary>
        /// Removes the row of an id, or the rows of an array of ids; an unknown id throws.
        /// </summary>
        public void RemoveItem(object itemKey) {
            IEnumerable ids = itemKey as Array ?? new[] { itemKey };
            foreach (object id in ids) {
                m_rows.RemoveAt(IndexOf(id));
            }
        }

        private int IndexOf(object id) {
            int index = m_rows.FindIndex(row => Equals(row.ID, id));
            if (index < 0) {
                throw new ArgumentException(string.Format("No row has the id {0}.", id));
            }
            return index;
        }
    }

    public class TDField: ITDField {
        public TDField(string name, int type, FieldProperty property) {
            Name = name;
            Type = type;
            Property = property;
        }

        public string Name { get; private set; }
        public int Type { get; private set; }
        public object Property { get; private set; }
    }

    public class FieldProperty: IFieldProperty {
        public bool IsSystem { get; set; }
        public bool IsActive { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsRequired { get; set; }
        public bool IsVerify { get; set; }
        public bool IsMultiValue { get; set; }
        public bool IsToSum { get; set; }
        public bool KeepsHistory { get; set; }
        public bool CanBeGroupedBy { get; set; }
        public int Size { get; set; }
        public string Label { get; set; }
        public string EditMask { get; set; }
    }

    public class Row: IRow {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public Row(object id) {
            ID = id;
        }

        public object ID { get; private set; }

        /// <summary>
        /// A field's value; null where none was set.
        /// </summary>
        public object this[string fieldName] {
            get { object value; return m_values.TryGetValue(fieldName, out value) ? value : null; }
            set { m_values[fieldName] = value; }
        }
    }

    /// <summary>
    /// A snapshot of items.
    /// </summary>
    public class TDList: IList {
        private readonly List<object> m_items;

        public TDList(IEnumerable<object> items) {
            m_items = new List<object>(items);
        }

        public IEnumerator GetEnumerator() {
            return m_items.GetEnumerator();
        }
    }

    /// <summary>
    /// A filter without conditions: it lists every row the table holds when asked.
    /// </summary>
    public class TDFilter: ITDFilter {
        private readonly List<Row> m_rows;

        public TDFilter(List<Row> rows) {
            m_rows = rows;
        }

        public IList NewList() {
            return new TDList(m_rows);
        }
    }
}
