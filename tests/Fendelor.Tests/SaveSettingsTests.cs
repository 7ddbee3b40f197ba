using System;
using System.IO;
using Fendelor.Helper;
using Xunit;

namespace Fendelor.Tests
{
    public class SaveSettingsTests
    {
        [Fact]
        public void LoginIsKeptInTheSettingsFileForTheNextStart()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fendelor-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("FENDELOR_DATA_DIR", folder);

            SaveSettings.FirstName = "Anna";
            SaveSettings.LastName = "Berg";
            SaveSettings.API_KEY = "key-1";
            SaveSettings.USER_ID = "7";

            string stored = File.ReadAllText(Path.Combine(folder, "settings.json"));
            Assert.Contains("\"uname\": \"Anna\"", stored);
            Assert.Contains("\"sid\": \"key-1\"", stored);
            Assert.Equal("Berg", SaveSettings.LastName);
            Assert.Equal("7", SaveSettings.USER_ID);

            SaveSettings.API_KEY = string.Empty;
            Assert.Equal(string.Empty, SaveSettings.API_KEY);
        }
    }
}
