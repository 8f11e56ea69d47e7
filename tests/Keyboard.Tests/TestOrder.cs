using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Keyboard.Tests.TestOrder", "Keyboard.Tests")]

namespace Keyboard.Tests
{
    /// <summary>
    /// CoreTests send message-box messages; they run before any main window registers the program's
    /// message-box provider, which would show them as modal boxes in later tests. The rest run by name.
    /// </summary>
    public class TestOrder : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) =>
            testCollections.OrderBy(c => c.DisplayName.EndsWith("." + nameof(CoreTests)) ? 0 : 1).ThenBy(c => c.DisplayName);
    }
}
