using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core
{
    /// <summary>
    /// Standard extension data.
    /// </summary>
    internal class StandardExtensionData : ExtensionData, IStandardExtensionData
    {
        /// <summary>
        /// Internal ctor.
        /// </summary>
        /// <param name="descriptor">Descriptor.</param>
        internal StandardExtensionData(IExtensionDataDescriptor descriptor) : base(descriptor)
        {
        }
    }
}
