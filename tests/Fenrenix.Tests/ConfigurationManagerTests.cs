using Xunit;

namespace Fenrenix.Tests
{
    // Each test has a store of its own, so none touches the user's "Fenrenix" settings.
    public class ConfigurationManagerTests
    {
        [Fact]
        public void PersistedValuesAreReadBackByTheNextRun()
        {
            ConfigurationManager config = ConfigurationManager.GetConfigurationManager("Fenrenix.Tests.ReadBack");
            config.clear();
            config.Write("timing", "5");
            // A second write of the same name replaces the first, so the next run must read "12",
            // not "5".
            config.Write("timing", "12");
            // The value holds a backslash and "=", and must come back unchanged.
            config.Write("sound", @"C:\Media\new=mail.wav");
            config.Persist();

            ConfigurationManager next = ConfigurationManager.GetConfigurationManager("Fenrenix.Tests.ReadBack");
            Assert.Equal("12", next.Read("timing"));
            Assert.Equal(@"C:\Media\new=mail.wav", next.Read("sound"));
            next.clear();
        }

        [Fact]
        public void NameNeverWrittenReadsEmpty()
        {
            Assert.Equal("", ConfigurationManager.GetConfigurationManager("Fenrenix.Tests.Empty").Read("timing"));
        }

        [Fact]
        public void ClearedSettingsStayClearedInTheNextRun()
        {
            ConfigurationManager config = ConfigurationManager.GetConfigurationManager("Fenrenix.Tests.Clear");
            config.Write("sound", "ding.wav");
            config.Persist();
            // Clearing after Persist must also empty the stored settings, since a fresh manager
            // then reads "".
            config.clear();

            Assert.Equal("", ConfigurationManager.GetConfigurationManager("Fenrenix.Tests.Clear").Read("sound"));
        }
    }
}
