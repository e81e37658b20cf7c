/*
 * Wraps one legacy grouping item as an IGroupCore node in a group tree. Field name, field value
 * and item count are read straight from the legacy item on each access. Sub-groups are wrapped on
 * demand, and each call returns a new wrapper that shares this node's factory core. The entity
 * list is built on first access and cached for the lifetime of this wrapper.
 */
using System.Collections.Generic;


using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Library.Logger;
using Dorvevia.TD.Client.Library.Collections;

using Dorvevia.TD.Client.Ota.Api.LowLevel;
using QCVisUtilsObjLib;

using Dorvevia.TD.Client.Ota.QC9;
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core.LowLevel {
	public class StandardGroupCore: IGroupCore {
		/// <summary>
		/// Originating factory core does not mean this is where this groupItem was created,
		/// origin of a grouping item is always the underlying LIST
		/// this property has been put for convenient grouping operations only
		/// </summary>
        IFactoryCore m_factoryCore;
        IGroupingItem m_legacyGroup;
        /// <summary>
        /// Null until Entities is first read.
        /// </summary>
        IEntityListCore m_entities;
		
		public StandardGroupCore( IFactoryCore factoryCore , IGroupingItem legacyGroup  ) {
			m_factoryCore = factoryCore;
            m_legacyGroup = legacyGroup;
		}
		
		#region IGroupCore Members
		public int Id
		{
			// Always -1; the wrapper carries no id of its own.
			get { return -1; }
		}
		
		public int SubGroupCount
		{
			get {
                // A missing GroupList is treated as a leaf with zero sub-groups.
                if (m_legacyGroup.GroupList == null)
                    return 0;
				return m_legacyGroup.GroupList.Count;
			}
		}
		
		public IGroupCore GetSubGroup(int i) {
			// The legacy list is read from index 1, so the zero-based i is shifted by one:
			// GetSubGroup(0) reads element 1. Each call creates a fresh wrapper, so a sub-group's
			// cached entity list is not shared between calls.
			return new StandardGroupCore(m_factoryCore,(IGroupingItem) m_legacyGroup.GroupList[i+1]);
		}
		
		public int IndexOfSubGroup(string fieldName , object fieldValue) {
            return EntityUtilities.Legacy.IndexOfSubGroup(m_legacyGroup.GroupList,  fieldName, fieldValue);
		}
		
		public IEntityListCore Entities
		{
			get {
                if (m_entities == null) 
                    m_entities = new StandardEntityListCore(m_factoryCore, (IFactoryList)m_legacyGroup.ItemList);
                return m_entities;
			}
		}
		
		public int EntityCount
		{
			// Taken from the legacy item, not from the wrapped entity list, so reading it does not
			// build that list.
			get { return m_legacyGroup.ItemCount; }
		}
		
		public string FieldName
		{
			get { return m_legacyGroup.FieldName; }
		}
		
		public object FieldValue
		{
			get { return m_legacyGroup.FieldValue; }
		}
		
		public IList<string> AllFieldNames
		{
            get { return null; }
					
		}
		#endregion
	}
}
