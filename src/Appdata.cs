/*
 * Keeps the application's settings (a version string, a serial port name and a default data
 * folder) and stores them as a three-line text file under the user's local application data
 * folder. AppConfig owns one AppData instance. On construction it reads the file back if the file
 * has at least three lines; otherwise it builds defaults and writes them out. Each AppConfig
 * setter rewrites the whole file at once, so the file follows the last value set.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace ADM_Dataflow
{
    [Serializable()]
    class AppData
    {
        string myDefaultDir;
        public string Version;
        public string ComPort;
        public string DefaultDirectory
        {
            set
            {
                if (value != myDefaultDir)
                {
                    myDefaultDir = value;
                }
            }
            get
            {
                return myDefaultDir;
            }
        }
        /// <summary>
        /// Defaults are no port, the running product version, and a fixed subfolder of the user's
        /// documents folder, which is created here if it does not yet exist.
        /// </summary>
        public AppData()
        {
            ComPort = "";
            Version = Application.ProductVersion;
            DefaultDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            DefaultDirectory += @"\Garleto ADM DataFlow";
            if (!Directory.Exists(DefaultDirectory))
            {
                Directory.CreateDirectory(DefaultDirectory);
            }
        }
    }

    public class AppConfig
    {
        AppData myData;

        public string Version
        {
            get { return myData.Version; }
        }
        public string ComPort
        {
            get
            {
                return myData.ComPort;
            }
            set
            {
                myData.ComPort = value;
                UpdateData();
            }
        }
        public string DefaultDirectory
        {
            set
            {
                myData.DefaultDirectory = value;
                UpdateData();
            }
            get
            {
                return myData.DefaultDirectory;
            }
        }
        public AppConfig()
        {
            bool Restore = false;
            string ConfigFolder,ConfigFile;

            ConfigFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            ConfigFile += @"\Garleto Instruments\Dataflow.cfg";
            if (File.Exists(ConfigFile))
            {
                string[] lines = File.ReadAllLines(ConfigFile);
                try
                {
                    if (lines.Length >= 3)
                    {
                        // GetUninitializedObject skips AppData's constructor, so restoring neither
                        // applies the defaults nor creates the default folder. The first three
                        // lines fill version, port and directory in that order, and any further
                        // lines are ignored.
                        AppData data = (AppData)FormatterServices.GetUninitializedObject(typeof(AppData));
                        data.Version = lines[0];
                        data.ComPort = lines[1];
                        data.DefaultDirectory = lines[2];
                        myData = data;
                        Restore = true;
                    }
                }
                catch
                {
                    Restore = false;
                }
            }
            // Reached when the file is missing, has fewer than three lines, or building the data
            // threw. The defaults are written out so the next start can restore them.
            if (!Restore)
            {
                ConfigFolder= Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                ConfigFolder += @"\Garleto Instruments";
                if (!Directory.Exists(ConfigFolder))
                {
                    Directory.CreateDirectory(ConfigFolder);
                }
                myData = new AppData();
                WriteData(ConfigFile);
            }
        }
        /// <summary>
        /// Builds the same path the constructor uses and overwrites the file. Both setters call
        /// this, so every change is saved immediately.
        /// </summary>
        public void UpdateData()
        {
            string ConfigFile,ConfigFolder;

            ConfigFolder= Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            ConfigFolder += @"\Garleto Instruments\";

            ConfigFile=ConfigFolder+"Dataflow.cfg";
            WriteData(ConfigFile);
        }
        void WriteData(string path)
        {
            // The line order must match the order the constructor reads them back: version, port,
            // directory.
            File.WriteAllLines(path, new string[] { myData.Version, myData.ComPort, myData.DefaultDirectory });
        }
    }
}
