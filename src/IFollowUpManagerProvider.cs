/*
 * Exposes a wrapped follow-up manager; holders must be disposable.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
	using System;

	using Dorvevia.TD.Client.Ota.QC9;

	internal interface IFollowUpManagerProvider : IDisposable
	{
		IFollowUpManager Adaptee { get; }
	}
}
