/*
 * Two polled states that talk to the instrument over the serial port held in the shared SysConfig.
 * One sends a command and parses a fixed-length 39-character reply into Data; the other sends
 * another command and collects the incoming text until it ends in a terminator. Each Handler is a
 * small step counter: step 0 clears the receive buffer and sends the command letter, step 1 sends
 * the carriage return and starts a deadline, and step 2 polls once per tick. Both signal
 * completion through the context's StateResult and, on cancel, simply return.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace ADM_Dataflow
{
    /// <summary>
    /// Connect to the instrument and get the version and
    /// the size of the data records.
    /// </summary>
    class cConnectState : SuperState
    {
        SysConfig myConfig;
        int State;
        string comRXStr;
        DateTime Timer;

        public cConnectState()
        {
        }
        public override void Handler(bool cancel)
        {
            if (cancel)
            {
                return;
            }
            switch (State)
            {
                case 0:
                    myConfig = (SysConfig)smContext.appContext;
                    comRXStr = "";
                    myConfig.ComPort.DiscardInBuffer();
                    myConfig.ComPort.Write("B");
                    State++;
                    break;
                case 1:
                    myConfig.ComPort.Write("\r");
                    this.Timer=DateTime.Now.AddSeconds(10);
                    State++;
                    break;
                case 2:
                    // Under Mono, ReadExisting waits for input when none is there.
                    if (myConfig.ComPort.BytesToRead > 0)
                    {
                        comRXStr+= myConfig.ComPort.ReadExisting();
                    }
                    // The reply is parsed only when exactly 39 characters have accumulated. For
                    // example, characters 27 to 30 give TotalReadings and 32 to 35 give
                    // TotalLines, and int.Parse throws if those fields are not digits. A longer
                    // buffer never matches, which leaves the deadline to end the step.
                    if (comRXStr.Length == 39)
                    {
                        myConfig.Data.Status = true;
                        myConfig.Data.SerialNum = comRXStr.Substring(5, 10).Trim();
                        myConfig.Data.ModelNum = comRXStr.Substring(16, 10).Trim();
                        myConfig.Data.TotalReadings = int.Parse(comRXStr.Substring(27, 4));
                        myConfig.Data.TotalLines = int.Parse(comRXStr.Substring(32, 4));
                        smContext.StateResult = StateResults.Completed;
                    }
                    else if (DateTime.Now > this.Timer)
                    {
                        smContext.StateResult = StateResults.Completed;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Download all complete records.
    /// </summary>
    class cDownloadState : SuperState
    {
        SysConfig myConfig;
        int State;
        DateTime Timer;
        int Lines, Start, Next;
        double pct;

        bool GotData;

        public cDownloadState()
        {
        }
        public override void Handler(bool cancel)
        {
            if (cancel)
            {
                return;
            }
            switch (State)
            {
                case 0:
                    myConfig = (SysConfig)smContext.appContext;
                    myConfig.ComPort.DiscardInBuffer();
                    myConfig.ComPort.Write("M");
                    State++;
                    break;
                case 1:
                    myConfig.ComPort.Write("\r");
                    this.Timer = DateTime.Now.AddSeconds(60);
                    State++;
                    break;
                case 2:
                    GotData = false;
                    // Under Mono, ReadExisting waits for input when none is there.
                    if (myConfig.ComPort.BytesToRead > 0)
                    {
                        myConfig.Data.InData += myConfig.ComPort.ReadExisting();
                        GotData = true;
                    }
                    do
                    {
                        // Start persists across ticks, so each carriage return in InData is
                        // counted once even though the whole buffer keeps growing.
                        Next = myConfig.Data.InData.IndexOf("\r", Start);
                        if (Next > 0)
                        {
                            Lines++;
                            Start = Next + 1;
                            GotData = true;
                        }
                    } while (Next > 0);
                    if (GotData)
                    {
                        // The deadline is renewed whenever data arrives, so the 60 s limit
                        // applies to silence, not to the whole transfer.
                        this.Timer = DateTime.Now.AddSeconds(60);
                        // Progress is lines received against TotalLines from the connect step: 25
                        // of 200 lines gives 12.5, which the int cast reports as 12.
                        pct = (double)Lines / myConfig.Data.TotalLines * 100.0;
                        smContext.Report((int)pct,myConfig);
                        // The transfer ends when the buffer ends with three CRLF pairs. This is
                        // checked on every tick that brought data.
                        if (myConfig.Data.InData.EndsWith("\r\n\r\n\r\n"))
                        {
                            smContext.StateResult = StateResults.Completed;
                        }
                    }
                    else if (DateTime.Now > this.Timer)
                    {
                        myConfig.Data.Status = false;
                        smContext.StateResult = StateResults.Completed;
                    }
                    break;
            }
        }
    }
}
