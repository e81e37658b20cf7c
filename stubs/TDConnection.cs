// Stand-in for the legacy connection to a project: it holds the project's tables in memory and
// records the client types it is given; it checks nothing.
using System;
using System.Collections.Generic;

namespace Dorvevia.TD.Client.Ota.QC9 {
    public class TDConnection: ITDConnection {
        private readonly Dictionary<string, TableFactory> m_tables = new Dictionary<string, TableFactory>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each identification and key given to set_ClientType, in order.
        /// </summary>
        public readonly List<KeyValuePair<string, string>> ClientTypes = new List<KeyValuePair<string, string>>();

        public void set_ClientType(string identification, string key) {
            ClientTypes.Add(new KeyValuePair<string, string>(identification, key));
        }

        /// <summary>
        /// Adds an empty table to the project.
        /// </summary>
        public TableFactory AddTable(string name) {
            TableFactory table = new TableFactory();
            m_tables.Add(name, table);
            return table;
        }

        /// <summary>
        /// The factory of a table of the project.
        /// </summary>
        public TableFactory this[string tableName] {
            get { return m_tables[tableName]; }
        }
    }
}
