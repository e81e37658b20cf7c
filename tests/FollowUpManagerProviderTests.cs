/*
 * Checks that disposing a FollowUpManagerProvider clears its reference to the wrapped manager,
 * without throwing.
 */
using Dorvevia.TD.Client.Ota.QC9;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    public class FollowUpManagerProviderTests {
        /// <summary>
        /// Empty, as the test needs only its identity.
        /// </summary>
        class FollowUpManager: IFollowUpManager { }

        [Fact]
        public void DisposeReleasesTheAdapteeWithoutThrowing() {
            var manager = new FollowUpManager();
            var provider = new FollowUpManagerProvider(manager);
            Assert.Same(manager, provider.Adaptee);
            provider.Dispose();
            Assert.Null(provider.Adaptee);
        }
    }
}
