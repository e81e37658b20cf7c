/*
 * Exposes the QC9 field object that a metadata wrapper adapts.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
	using Dorvevia.TD.Client.Ota.QC9;

	internal interface ITDFieldProvider
	{
		ITDField Adaptee { get; }
	}
}
