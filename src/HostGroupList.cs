/*
 * Empty type implementing IHostGroupList; host group root nodes return an instance.
 */
using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    internal class HostGroupList : IHostGroupList {
    }
}
