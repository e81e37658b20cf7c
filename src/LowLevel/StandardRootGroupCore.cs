/*
 * Wraps the legacy grouping manager as the root node of a group tree. The entity list is built
 * once in the constructor, and its factory core is reused for every sub-group wrapper. The root is
 * not split by any field, so its field name and value are null. AllFieldNames is derived once by
 * walking down the first group of each level, then cached.
 */
using System.Collections.Generic;


using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Library.Logger;
using Dorvevia.TD.Client.Library.Collections;

using Dorvevia.TD.Client.Ota.Api.LowLevel;
using QCVisUtilsObjLib;

using Dorvevia.TD.Client.Ota.QC9;
using Dorvevia.TD.Client.Ota.Api;
namespace Dorvevia.TD.Client.Ota.Core.LowLevel
{
    public class StandardRootGroupCore : IGroupCore
    {
        IGroupingManager m_legacyRootGroup;
        IEntityListCore m_entities;
        IList<string> m_allFieldNames;
        /// <summary>
        /// factoryCore is not kept in a field; GetSubGroup later recovers it from the entity list
        /// built here.
        /// </summary>
        public StandardRootGroupCore(IFactoryCore factoryCore, IGroupingManager legacyRootGroup)
        {
            m_legacyRootGroup = legacyRootGroup;
            m_entities = new StandardEntityListCore(factoryCore, (IFactoryList)m_legacyRootGroup.ItemList());
        }

        public int Id
        {
            get { return -1; }
        }

        public int SubGroupCount
        {
            // Unlike StandardGroupCore, there is no null check on the group list here.
            get { return m_legacyRootGroup.GroupList().Count; }
        }

        public IGroupCore GetSubGroup(int i)
        {
            // Same index shift as StandardGroupCore: the zero-based i reads element i + 1 of the
            // legacy list.
            return new StandardGroupCore(m_entities.FactoryCore, (IGroupingItem)m_legacyRootGroup.GroupList()[i + 1]);
        }

        public int IndexOfSubGroup(string fieldName, object fieldValue)
        {
            return EntityUtilities.Legacy.IndexOfSubGroup(m_legacyRootGroup.GroupList(), fieldName, fieldValue);
        }

        public IEntityListCore Entities
        {
            get { return m_entities; }
        }

        public int EntityCount
        {
            // Counts the wrapped entity list built in the constructor, not a legacy item count.
            get { return m_entities.Count; }
        }

        public string FieldName
        {
            // Null for the root, since no grouping field applies at the top level.
            get { return null; }
        }

        public object FieldValue
        {
            get { return null; }
        }

        public IList<string> AllFieldNames
        {
            get
            {
                
                // Computed only on the first read; later reads return the cached list even if the
                // grouping changes. With no groups at all, the cached list is empty.
                if (m_allFieldNames == null)
                {
                    BaseList<string> list = new BaseList<string>();
                    List groups = m_legacyRootGroup.GroupList();
                    // Walks down through the first group of each level, one field name per level,
                    // until a level has no GroupList or no groups; with grouping by two fields this
                    // gives two names.
                    while (groups != null && groups.Count > 0)
                    {
                        IGroupingItem group = (IGroupingItem)groups[1];
                        list.Add(group.FieldName);
                        groups = group.GroupList; 
                    }
                    // Stored read-only, so callers cannot alter the shared cached list.
                    m_allFieldNames = list.AsReadOnly();
                }
                return m_allFieldNames;
                    
            }
        }
    }
}
