using Remotely.Shared.Models;
using Remotely.Shared.Utilities;
using System;
using System.Text.Json;
using System.Threading.Tasks;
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

        [Fact]
        public async Task DelayUntilAsync_TrueWhenConditionHolds_FalseAfterTimeout()
        {
            var start = DateTime.UtcNow;
            Assert.True(await TaskHelper.DelayUntilAsync(() => DateTime.UtcNow - start > TimeSpan.FromMilliseconds(50), TimeSpan.MaxValue, 5));
            Assert.False(await TaskHelper.DelayUntilAsync(() => false, TimeSpan.FromMilliseconds(50), 5));
        }
    }
}
