/*
 * Empty ISubjectList type whose parameterless constructor meets RootValueNode's new() constraint.
 */
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    internal class SubjectList : ISubjectList {
        public SubjectList(): base() {
        }
    }
}
