/*
 * Two thin root node types that only fix the list type. They use SubjectList and GeneralList
 * respectively and pass the system tree node through.
 */
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    internal class SubjectRootValueNode: RootValueNode<SubjectList> {
        public SubjectRootValueNode(ISysTreeNode sysTreeNode): base(sysTreeNode) {
        }
    }

    internal class GeneralRootValueNode : RootValueNode<GeneralList> {
        public GeneralRootValueNode(ISysTreeNode sysTreeNode): base(sysTreeNode) {
        }
    }
}
