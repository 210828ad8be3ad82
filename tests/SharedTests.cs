using Remotely.Shared.Models;
using System.Text.Json;
using Xunit;

namespace Remotely.Tests
{
    public class SharedTests
    {
        [Fact]
        public void RunningProcess_IsRebuiltFromItsJson()
        {
            var json = JsonSerializer.Serialize(new RunningProcess { ID = "42", Name = "bash" });
            var process = JsonSerializer.Deserialize<RunningProcess>(json);
            Assert.Equal(("42", "bash"), (process.ID, process.Name));
        }
    }
}
