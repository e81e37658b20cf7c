/*
 * Generic root node that wraps a system tree node and builds one instance of list type T in its
 * constructor; ListType returns that instance.
 */
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The new() constraint lets the constructor create T without arguments.
    /// </summary>
    internal class RootValueNode<T>: ValueNode, IRootValueNode where T: IListType, new() {
        private IListType m_listType;

        public RootValueNode(ISysTreeNode sysTreeNode) : base(sysTreeNode) {
            m_listType = new T();
        }

        #region IRootValueNode Members

        /// <summary>
        /// Returns an instance of specialized list type.
        /// </summary>
        public IListType ListType {
            get { return m_listType; }
        }

        #endregion
    }
}
