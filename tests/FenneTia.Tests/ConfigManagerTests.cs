using System;
using FenneTia.Agent.Config;
using Xunit;

namespace FenneTia.Tests
{
    public class ConfigManagerTests
    {
        public ConfigManagerTests() => TestEnvironment.Prepare();

        [Fact]
        public void SavedSettingsAreReadBackByANewManager()
        {
            var uuid = Guid.NewGuid();
            var manager = new ConfigManager();
            var config = manager.GetConfig(false);
            config.AgentUuid = uuid;
            config.AgentKey = "ключ агента";
            manager.SaveConfiguration(config);

            // A second manager has to read from the saved store, not the first one's memory; the
            // Cyrillic key shows non-ASCII text survives saving.
            var readBack = new ConfigManager().GetConfig(false);

            Assert.Equal(uuid, readBack.AgentUuid);
            Assert.Equal("ключ агента", readBack.AgentKey);
        }
    }
}
