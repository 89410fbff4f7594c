/*
 * Drives a meter session from the UI thread. Connect opens the serial port and runs the connect
 * states on a StateMachine; its completion handler enables Download. Download asks for a file,
 * runs the download state, and writes the captured text when that worker finishes. Each run builds
 * a new StateMachine in myRun and shares one SysConfig, whose port and Data the workers fill and
 * the handlers read. Handlers that end a session close the port and call ResetConnect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ADM_Dataflow
{
    public partial class frmMain : Form
    {
        // Private Data
        private AppConfig myAppConfig;                          // application configuration class 
        /// <summary>
        /// Replaced by a new worker on each connect or download; b_Cancel_Click cancels whichever
        /// one it holds last.
        /// </summary>
        private StateMachine myRun;                             // main application state machine
        /// <summary>
        /// Opened in Connect and shared through myConfig; later closes go through myConfig.ComPort.
        /// </summary>
        private System.IO.Ports.SerialPort mySerialPort;        // Com Port
        private SysConfig myConfig;                             // System Info Structure
        /// <summary>
        /// Set in b_Download_Click before the worker starts and read by the completion handler to
        /// write the file.
        /// </summary>
        private string SaveFileName;                            // selected data file name

        public frmMain ()
        {
            InitializeComponent();
        }

        private void frmMain_Load (object sender, EventArgs e)
        {
            // b_Connect_Click and the menu handlers use myAppConfig, so they rely on this having
            // run.
            myAppConfig = new AppConfig();

            // modify the window title to show the version according to the release
            Version MyVersion = new Version(Application.ProductVersion);
            this.Text = this.Text + MyVersion.Major.ToString() + "." + MyVersion.Minor.ToString();
        }

        private void b_Connect_Click (object sender, EventArgs e)
        {
            // Stays true when a port is already configured, so the selection dialog appears only
            // for an empty port name.
            bool myResult = true;
            // if no com port, get one
            if (myAppConfig.ComPort == "")
            {
                // The dialog gets the same AppConfig instance that Connect reads ComPort from.
                using ( frmComPortSelect myPortSelect = new frmComPortSelect(myAppConfig))
                {
                    // Any result other than OK, including closing the window, abandons the
                    // connect.
                    if (myPortSelect.ShowDialog() != DialogResult.OK)
                    {
                        myResult = false;
                    }
                }
            }
            if (myResult)
            {
                Connect();
            }
            else
            {
                ResetConnect();
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////
        // Connect to the Meter
        /////////////////////////////////////////////////////////////////////////////////////
        private void Connect()
        {
            ////////////////////////////////////////////////
            //  Setup and Initialize the COM Port
            mySerialPort = new System.IO.Ports.SerialPort(myAppConfig.ComPort, 115200,
                System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);

            // open it
            try
            {
                // Settings are fixed at 115200 baud, 8 data bits, no parity, one stop bit; Open
                // throws if the port name is unknown or the port is in use.
                mySerialPort.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show (e.Message, "Serial Port Initialization Failed", MessageBoxButtons.OK,
                          MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Returns before any control is disabled, so the form stays ready for another
                // attempt.
                return;
            }

            // Serial port is OK:
            m_Menu.Enabled = false;
            // Menu and Connect stay disabled while the worker runs so the port cannot be changed
            // or reopened; ResetConnect re-enables them.
            ts_Status.Text = "Searching for ADM on " + myAppConfig.ComPort + ".";

            Cursor = Cursors.WaitCursor;
            b_Connect.Enabled = false;

            // create the system info structure
            myConfig = new SysConfig(mySerialPort);

            // run the connection state machine
            myRun = new StateMachine(50, new cConnectState(), myConfig);
            // Attached before RunWorkerAsync so completion is not missed; the handler runs on the
            // UI thread and can touch controls directly.
            myRun.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyRun_ConnectWorkerCompleted);
            // The worker runs cConnectState then cConnectStateConfirm, whose GetNextState returns
            // null and ends the loop.
            myRun.RunWorkerAsync();

        }  // Connect

        private void MyRun_ConnectWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            string myMessage;
            DialogResult myResult;

            // Interpret Result
            if (myConfig.Data.Status)
            {
                // Connected but TotalReadings is zero means nothing to download, so the port is
                // closed instead of enabling Download.
                if (myConfig.Data.TotalReadings == 0)
                {
                    // connected but memory is empty
                    myMessage = myConfig.Data.ModelNum + " #" + myConfig.Data.SerialNum + 
                        " has no readings stored in memory.";
                    myResult = MessageBox.Show(this, myMessage, "No Stored Data", MessageBoxButtons.OK,
                        MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    myConfig.ComPort.Close();
                    ResetConnect();
                }
                else
                {
                    // we are connected...
                    ts_Status.Text = "Connected to " + myConfig.Data.ModelNum 
                        + ", Serial #" + myConfig.Data.SerialNum + ".  Ready to download "
                        + myConfig.Data.TotalReadings.ToString() + " Readings.";
                    // The port stays open here; b_Download_Click and b_Cancel_Click use it and
                    // close it.
                    b_Connect.Enabled = false;
                    b_Download.Enabled = true;
                    b_Cancel.Enabled = true;
                } 
            }
            else
            {
                // connection failed..
                myResult = MessageBox.Show(this,
                    "No ADM detected on " + myAppConfig.ComPort + 
                    ".\nInsure the ADM is powered up and connected to " +
                    myAppConfig.ComPort + ", then retry.      ", "No ADM detected",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // The port is closed before ResetConnect so the next Connect can open it again.
                myConfig.ComPort.Close();
                ResetConnect();
            }  // if connected

        }  // MyRun_ConnectWorkerCompleted

        /////////////////////////////////////////////////////////////////////////////////////
        // Download Command: upload the data from the meter
        /////////////////////////////////////////////////////////////////////////////////////

        private void b_Download_Click (object sender, EventArgs e)
        {
            DialogResult myResult;
            // get file name from user
            using (SaveFileDialog myFileDialog = new SaveFileDialog())
            {
                myFileDialog.Title = "Save Data From " + myConfig.Data.ModelNum;
                myFileDialog.DefaultExt = "csv";
                myFileDialog.Filter = "Data files (*.csv)|*.csv|All files (*.*)|*.*";
                // Starts in the configured directory; the chosen file's folder is written back to
                // myAppConfig in memory for the next save.
                myFileDialog.InitialDirectory = myAppConfig.DefaultDirectory;
                myFileDialog.RestoreDirectory = true;
                if (myFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string myDirectory = Path.GetDirectoryName(myFileDialog.FileName);
                    myAppConfig.DefaultDirectory = myDirectory;
                    SaveFileName = myFileDialog.FileName;
                    ts_Status.Text = "Downloading " + myConfig.Data.TotalReadings.ToString()
                        + " readings...";
                    // The bar is reset before the worker can report; the progress handler keeps
                    // reports above 100 at 100.
                    ts_Progress.Value = 0;
                    ts_Progress.Visible = true;
                    b_Download.Enabled = false;
                    // Cancel stays usable during the download and maps to CancelAsync on this new
                    // worker.
                    b_Cancel.Enabled = true;

                    // Run the Download State Machine
                    myRun = new StateMachine(50, new cDownloadState(), myConfig);
                    // Both events are wired to this new StateMachine; the connect worker's handler
                    // belongs to the previous instance.
                    myRun.ProgressChanged += new ProgressChangedEventHandler(MyRun_DownloadProgressChanged);
                    myRun.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyRun_DownloadWorkerCompleted);
                    myRun.RunWorkerAsync();

                }
                else
                {
                    // User Cancelled
                    myResult = MessageBox.Show(this,
                        "Downloading data from the " + myConfig.Data.ModelNum +
                        " requires the selection of a valid file name.    ",
                        "Data Download Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    // close com and go back to default
                    myConfig.ComPort.Close();
                    // Declining the file dialog ends the session: the port closes and a new
                    // connect is needed before downloading.
                    ResetConnect();
                }  // File selection
            }

        }   // b_Download_Click

        private void MyRun_DownloadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int myProgress;
            myProgress = e.ProgressPercentage;
            // stay bounded at 100 in case of some error
            if (myProgress > 100)
            {
                // The bar keeps its default 0 to 100 range and Value throws outside it, so e.g. a
                // report of 130 is shown as 100.
                myProgress = 100;
            }
            ts_Progress.Value = myProgress;
        }

        private void MyRun_DownloadWorkerCompleted (object sender, RunWorkerCompletedEventArgs e)
        {
            DialogResult myResult;
            string myMessage;

            b_Cancel.Enabled = false;

            // Show Results
            if (e.Cancelled)
            {
                // Checked first: OnDoWork sets Cancelled whenever a cancel was pending, and Data
                // is not consulted then.
                myMessage = "Data download cancelled.  No data saved to file.\n\nNOTE: It may take a few minutes for the meter to finish\noutputting data before a new download can be initiated.       ";

                myResult = MessageBox.Show(this, myMessage, "Data Download Cancelled",
                    MessageBoxButtons.OK, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);

            }
            else if (myConfig.Data.Status)
            {
                // Write data to file - includes column headers
                if (DataFileSave(SaveFileName))
                {
                    // Reached only when the worker ended without a cancel and Data.Status is true.
                    myMessage = "Data succesfully saved to file: \n" + SaveFileName +
                        "    ";
                    myResult = MessageBox.Show(this, myMessage, "File Save Completed",
                        MessageBoxButtons.OK, MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // error writing to disk
                    myMessage = "The data write to disk failed.\n The data was NOT saved.\n Check the storage media and retry.        ";
                    myResult = MessageBox.Show(this, myMessage, "File Save  Failed",
                        MessageBoxButtons.OK, MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                }

            }
            else
            {
                // communication failed..
                myMessage = "Communication timed out with the " + myConfig.Data.ModelNum +
                    ".\nInsure that the meter is powered up and connected, then retry.        ";
                // Reached when the worker ended without a cancel but Data.Status is false.
                myResult = MessageBox.Show(this, myMessage, "Communication Timeout",
                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }


            // Close down and return to ready
            myConfig.ComPort.Close();
            // The port is closed on every outcome here, so another download needs a fresh connect.
            ResetConnect();

        }  // MyRun_DownloadWorkerCompleted

        /// <summary>
        /// Returns false when the file cannot be created or written instead of throwing.
        /// </summary>
        public bool DataFileSave(string fileName)
        {
            // Stays true unless something inside the try throws.
            bool myResult = true;
            StreamWriter myWriter = null;
            try
            {
                // create the file
                FileStream myStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
                myWriter = new StreamWriter(myStream);
                // remove the command echo from the buffer
                string WriteString = myConfig.Data.InData.Substring(6);
                // The first six characters of InData are dropped; a shorter or null buffer throws
                // inside the try, so the caller reports a failed save.
                myWriter.Write(WriteString);
            }
            catch
            {
                myResult = false;             
            }
            finally
            {
                if (myWriter != null)
                {
                    // Closing the writer flushes buffered text and closes the underlying
                    // FileStream.
                    myWriter.Close();
                }
            }
            return myResult;
        }

        // CANCEL Button to stop downloading
        private void b_Cancel_Click(object sender, EventArgs e)
        {
            // myRun is null only before the first connect; otherwise the latest worker is asked to
            // stop.
            if (myRun != null)
            {
                // CancelAsync only sets CancellationPending; OnDoWork checks it between states.
                myRun.CancelAsync();
            }
            // The worker reads only bytes already waiting, so it sees the cancel on its next tick
            // rather than in a read on the closed port.
            myConfig.ComPort.Close();
            // Controls are reset at once instead of waiting for the worker's completion handler,
            // which also calls ResetConnect.
            ResetConnect();
        }

        private void ResetConnect()
        {
            // reset to default state, ready to connect
            b_Download.Enabled = false;
            // Resets controls only; callers that opened the port close it before calling.
            b_Cancel.Enabled = false;
            m_Menu.Enabled = true;
            b_Connect.Enabled = true;

            // Value is zeroed before hiding so the next download starts from an empty bar.
            ts_Progress.Value = 0;
            ts_Progress.Visible = false;
            ts_Status.Text = "Waiting to Connect...";
        }
        // Port Select from Menu
        private void m_Port_Click(object sender, EventArgs e)
        {
            using (frmComPortSelect myPortSelect = new frmComPortSelect(myAppConfig))
            {
                // The result is not checked; Connect reads myAppConfig.ComPort each time, so
                // whatever that object holds at the next connect is used.
                myPortSelect.ShowDialog();
            }
        }
        // About from Menu
        private void m_About_Click(object sender, EventArgs e)
        {
            Version MyVersion = new Version(Application.ProductVersion);
            string myMessage = "Version " + MyVersion.Major.ToString() + "."
                + MyVersion.Minor.ToString();

            using (frmAbout myAbout = new frmAbout())
            {
                string myUrl = "http://www.garleto.example";
                myAbout.AboutText = "ADM DataFlow, " + myMessage +
                    "\nCopyright © 2011, Garleto Instruments, Inc.\n"
                    + "Phone: (555) 010-0100\n" +
                    "Web: " + myUrl;
                LinkArea myLinks = new LinkArea();
                // The link area covers the trailing URL: start is total length minus URL length,
                // e.g. a 100-character text ending in a 26-character URL starts at 74.
                myLinks.Start = myAbout.AboutText.Length - myUrl.Length;
                myLinks.Length = myUrl.Length;
                // The setter selects that range in the rich text box, so it must follow the
                // AboutText assignment.
                myAbout.AboutLinkArea = myLinks;
                myAbout.Icon = Icon;
                myAbout.ShowDialog();
            }
        }

        private void m_Exit_Click(object sender, EventArgs e)
        {
            // Closing the main form ends Application.Run and with it the program.
            Close();
        }

    }  // Class
}  // Namespace
