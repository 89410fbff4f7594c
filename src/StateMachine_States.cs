using System;
using System.Windows.Forms;
using System.Threading;

namespace ADM_Dataflow
{
    public static class StateConstants
    {
        public const char ASCII_CR = '\x0d';  // <CR> (return) character
        public const char ASCII_LF = '\x0a';  // <LF> (line feed) character
    }

    //////////////////////////////////////////////
    // This class defines an abstract superstate
    public abstract class SuperState
    {
        /// <summary>
        /// Returns a result, but StateMachine ignores it and moves on through GetNextState.
        /// </summary>
        public abstract StateResults RunState(StateMachine cMac);

        public abstract SuperState GetNextState();

        public void AbortState ()
        {
            return;
        }
    }

    //////////////////////////////////////////////
    // This class implements the connect sequence
    public class cConnectState : SuperState
    {
        /// <summary>
        /// Clears stale input, sends the ID command and reads the reply; Status is left false when
        /// no model matches.
        /// </summary>
        public override StateResults RunState (StateMachine cMac)
        {
            SysConfig myConfig = (SysConfig)cMac.DataPtr;
            string ADMName;

            // send the Meter ID command - this activates the connection
            // Clear the buffers by reading junk in case there is something
            int count = myConfig.ComPort.BytesToRead;
            myConfig.ComPort.ReadExisting();
            // command
            myConfig.ComPort.WriteLine(ADM_Constants.CMD_ID);
            // process the response
            if (this.AcquireMeterID(myConfig))
            {
                // we were able to connect
                ADMName = myConfig.Data.ModelNum;
                // A serial number of "0" means AcquireMeterID found a model but no serial, so one
                // reading is assumed to force a download.
                if ((ADMName == "ADMC" || ADMName == "CPEF") && myConfig.Data.SerialNum == "0")
                {
                    // this mutes 0.x.3 firmware ADM, which may have duplicate serialnumbers
                    // force it to a download even empty in memory
                    myConfig.Data.TotalReadings = 1;
                }
                else if ((ADMName == "ADMC" || ADMName == "CPEF"))
                {
                    // check for old firmware (pre2.2) - looking for 11 digit serial number)
                    if (myConfig.Data.SerialNum.Length != 11)
                    {
                        myConfig.Data.Status = false;
                    }
                }
                return StateResults.Running;
            }
            // not a success
            myConfig.Data.Status = false;
            // this is the exit into the terminal state
            return StateResults.Completed;
        }  // RunState

        /// <summary>
        /// Always moves to the confirm step, even after a failed ID, so the confirm step runs on
        /// every connect.
        /// </summary>
        public override SuperState GetNextState()
        {
            return new cConnectStateConfirm();
        }  // GetNextState

        /// <summary>
        /// Polls every 20 ms for up to 5 seconds; a buffer over 1000 bytes is thrown away as
        /// unrelated output.
        /// </summary>
        private bool AcquireMeterID(SysConfig myConfig)
        {
            DateTime Start = DateTime.Now;
            int ByteCount;
            string TheString;

            char[] ID = new char[4];

            // wait for up to 5 seconds for a response
            while (DateTime.Now.CompareTo(Start.AddSeconds(5.0)) < 0)
            {
                //delay
                Thread.Sleep(20);
                ByteCount = myConfig.ComPort.BytesToRead;
                if (ByteCount == 0)
                {
                    continue;  // nothing there - keep waiting!
                }
                if (ByteCount > 1000)
                {
                    myConfig.ComPort.ReadExisting();  // clear the port buffer
                    continue;
                }
                
                // Yahoo something came in
                TheString = myConfig.ComPort.ReadTo(StateConstants.ASCII_CR + "\n");                                 
                string myParsedString;
                // we process the complete string as default
                myParsedString = TheString;
                int myIndex;
                // When several replies are queued, only the text after the last CR is parsed.
                myIndex = TheString.LastIndexOf(StateConstants.ASCII_CR);
                // check for more than other choices 
                if (myIndex >= 1)
                {
                    myParsedString = TheString.Substring(myIndex + 1);
                }

                // CTM meter identifys two serial ports
                // mine the string for the CTM type response as the more inclusive
                if (myParsedString.StartsWith("CTM") )
                {
                    // account for the two serial ports 12xxxx and 9012xxxx
                    // line will have 2 or 4 -- data log is 16
                    if (myParsedString.Length >= 16)
                    {
                         myParsedString = myParsedString.Substring(4);                                                  
                    }
                    // If "TDS" is missing, IndexOf returns -1 and Substring throws, which ends the
                    // worker with an error.
                    myIndex = myParsedString.IndexOf("TDS");
                    // pull from our response 
                    myConfig.Data.SerialNum = myParsedString.Substring(3, myIndex - 3);
                }
                // CTS META meter identifys the CTS portion correctly
                if (myParsedString.StartsWith("CTS") )
                {
                    myIndex = myParsedString.IndexOf("TDS");
                    // pull from our response 
                    myConfig.Data.SerialNum = myParsedString.Substring(3, myIndex - 3);
                }
                if (myParsedString.StartsWith("CPEF"))
                {
                    myIndex = myParsedString.IndexOf("PTR");
                    // pull from our response 
                    myConfig.Data.SerialNum = myParsedString.Substring(4, myIndex - 4).Trim();
                }
                if (myParsedString.StartsWith("ADCM"))
                {
                    myIndex = myParsedString.IndexOf("ADV");
                    // pull from our response 
                    myConfig.Data.SerialNum = myParsedString.Substring(4, myIndex - 4).Trim();
                }

                // The first four characters of the raw reply pick the model; a reply shorter than
                // four throws here.
                Array.Copy(TheString.ToCharArray(), 0, ID, 0, 4);  // copy the first 4 chars for comparison
                
                // run the response string through the expected outputs
                for (int i = 0; i < ADM_Constants.ID_Num; i++)
                {
                    string ADMName = ADM_Constants.ID_List[i];
                    if (new string(ID) == ADMName)
                    {
                        // remove CPO from model name - not needed
                        if (ADMName.StartsWith(ADM_Constants.CPO))
                        {
                            // Model names beginning with the CPO prefix are stored without their
                            // first three characters.
                            myConfig.Data.ModelNum = ADMName.Substring(3);
                        }
                        else
                        {
                            myConfig.Data.ModelNum = ADMName;
                        }
                        // if nothing goada set, we found a valid model but not s/n
                        if (myConfig.Data.SerialNum == "")
                        {
                            // "0" stands for a known model with no parsed serial number; RunState
                            // checks for this value.
                            myConfig.Data.SerialNum = "0";
                        }
                         return true;
                    }
                }  // compare to all devices

             }  // while

            return false;
        }   // AcquireMeterID
    }  // Class

    //////////////////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////////////////
    // This class implements the connect confirm sequence
    // typically, even once the Meter has confirmed that it is connected, we will not
    // yet have confirmed that we have control of the meter, it was just listening
    // here we will read the logs to confirm that our control is OK 
    public class cConnectStateConfirm : SuperState
    {
        /// <summary>
        /// Loops until ConfirmReadings returns true, which it does within about 5 seconds unless the
        /// meter replies "Displaying"; then it reads again.
        /// </summary>
        public override StateResults RunState(StateMachine cMac)
        {
            SysConfig myConfig = (SysConfig)cMac.DataPtr;

            // send the LOG read command
            myConfig.ComPort.WriteLine(ADM_Constants.CMD_LOG);
            // process the response
            // this sequence inputs the response and checks to see if the control of the meter console is active
            // if so, the state machine moves to the terminal state - otherwise continue
            while (true)
            {
                if (this.ConfirmReadings(myConfig))
                {
                    // we are connected...
                    return StateResults.Completed;
                }
            }
        }  // RunState

        public override SuperState GetNextState()
        {
            return null;
        }

        // read until find the total readings and control is active
        private bool ConfirmReadings(SysConfig myConfig)
        {
            DateTime Start = DateTime.Now;
            int ByteCount;
            string TheString;

            // add the command echo
            myConfig.Data.InData = ADM_Constants.CMD_LOG + "\r\n";

            // wait for up to 5 seconds for a response
            while (DateTime.Now.CompareTo(Start.AddSeconds(5.0)) < 0)
            {
                // wait for up to 20mS for more to come in before we read the port
                Thread.Sleep(20);
                ByteCount = myConfig.ComPort.BytesToRead;
                if (ByteCount == 0)
                {
                    // none yet, but keep waiting in case the first charater is just slow
                    continue;
                }
                // at least one byte is in the port, try to read a what we expect to be a complete response

                // pull the main implementation from this class to provide a common function with the connect - different commands/responses
                if (myConfig.Data.ModelNum == ADM_Constants.CTM || myConfig.Data.ModelNum == ADM_Constants.CTS ||
                    myConfig.Data.ModelNum == ADM_Constants.ADCM)
                {
                    // CTS meta uses a different CR/LF/CR string as a terminator
                    TheString = myConfig.ComPort.ReadTo(StateConstants.ASCII_LF + "\r" + StateConstants.ASCII_LF + "\r");
                }
                else
                {
                    TheString = myConfig.ComPort.ReadTo(StateConstants.ASCII_CR + "\n");
                }

                // parse the string for specific messages
                if (TheString.StartsWith("Displaying"))
                {
                    // this means we don't have consol control, abort and try again
                    // clear the serial port - the screen will FINALLY come through
                    myConfig.ComPort.ReadExisting();
                    return false;
                }
                if (TheString.StartsWith("Reading Log"))
                {
                    // this means we have console control, exit and return success
                    return true;
                }
                if (TheString.StartsWith("Locating "))
                {
                    // this means we have console control and pull the total number of readings
                    int i, j;
                    i = TheString.IndexOf('(');
                    j = TheString.IndexOf(')');
                    // The count sits between the first pair of parentheses, e.g. "Locating (250)"
                    // gives 250.
                    myConfig.Data.TotalReadings = int.Parse(TheString.Substring(i + 1, j - i - 1));
                    return true;
                }
                if (TheString.StartsWith("EYE Data Off"))
                {
                    myConfig.Data.TotalReadings = 0;
                    return true;
                }
                if (TheString.StartsWith("Transmitting "))
                {
                    myConfig.Data.TotalReadings = ADM_Constants.NoLimit;
                    return true;
                }

            }  // loop on time

            // can't tell for some reason
            myConfig.Data.TotalReadings = ADM_Constants.NoLimit;
            return true;

        }  // ConfirmReadings
    }  // Class


    //////////////////////////////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////////////////////
    // This class implements the download sequence
    public class cDownloadState : SuperState
    {
        /// <summary>
        /// Sends the download command, then takes the reply only if its first line matches the
        /// expected echo text.
        /// </summary>
        public override StateResults RunState(StateMachine cMac)
        {
            SysConfig myConfig = (SysConfig)cMac.DataPtr;
            int ByteCount = 0;
            string ReceivedString;
            char ColumnHeader = 'T';                        // the column header always starts with the T
            DateTime DataStartTime = DateTime.Now;          // start time for the no-data timeout

            // send the meter accordingly
            if (myConfig.Data.ModelNum == ADM_Constants.ADMC)
            {
                myConfig.ComPort.WriteLine("LOG");
                ColumnHeader = 'F';
            }
            else
            {
                myConfig.ComPort.WriteLine("XDL");
            }
            string Command = "Attempting to download";
            ReceivedString = "";
 
            // loop until we receive the complete file
            while (true)
            {
                //delay
                Thread.Sleep(20);
                // ByteCount adds up every poll's BytesToRead, so it can pass 20 even when few
                // bytes are actually waiting.
                ByteCount += myConfig.ComPort.BytesToRead;
                if (ByteCount > 20)
                {
                    string TempString, TempString1;
                    string[] subStrings;
                    // check the log command echo
                    if (!(ReceivedString.Length >= Command.Length))
                    {   // if we have less than the command length string
                        // read the port into the output string one chunk at a time
                        TempString = myConfig.ComPort.ReadExisting();
                        ReceivedString += TempString;
                    }
                    else
                    {
                        // we have at least the length of the command string, add more from the port and check for a \r\n seperator
                        // read at least 8 characters from the port and validate that we got \r\n for some mechanical handshaking
                        TempString1 = myConfig.ComPort.ReadLine() + StateConstants.ASCII_CR;  // account for the line-feed
                        ReceivedString += TempString1;
                        // split into substrings to get the command echo - seperated from text with \r\n
                        subStrings = ReceivedString.Split('\r');
                        if (subStrings[0] != Command)
                        {
                            // full command echo did not match the expected - dump this string
                            ReceivedString = null;
                            return StateResults.Cancelled;
                        }
                        else
                        {
                            // command is the same, stored for later and try again
                            myConfig.Data.InData = ReceivedString;
                            ReceivedString = null;

                            // this is the exit into the terminal state
                            return StateResults.Completed;
                        }
                    }  // if Command Compare
                } // ByteCount > 20

                // check to see if there was no data in 5 seconds
                if ((myConfig.ComPort.BytesToRead == 0) &&
                    (DateTime.Now.CompareTo(DataStartTime.AddSeconds(5.0)) > 0))
                {
                    return StateResults.Cancelled;
                }
            } // while
        } // RunState

        public override SuperState GetNextState()
        {
            return null;
        }


    }  // Class

}  // Namespace
