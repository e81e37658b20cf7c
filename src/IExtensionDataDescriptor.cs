/*
 * Describes an extension through read-only values: names, version strings, OTA and UI data
 * provider IDs and names, a repository root and a linked list of legacy module data.
 */
using System;
using System.Collections.Generic;

namespace Dorvevia.TD.Client.Ota.Core
{
    public interface IExtensionDataDescriptor
    {
        string DisplayName { get; }
        string Name { get; }
        Guid OtaDataProviderId { get; }
        string OtaNetDataProviderName { get; }
        string RepositoryRoot { get; }
        Guid UIDataProviderId { get; }
        string UINetDataProviderName { get; }
        string Version { get; }
        string FullVersion { get; }
        LinkedList<Dorvevia.TD.Client.Ota.Api.IExtensionLegacyModuleData> Modules { get; }
    }
}
