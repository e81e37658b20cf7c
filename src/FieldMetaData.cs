/*
 * Wraps project field metadata for one entity so that its read-only, required and verify flags and
 * its value list can be changed locally. Each real change raises the entity's metadata-changed
 * event. The base constructor copies the source metadata, and the local flags are then seeded from
 * the base getters. The list is read from the base lazily on first access. Appearance changes are
 * routed to the same notification through a callback, and Reset restores the project values and
 * raises the event unconditionally.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
	using System;

	using Dorvevia.TD.Client.Ota.Api;
	using Dorvevia.TD.Client.Ota.QC9;

	internal delegate void FieldAppearanceChanged();

	internal class FieldMetaData : ProjectFieldMetadata
	{
		#region Private fields
		private IBaseEntity m_entity;
		private Boolean m_isReadOnly;
		private Boolean m_isRequired;
		private Boolean m_isVerify;
		private IValueNode m_valueNode;
		private Boolean m_valueNodeInitialized;
		private ProjectFieldMetadata m_projectFieldMetaData;
		#endregion Private fields

		#region Constructors and finalizers
		public FieldMetaData(IBaseEntity entity, ProjectFieldMetadata projectFieldMetaData)
			: base(projectFieldMetaData)
		{
			m_projectFieldMetaData = projectFieldMetaData;
			m_entity = entity;
			// Must run after the base constructor, so that the base getters read the copied field
			// and its ForceReadOnly flag.
			InitializeFields();
		}

		/// <summary>
		/// Takes the starting flag values from the project metadata and lets List read the project
		/// list again; also used by Reset to drop local changes.
		/// </summary>
		private void InitializeFields()
		{
			m_isRequired = base.IsRequired;
			m_isReadOnly = base.IsReadOnly;
			m_isVerify = base.IsVerify;
			m_valueNodeInitialized = false;
		}
		#endregion //Constructors and finalizers

		#region Private methods
		private void NotifyMetaDataChanged()
		{
			// Entity must be set and its Events must be an EntityEvents; otherwise this throws
			// NullReferenceException or InvalidCastException. The metadata is passed as both
			// arguments.
			EntityEvents events = (EntityEvents)Entity.Events;
			events.OnMetaDataChanged(this, this);
		}
		#endregion Private methods

		#region Internal and protected properties and methods
		internal IBaseEntity Entity { get => m_entity; set => m_entity = value; }
		protected override IFieldAppearance CreateFieldAppearance()
		{
			// The callback lets the appearance report its own changes through the same entity
			// event.
			return new FieldAppearance(this, new FieldAppearanceChanged(NotifyMetaDataChanged));
		}
		#endregion

		/// <summary>
		/// Resets the properties
		/// </summary>
		public void Reset()
		{
			InitializeFields();
			EntityEvents events = (EntityEvents)Entity.Events;
			events.OnMetaDataChanged(this, this);
		}

		/// <summary>
		/// The setters store and notify only when the value differs, so assigning the current value
		/// raises no event.
		/// </summary>
		public override Boolean IsReadOnly { get => m_isReadOnly; set { if (m_isReadOnly != value) { m_isReadOnly = value; NotifyMetaDataChanged(); } } }
		public override Boolean IsRequired { get => m_isRequired; set { if (m_isRequired != value) { m_isRequired = value; NotifyMetaDataChanged(); } } }

		public override Boolean IsVerify { get => m_isVerify; set { if (m_isVerify != value) { m_isVerify = value; NotifyMetaDataChanged(); } } }
		public override IValueNode List
		{
			get
			{
				// A flag, not a null check, marks the list as loaded, so a null list from the base
				// is kept and not read again.
				if (!m_valueNodeInitialized)
				{
					m_valueNode = base.List;
					m_valueNodeInitialized = true;
				}
				return m_valueNode;
			}

			set
			{
				// Before the first read, any assignment counts as a change, even an assignment of
				// null. After that, only a different reference notifies. Example: on a fresh
				// instance, setting null notifies once; setting null again does not.
				if (!m_valueNodeInitialized || !Object.ReferenceEquals(m_valueNode, value))
				{
					m_valueNode = value;
					m_valueNodeInitialized = true;
					NotifyMetaDataChanged();
				}
			}
		}
	}
}
