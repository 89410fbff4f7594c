using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Xunit;

namespace ADM_Dataflow.Tests
{
    // The meter stand-in (stubs/MeterStub.cs) on a pseudo-terminal, opened as frmMain.Connect opens
    // the chosen port; with no log, the port has no meter behind it. Needs socat, mono and
    // stubs/bin/ptyserial.so preloaded.
    sealed class MeterPort : IDisposable
    {
        public const string Serial = "2612000417";
        public const string Model = "ADMC";
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly Process socat;
        public readonly SysConfig Config;

        public MeterPort(string[] log, int delay = 0)
        {
            Directory.CreateDirectory(folder);
            string link = Path.Combine(folder, "tty");
            // With no log, socat runs a command that keeps the terminal open but never answers.
            string device = "sleep 60";
            if (log != null)
            {
                string file = Path.Combine(folder, "log.csv");
                File.WriteAllLines(file, log);
                string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeterStub.exe");
                device = string.Format("mono {0} {1} {2} {3} {4}", stub, file, Serial, Model, delay);
            }
            // raw with echo=0 passes carriage returns and line feeds as sent and sends no command
            // back as echo; link names a fixed path for the terminal.
            socat = Process.Start("socat", string.Format("pty,raw,echo=0,link={0} EXEC:'{1}'", link, device));
            // socat creates the link asynchronously, so the port is opened only once it exists,
            // waiting at most five seconds.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(link), 5000));
            SerialPort port = new SerialPort(link, 115200, Parity.None, 8, StopBits.One);
            port.Open();
            Config = new SysConfig(port);
        }

        // Runs a state machine as frmMain does and waits for it to complete.
        public RunWorkerCompletedEventArgs Run(SuperState state, ProgressChangedEventHandler progress = null)
        {
            StateMachine machine = new StateMachine(50, state, Config);
            RunWorkerCompletedEventArgs result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            if (progress != null)
            {
                machine.ProgressChanged += progress;
            }
            // The handler is attached before the start, so a fast completion is not missed.
            machine.RunWorkerCompleted += (sender, e) => { result = e; done.Set(); };
            machine.RunWorkerAsync();
            // A hung machine fails the test after 30 seconds instead of blocking it.
            Assert.True(done.WaitOne(30000));
            // An exception thrown in the worker shows up here.
            Assert.Null(result.Error);
            return result;
        }

        public void Dispose()
        {
            // Dispose closes the port before socat is killed, then deletes the log and the link.
            Config.ComPort.Close();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    public class ConnectTests
    {
        [Fact]
        public void IdentifiesTheMeter()
        {
            string[] log = { "Time,Value", "08:00,1.5", "08:15,1.7", "08:30,1.6" };
            using (MeterPort meter = new MeterPort(log))
            {
                meter.Run(new cConnectState());
                MeterConnectData data = meter.Config.Data;
                Assert.True(data.Status);
                Assert.Equal(MeterPort.Serial, data.SerialNum);
                Assert.Equal(MeterPort.Model, data.ModelNum);
                // Four log lines minus the header give 3 readings.
                Assert.Equal(3, data.TotalReadings);
                // 4 + 5 = 9: the echo's 2 lines, the file's 4 and the end marker's 3.
                Assert.Equal(log.Length + 5, data.TotalLines);
            }
        }

        [Fact]
        public void NoMeterEndsWithStatusFalse()
        {
            using (MeterPort meter = new MeterPort(null))
            {
                // Silence gives Status false and a completion that is not cancelled.
                Assert.False(meter.Run(new cConnectState()).Cancelled);
                Assert.False(meter.Config.Data.Status);
            }
        }
    }

    public class DownloadTests
    {
        static readonly string[] Log = { "Time,Value", "08:00,1.5", "08:15,1.7", "08:30,1.6", "08:45,1.4" };

        // With a delay, the end marker's last line feed comes in a later read than its carriage return.
        [Theory]
        [InlineData(0)]
        [InlineData(200)]
        public void ReceivesTheWholeLog(int delay)
        {
            List<int> progress = new List<int>();
            using (MeterPort meter = new MeterPort(Log, delay))
            {
                meter.Run(new cConnectState());
                RunWorkerCompletedEventArgs result = meter.Run(new cDownloadState(),
                    (sender, e) => { lock (progress) progress.Add(e.ProgressPercentage); });
                Assert.False(result.Cancelled);
                Assert.True(meter.Config.Data.Status);
                Assert.Equal("M\r\n>\r\n" + string.Join("\r\n", Log) + "\r\n" + "\r\n\r\n\r\n",
                    meter.Config.Data.InData);
                // Progress handlers can run after completion on other threads, so the list is
                // locked and the 100 is waited for rather than expected at once.
                Assert.True(SpinWait.SpinUntil(() => { lock (progress) return progress.Contains(100); }, 5000));
            }
        }

        [Fact]
        public void SavingToALockedFileFails()
        {
            // The FileShare.None stream below keeps the file held, so DataFileSave must report
            // failure instead of throwing.
            string file = Path.GetTempFileName();
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            using (frmMain form = new frmMain())
            {
                Assert.False(form.DataFileSave(file));
            }
            File.Delete(file);
        }

        [Fact]
        public void CancelEndsAsCancelled()
        {
            // A delay of 500 ms per line leaves time to cancel before the whole log arrives.
            using (MeterPort meter = new MeterPort(Log, 500))
            {
                meter.Run(new cConnectState());
                // As frmMain's Cancel button: CancelAsync, then the port is closed.
                RunWorkerCompletedEventArgs result = meter.Run(new cDownloadState(), (sender, e) =>
                {
                    ((StateMachine)sender).CancelAsync();
                    meter.Config.ComPort.Close();
                });
                Assert.True(result.Cancelled);
                // The first progress report cancels, so the last reading must never arrive.
                Assert.DoesNotContain(Log.Last(), meter.Config.Data.InData);
            }
        }
    }
}
