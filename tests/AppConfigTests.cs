/*
 * Checks that AppConfig keeps its three settings in a file: each test's constructor points
 * XDG_DATA_HOME and HOME at a new temporary folder, so the config file starts absent, and Dispose
 * puts the saved values back and deletes the folder. One test reads defaults and set values back
 * through fresh AppConfig instances, and the other shows that a config file with too few lines
 * gives way to defaults.
 */
using System;
using System.IO;
using Xunit;

namespace ADM_Dataflow.Tests
{
    // The settings job: AppConfig keeps Version, ComPort and DefaultDirectory in Dataflow.cfg under
    // LocalApplicationData, which Mono takes from XDG_DATA_HOME; HOME holds the default data folder.
    public class AppConfigTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// the override.
        /// </summary>
        readonly string oldData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        readonly string oldHome = Environment.GetEnvironmentVariable("HOME");

        string ConfigFile
        {
            get { return Path.Combine(root, "Garleto Instruments", "Dataflow.cfg"); }
        }

        public AppConfigTests()
        {
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            Environment.SetEnvironmentVariable("HOME", root);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldData);
            Environment.SetEnvironmentVariable("HOME", oldHome);
            // The recursive delete also removes the config folder and the default data folder,
            // which sit under root because HOME points there.
            Directory.Delete(root, true);
        }

        [Fact]
        public void WritesDefaultsAndKeepsWhatIsSet()
        {
            AppConfig config = new AppConfig();
            Assert.Equal("", config.ComPort);
            // Three lines, one for each setting.
            Assert.Equal(3, File.ReadAllLines(ConfigFile).Length);
            Assert.True(Directory.Exists(config.DefaultDirectory));

            config.ComPort = "/dev/ttyUSB0";
            // A new instance rereads the file, so this passes only if the setter wrote the value
            // at once.
            Assert.Equal("/dev/ttyUSB0", new AppConfig().ComPort);
            config.DefaultDirectory = "/data/runs";
            AppConfig reread = new AppConfig();
            Assert.Equal("/data/runs", reread.DefaultDirectory);
            Assert.Equal(config.Version, reread.Version);
        }

        [Fact]
        public void ShortConfigFileIsReplacedByDefaults()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            // Two lines, one short of three; the port in the second line must not survive.
            File.WriteAllLines(ConfigFile, new string[] { "1.0", "/dev/ttyUSB0" });
            Assert.Equal("", new AppConfig().ComPort);
            Assert.Equal(3, File.ReadAllLines(ConfigFile).Length);
        }
    }
}
