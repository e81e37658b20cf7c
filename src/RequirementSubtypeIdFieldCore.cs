/*
 * Wraps another field core so that a requirement's subtype field reads as the IEntitySubType whose
 * name it stores, looked up in the factory's FactoryMetadata. Writes take either a name string or
 * an IEntitySubType reduced to its name.
 */
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Api.LowLevel;

namespace Dorvevia.TD.Client.Ota.Core
{
    internal class RequirementSubtypeIdFieldCore : SubTypeIdFieldCore
    {
        private IEntitySubType GetSubtypeByName(string name, IFactory factory)
        {
            FactoryMetadata factoryMetadataCore = (FactoryMetadata)factory.Metadata;
            return factoryMetadataCore.GetEntitySubTypeByName(name);
        }

        public RequirementSubtypeIdFieldCore(IFieldCore fieldCore)
            : base(fieldCore)
        {
        }

        public override object GetOriginalValue(IEntityCore core, IFactory factory)
        {
            string typeName = (string)m_fieldCore.GetOriginalValue(core, factory);
            return GetSubtypeByName(typeName, factory);
        }

        public override object GetValue(IEntityCore core, IFactory factory)
        {
            // Unlike GetOriginalValue, a null stored value returns null here instead of being
            // passed to the name lookup.
            object typeName = m_fieldCore.GetValue(core, factory);
            if (null == typeName)
            {
                return null;
            }
            return GetSubtypeByName((string)typeName, factory);
        }

        protected override string FromEntitySubType(object value)
        {
            string subTypeName = value as string;
            if (subTypeName != null)
            {
                return subTypeName;
            }
            // Any value that is not a string is cast to IEntitySubType, so a null value throws
            // NullReferenceException here.
            return ((IEntitySubType)value).Name;
        }
    }
}
