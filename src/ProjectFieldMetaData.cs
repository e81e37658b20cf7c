/*
 * Presents a QC9 field as read-only field metadata. Flags and sizes are read from the field's
 * property object on each call, the type is mapped once from the field's numeric type code, and
 * the appearance is built lazily through an overridable factory method. Interface setters throw
 * NotSupportedException unless a subclass such as FieldMetaData overrides them. A shared static
 * empty instance, with its own empty appearance, stands in where no field exists. Construction
 * validates both arguments and then passes the new object to the entity type descriptor's
 * InitializeFieldMetaData.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
  using System;
  using System.Globalization;

  using Dorvevia.TD.Client.Ota.Api;
  using Dorvevia.TD.Client.Ota.QC9;

  using IBaseFactory = Dorvevia.TD.Client.Ota.Api.IBaseFactory;

  internal class ProjectFieldMetadata : IFieldMetadata, ITDFieldProvider
  {
    private ITDField m_adaptee;
    private IValueNode m_valueNode;
    private IBaseFactory m_factory;
    private IFieldAppearance m_fieldAppearance;
    private IFieldType m_fieldType;
    /// <summary>
    /// Null until assigned through the internal IllegalCharacters setter.
    /// </summary>
    private string m_illegalCharacters;

    /// <summary>
    /// When true, IsReadOnly reports true whatever the field property says. The copy constructor
    /// carries this flag over.
    /// </summary>
    private bool m_forceReadOnly;
    /// <summary>
    /// Shared by every caller of EmptyFieldMetaData and Empty.
    /// </summary>
    private static IFieldMetadata m_empty = new DefaultFieldMetaData();

    /// <summary>
    /// Holds fixed empty values: string type, size zero, read-only, and no list. Each of its
    /// setters throws NotSupportedException.
    /// </summary>
    private class DefaultFieldMetaData : IFieldMetadata
    {
      public DefaultFieldMetaData()
      {
      }
      #region IFieldMetadata Members
      public string Name { get { return String.Empty; } }
      public IFieldType Type
      {
        // The type is fetched from the factory on every read; it is not cached.
        get { return FieldTypeFactory.Instance.GetFieldType<IStringField>(); }
      }
      public Int32 Size { get { return 0; } }
      public Boolean IsReadOnly { get { return true; } set { ThrowNotSupportedException("IsReadOnly"); } }
      public Boolean IsRequired { get { return false; } set { ThrowNotSupportedException("IsRequired"); } }
      public IValueNode List { get { return null; } set { ThrowNotSupportedException("List"); } }
      /// <summary>
      /// The empty object is its own empty value.
      /// </summary>
      public IFieldMetadata Empty { get { return this; } }
      public Boolean IsEmpty { get { return true; } }
      public Boolean IsMultiValue { get { return false; } }
      public Boolean IsToSum { get { return false; } }
      public Boolean KeepsHistory { get { return false; } }
      public Boolean CanBeGroupedBy { get { return false; } }
      public IFieldAppearance Appearance
      {
        // A new appearance object is returned on each read.
        get { return new DefaultFieldAppearance(); }
      }
      public Boolean IsVerify
      {
        get { return false; }
        set { ThrowNotSupportedException("IsVerify"); }
      }
      public String IllegalCharacters
      {
        get { return String.Empty; }
      }
      #endregion
    }

    /// <summary>
    /// A hidden appearance with an empty label and page number -1. The Label, IsVisible and
    /// PageNumber setters throw NotSupportedException.
    /// </summary>
    private class DefaultFieldAppearance : IFieldAppearance
    {
      public DefaultFieldAppearance()
      {
      }
      #region IFieldAppearance Members
      public String Label { get { return String.Empty; } set { ThrowNotSupportedException("Label"); } }
      public String EditMask { get { return ""; } }
      public Boolean IsVisible { get { return false; } set { ThrowNotSupportedException("IsVisible"); } }
      public Boolean IsToSum { get { return false; } }
      public Int32 PageNumber { get { return -1; } set { ThrowNotSupportedException("PageNumber"); } }
      public Int32 Order
      {
        get { throw new Exception("The method or operation is not implemented."); }
        set { throw new Exception("The method or operation is not implemented."); }
      }
      #endregion
    }

    /// <summary>
    /// Maps the numeric type code: 4 to memo; 0, 1 and 2 to integer; 5 to date; 6 to timestamp;
    /// every other code to string. Example: code 7 falls to the default branch and yields the
    /// string type.
    /// </summary>
    private static IFieldType DataType2FieldType(Int32 dataType)
    {
      switch (dataType)
      {
        case 4:
        {
          return FieldTypeFactory.Instance.GetFieldType<IMemoField>();
        }
        case 0:
        case 1:
        case 2:
        {
          return FieldTypeFactory.Instance.GetFieldType<IIntField>();
        }
        case 5:
        {
          return FieldTypeFactory.Instance.GetFieldType<IDateField>();
        }
        case 6:
        {
          return FieldTypeFactory.Instance.GetFieldType<ITimestampField>();
        }
        case 3:
        case 8:
        case 10:
        case 11:
        case 12:
        {
          return FieldTypeFactory.Instance.GetFieldType<IStringField>();
        }
        default:
        {
          return FieldTypeFactory.Instance.GetFieldType<IStringField>();
        }
      }
    }
#region Implement ITDFieldProvider
    /// <summary>
    /// Returns the same field as the public Adaptee property.
    /// </summary>
    ITDField ITDFieldProvider.Adaptee { get { return m_adaptee; } }
#endregion

#region ProjectFieldMetadata constructors
    private IBaseFactory Factory { get { return m_factory; } set { m_factory = value; } }

    /// <summary>
    /// Always throws. The message comes from the Strings resource, with the property name filled
    /// in.
    /// </summary>
    private static void ThrowNotSupportedException(String propertyName)
    {
      throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture, Strings.FieldMetadataReadOnlyError, propertyName));
    }

    static public IFieldMetadata EmptyFieldMetaData { get { return m_empty; } }

    /// <summary>
    /// A null field or factory throws ArgumentNullException naming that argument.
    /// </summary>
    public ProjectFieldMetadata(ITDField field, IBaseFactory factory)
    {
      if (field == null)
        throw new ArgumentNullException("field", String.Format(CultureInfo.CurrentCulture, 
          Strings.NullArgumentError, "field", "ProjectFieldMetaData.Initialize"));
      if (factory == null)
        throw new ArgumentNullException("factory", String.Format(CultureInfo.CurrentCulture, 
          Strings.NullArgumentError, "factory", "ProjectFieldMetaData.Initialize"));

      Factory = factory;
      m_adaptee = field;
      // Factory and field must be stored first, because the descriptor is looked up from the
      // factory's EntityType and receives this object. When this runs from the copy constructor,
      // m_forceReadOnly is still false here.
      EntityTypeManager.GetEntityTypeDescriptor(m_factory.EntityType).InitializeFieldMetaData(this);
    }

    /// <summary>
    /// Reuses the source's field and factory, so the descriptor runs again for the copy.
    /// ForceReadOnly is copied only afterwards; the cached type, appearance, list and illegal
    /// characters are not copied here.
    /// </summary>
    public ProjectFieldMetadata(ProjectFieldMetadata projectFieldMetaData)
      : this(projectFieldMetaData.Adaptee, projectFieldMetaData.Factory)
    {
      this.m_forceReadOnly = projectFieldMetaData.ForceReadOnly;
    }
#endregion

    /// <summary>
    /// Called on the first read of Appearance; FieldMetaData overrides it to attach a change
    /// callback.
    /// </summary>
    protected virtual IFieldAppearance CreateFieldAppearance()
    {
      return new ProjectFieldAppearance(this);
    }

    internal Boolean ForceReadOnly 
    {
      get 
      {
        return m_forceReadOnly;
      } 
      set 
      {
        m_forceReadOnly = value;
      }
    }

    #region IFieldMetadata Members

    public String Name { get { return Adaptee.Name; } }
    public IFieldType Type
    {
      get
      {
        // Mapped on first read and cached for later reads.
        if (m_fieldType == null)
        {
          m_fieldType = DataType2FieldType(Adaptee.Type);
        }
        return m_fieldType;
      }
    }

    /// <summary>
    /// Read-only if forced or if the field property says so.
    /// </summary>
    public virtual Boolean IsReadOnly { get { return ForceReadOnly || Property.IsReadOnly; } set { ThrowNotSupportedException("IsReadOnly"); } }
    public virtual Boolean IsRequired { get { return Property.IsRequired; } set { ThrowNotSupportedException("IsRequired"); } }
    /// <summary>
    /// Returns the stored list, which may be null.
    /// </summary>
    public virtual IValueNode List { get { return m_valueNode; } set { ThrowNotSupportedException("List"); } }

    public IFieldMetadata Empty { get { return EmptyFieldMetaData; } }
    public Boolean IsEmpty { get { return Object.ReferenceEquals(this, m_empty); } }

    public IFieldAppearance Appearance
    {
      get
      {
        // Created once per instance and reused afterwards.
        if (m_fieldAppearance == null)
        {
          m_fieldAppearance = CreateFieldAppearance();
        }
        return m_fieldAppearance;
      }
    }

    public virtual Boolean IsVerify { get { return Property.IsVerify; } set { ThrowNotSupportedException("IsVerify"); } }

    /// <summary>
    /// These read through Property on every call, so no values are cached here.
    /// </summary>
    public Int32 Size { get { return Property.Size; } }
    public Boolean IsMultiValue { get { return Property.IsMultiValue; } }
    public Boolean IsToSum { get { return Property.IsToSum; } }
    public Boolean KeepsHistory { get { return Property.KeepsHistory; } }
    public Boolean CanBeGroupedBy { get { return Property.CanBeGroupedBy; } }

    /// <summary>
    /// Settable only from within the assembly.
    /// </summary>
    public virtual String IllegalCharacters 
    { 
      get
      {
        return m_illegalCharacters;
      }
      internal set
      {
        m_illegalCharacters = value;
      }
    }

    #endregion

    public ITDField Adaptee { get { return m_adaptee; } }

    /// <summary>
    /// Casts the adaptee's Property on each access; a value of another type throws
    /// InvalidCastException.
    /// </summary>
    private IFieldProperty Property { get { return (IFieldProperty)m_adaptee.Property; } }
  }
}
