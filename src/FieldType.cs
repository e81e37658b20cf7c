/*
 * Maps field-type marker interfaces to shared singleton instances and back. Each FieldType<T>
 * subclass reports its native CLR type through its generic argument. FieldTypeFactory builds one
 * instance per interface when it is constructed and keeps two dictionaries in step: interface type
 * to instance, and instance to interface type. Lookups in either direction throw ArgumentException
 * for anything that was never registered.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Dorvevia.TD.Client.Library;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Api.FieldValue;
using Dorvevia.TD.Client.Ota.Api.FieldValue.MultiValue;
using Dorvevia.TD.Client.Ota.Core.FieldType;


namespace Dorvevia.TD.Client.Ota.Core {

    /// <summary>
    /// Base class for all field types of OTA.
    /// </summary>
	public class FieldType<T>: IFieldType {
		
		/// <summary>
		/// Comes only from the generic argument, so it cannot tell apart types that share one, e.g.
		/// DateField and TimestampField both report DateTime, and StringField and MemoField both
		/// report string.
		/// </summary>
		public Type NativeType
		{
			get { return typeof(T); }
		}
		
		public Type DefaultType
		{
			get { throw new System.Exception("The method or operation is not implemented."); }
		}
		
		public Type ServerType
		{
			get { throw new NotImplementedException (); }
		}
		
		public IList<Type> SupportedTypes
		{
			get { throw new System.Exception("The method or operation is not implemented."); }
		}
		
		public IFieldValue CreateFieldValue(IBaseEntity entity , IFieldMetadata field) {
			throw new System.Exception("The method or operation is not implemented.");
		}
		
		public object ConvertToType( Type targetType, object sourceValue, IFieldMetadata field, IFormatProvider provider) {
            throw new NotImplementedException();
		}

        public object ConvertToType<B>(object sourceValue, IFieldMetadata field, IFormatProvider provider) {
            throw new NotImplementedException();
        }

		public string ConvertToText( object sourceValue, IFieldMetadata field, IFormatProvider provider) {
			throw new NotImplementedException();
		}
	

        public bool  AreValuesEqual(object value1, object value2, IFieldMetadata field) {
            throw new NotImplementedException();
        }
        public bool IsDataTypeSupported(int dataType, bool multiValue) {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }

    /// <summary>
    /// Each concrete class pairs a marker interface with a native type; the factory creates them
    /// through the new() constraint, so they must keep a parameterless constructor.
    /// </summary>
    internal class IntField : FieldType<int>, IIntField { }
    internal class StringField: FieldType<string>, IStringField { }
    internal class MemoField:  FieldType<string>, IMemoField { }
    internal class DateField: FieldType<DateTime>, IDateField { }
    internal class TimestampField: FieldType<DateTime>, ITimestampField { }


    public class FieldTypeFactory: IFieldTypeFactory {
        /// <summary>
        /// Process-wide instance, filled on first read of Instance.
        /// </summary>
        static IFieldTypeFactory m_factory;
        IDictionary<Type, IFieldType> m_typesVsFieldTypes = new Dictionary<Type, IFieldType>();
        /// <summary>
        /// Reverse map keyed by instance; FieldType does not override Equals, so a lookup matches
        /// only the exact object the factory created.
        /// </summary>
        IDictionary<IFieldType, Type> m_fieldTypesVsTypes = new Dictionary<IFieldType, Type>();
        
		/// <summary>
		/// Private, so Instance is the only way in, and every registration happens here, once per
		/// factory object.
		/// </summary>
		private FieldTypeFactory() {
            RegisterFieldType<IIntField     , IntField>();
            RegisterFieldType<IStringField  , StringField>();
            RegisterFieldType<IMemoField    , MemoField>();
            RegisterFieldType<IDateField    , DateField>();
            RegisterFieldType<ITimestampField, TimestampField>();
        }

		/// <summary>
		/// Created on first access; when threads race, only the first factory stored is kept.
		/// </summary>
		public static IFieldTypeFactory Instance
		{
			get
			{
				if (m_factory == null)
				{
					System.Threading.Interlocked.CompareExchange(ref m_factory, new FieldTypeFactory(), null);
				}

				return m_factory;
			}
		}
       
        /// <summary>
        /// The key is the interface registered in the constructor, so
        /// GetFieldType&lt;IDateField&gt;() returns the DateField instance, while asking for a type
        /// that was never registered, such as a concrete class, throws.
        /// </summary>
        public T GetFieldType<T>() where T: IFieldType {
            IFieldType fieldType;
            Type type = typeof(T); 
            if (m_typesVsFieldTypes.TryGetValue(type, out fieldType))
                return (T) fieldType;
            throw new ArgumentException(string.Format(Strings.FIELD_TYPE_NOT_REGISTERED_EXCEPTION,type));

        }

        /// <summary>
        /// A new instance is created and added to both maps only when the interface is not yet a
        /// key; a second registration of the same interface throws and leaves both maps unchanged.
        /// </summary>
        public void RegisterFieldType<T,C>() where T : IFieldType where C: T,IFieldType,new() {
            Type type = typeof(T);
            if (!m_typesVsFieldTypes.ContainsKey(type)) {
                C instance = new C();
                m_typesVsFieldTypes.Add(type, instance);
                m_fieldTypesVsTypes.Add(instance, type);
            }
            else
                throw new ArgumentException(string.Format(Strings.FIELD_TYPE_REGISTRATION_EXCEPTION, type));

        }

        /// <summary>
        /// Inverse of GetFieldType: passing the instance returned by
        /// GetFieldType&lt;IDateField&gt;() yields typeof(IDateField).
        /// </summary>
        public Type GetTypeOfFieldType(IFieldType fieldType) {
            Type type;
            if (m_fieldTypesVsTypes.TryGetValue(fieldType, out type)) 
                return type;
            throw new ArgumentException(string.Format(Strings.FIELD_TYPE_NOT_REGISTERED_EXCEPTION, fieldType.GetType().Name));
        }
 
    }
    
}
