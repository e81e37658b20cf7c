/*
 * Tests the process-wide field type factory. It must give one instance per field type interface
 * and map each instance back to its interface. It must reject unregistered interfaces, second
 * registrations and instances it doesn't own with argument errors whose messages are formatted
 * with the interface type.
 */
using System;
using Dorvevia.TD.Client.Ota.Api;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    /// <summary>
    /// Never registered, so asking for it must fail.
    /// </summary>
    public interface IUnknownField: IFieldType { }
    /// <summary>
    /// A second IIntField implementation, used both for a duplicate registration and as an instance
    /// the factory doesn't own.
    /// </summary>
    public class OtherIntField: FieldType<int>, IIntField { }

    public class FieldTypeTests {
        [Fact]
        public void EachFieldTypeHasOneInstanceThatMapsBack() {
            IFieldTypeFactory factory = FieldTypeFactory.Instance;
            Assert.Same(factory, FieldTypeFactory.Instance);
            Assert.Equal(typeof(int), factory.GetFieldType<IIntField>().NativeType);
            Assert.Same(factory.GetFieldType<IDateField>(), factory.GetFieldType<IDateField>());
            Assert.Equal(typeof(IIntField), factory.GetTypeOfFieldType(factory.GetFieldType<IIntField>()));
            Assert.Equal(typeof(IStringField), factory.GetTypeOfFieldType(factory.GetFieldType<IStringField>()));
            Assert.Equal(typeof(IMemoField), factory.GetTypeOfFieldType(factory.GetFieldType<IMemoField>()));
            Assert.Equal(typeof(ITimestampField), factory.GetTypeOfFieldType(factory.GetFieldType<ITimestampField>()));
        }

        [Fact]
        public void UnknownTypesAndSecondRegistrationsAreRejected() {
            IFieldTypeFactory factory = FieldTypeFactory.Instance;
            var e = Assert.Throws<ArgumentException>(() => factory.GetFieldType<IUnknownField>());
            Assert.Equal(string.Format(Strings.FIELD_TYPE_NOT_REGISTERED_EXCEPTION, typeof(IUnknownField)), e.Message);
            e = Assert.Throws<ArgumentException>(() => factory.RegisterFieldType<IIntField, OtherIntField>());
            Assert.Equal(string.Format(Strings.FIELD_TYPE_REGISTRATION_EXCEPTION, typeof(IIntField)), e.Message);
            // The reverse lookup goes by instance, so implementing IIntField is not enough to be
            // found.
            Assert.Throws<ArgumentException>(() => factory.GetTypeOfFieldType(new OtherIntField()));
        }
    }
}
