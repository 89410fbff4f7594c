/*
 * Defines the shared record for a connect or download run: a serial port plus a MeterConnectData
 * holding identity, reading counts and received text, whose public fields the states change in
 * place.
 */
using System;
using System.IO.Ports;

namespace ADM_Dataflow
{
    public class MeterConnectData
    {
        public bool Status;
        public string SerialNum;
        public string ModelNum;
        public int TotalReadings;
        public int TotalLines;
        public int LinesDownloaded;
        public String InData;

        // constructor
        public MeterConnectData()
        {
            // Empty strings rather than null let callers compare and concatenate these fields
            // without null checks.
            Status = false;
            SerialNum = "";
            ModelNum = "";
            InData = "";
        }
    }

    public class SysConfig
    {
        public System.IO.Ports.SerialPort ComPort;
        public MeterConnectData Data;

        // constructor
        public SysConfig(SerialPort ComPort)
        {
            this.ComPort = ComPort;
            Data = new MeterConnectData();
        }
    }

}
