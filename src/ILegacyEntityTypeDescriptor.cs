/*
 * Describes legacy entity types. A non-generic marker interface has a generic form, bound to an
 * IBaseEntity type, that returns a QC9 base factory for a given connection.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
	using Dorvevia.TD.Client.Ota.Api;
	using Dorvevia.TD.Client.Ota.QC9;

	using IBaseFactory = Dorvevia.TD.Client.Ota.QC9.IBaseFactory;

	/// <summary>
	/// Descriptor of a legacy entity type.
	/// </summary>
	public interface ILegacyEntityTypeDescriptor
	{
	}

	public interface ILegacyEntityTypeDescriptor<T> : ILegacyEntityTypeDescriptor where T : IBaseEntity
	{
		IBaseFactory GetLegacyFactory(ITDConnection tdConnection);
	}
}
