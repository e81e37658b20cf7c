/*
 * Root of a host group tree. It behaves as a HostGroupValueNode built from the host factory and
 * parent. It also reports a HostGroupList as its list type.
 */
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    internal class HostGroupRootValueNode: HostGroupValueNode, IRootValueNode {
        /// <summary>
        /// Created once per node and returned unchanged by every ListType read.
        /// </summary>
        private IListType m_listType = new HostGroupList();

        public HostGroupRootValueNode(HostFactory hostFactory, IValueNode parent)
            : base(hostFactory, parent) {
        }

        #region IRootValueNode Members

        /// <summary>
        /// Returns an instance of <see cref="IHostGroupList"/>.
        /// </summary>
        public IListType ListType {
            get { return m_listType; }
        }

        #endregion
    }
}
