// Stand-in for the meter, a device that is not rebuilt here. It plays the meter on its standard
// input and output, which socat joins to a pseudo-terminal:
//   mono MeterStub.exe <log.csv> <serial number> <model> [delay between lines, ms]
// Its memory is the CSV file: the first line the column header, each further line one reading.
// The file is read at each command. A command is the characters up to a carriage return:
//   B  identifies the meter in 39 characters: serial number in columns 5-14, model in 16-25
//      (padded with spaces), count of readings in 27-30 and count of lines that M sends in 32-35.
//   M  sends a 6-character command echo, every line of the file and the end marker. The delay also
//      falls between the end marker's last carriage return and line feed, as a serial line may
//      split them.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace ADM_Dataflow.Stubs
{
    static class MeterStub
    {
        static Stream output = Console.OpenStandardOutput();

        static void Send(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            output.Write(bytes, 0, bytes.Length);
            output.Flush();
        }

        static void Main(string[] args)
        {
            int delay = args.Length > 3 ? int.Parse(args[3]) : 0;
            Stream input = Console.OpenStandardInput();
            StringBuilder command = new StringBuilder();
            int c;
            while ((c = input.ReadByte()) >= 0)
            {
                if (c != '\r')
                {
                    command.Append((char)c);
                    continue;
                }
                string[] lines = File.ReadAllLines(args[0]);
                switch (command.ToString().Trim())
                {
                    case "B":
                        // M sends the echo's 2 lines, the file's lines and the end marker's 3.
                        Send(string.Format("B\r\n> {0,-10} {1,-10} {2:D4} {3:D4}\r\n>",
                            args[1], args[2], lines.Length - 1, lines.Length + 5));
                        break;
                    case "M":
                        Send("M\r\n>\r\n");
                        foreach (string line in lines)
                        {
                            Thread.Sleep(delay);
                            Send(line + "\r\n");
                        }
                        Send("\r\n\r\n\r");
                        Thread.Sleep(delay);
                        Send("\n");
                        break;
                }
                command.Length = 0;
            }
        }
    }
}
