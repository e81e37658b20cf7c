/*
 * Gives access to the wrapped QC9 base factory.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
	using Dorvevia.TD.Client.Ota.QC9;

	internal interface IBaseFactoryProvider
	{
		IBaseFactory Adaptee { get; }
	}
}
