/*
 * Exposes the wrapped QC9 filter object.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
	using Dorvevia.TD.Client.Ota.QC9;

	internal interface ITDFilterProvider
	{
		ITDFilter Adaptee { get; }
	}
}
