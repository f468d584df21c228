using System.IO;
using Xunit;

namespace PDFPresenter.Tests {
    public class StateStoreTests {
        [Fact]
        public void ValuesSetWithAutoSaveComeBackFromLoad() {
            string path = Path.GetTempFileName();
            StateStore.StateStore store = StateStore.StateStore.Load(path, true);
            store["page"] = "3";
            Assert.Equal("3", StateStore.StateStore.Load(path, false)["page"]);
        }
    }
}
