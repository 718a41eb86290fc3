// Device stand-in for the RalteVik.Omega library, the listener of a swim-timing console on a
// serial port. The console's own protocols are not rebuilt: the listener opens the serial port its
// caller names and raises InformationReceived for each message line it reads there, in the plain
// text format below, whatever the InputType (the type is only kept for the caller).
//
// One message a line, ending with LF (a CR before it is dropped; blank lines are skipped), eleven
// fields separated by ';', in the order of the program's own online-results log:
//   MessageType;KindOfTime;TimeType;LapNumber;EventNumber;HeatNumber;Lane;Rank;UsedLanes;CurrentLap;Time
// - MessageType, KindOfTime, TimeType: a member name of the enum of that name (any case);
// - LapNumber, EventNumber, HeatNumber, Lane, Rank, CurrentLap: whole numbers, empty for 0;
// - UsedLanes: lane numbers separated by '|', each an active lane, or inactive when written
//   with a leading '!'; empty for none;
// - Time: the time as the console shows it, kept as text, e.g. "00:01:02.45" or "1:02.45".
// Example: CurrentResults;Finish;Normal;2;5;1;4;1;1|2|3|4|!5;2;00:01:02.45
// A line that does not fit is reported through ErrorOccured (FormatException) and reading goes on;
// a failure of the port itself is reported the same way and ends the reading.
// The port is opened with System.IO.Ports.SerialPort at its defaults (9600 baud, 8N1); on Mono,
// whose SerialPort can't open a pseudo-terminal, such a path is read as a plain file.
using System.Globalization;
using System.IO.Ports;
using System.Text;

namespace RalteVik.Omega;

public class SerialPortListener : IDisposable
{
    private readonly string portName;
    private SerialPort? port;
    private Stream? stream;
    private Thread? reader;
    private volatile bool disposed;

    public SerialPortListener(string portName)
    {
        this.portName = portName;
    }

    public InputType InputType { get; set; }

    /// <summary>
    /// Raised on the listener's reading thread for each message line.
    /// </summary>
    public event EventHandler<OVM6EventArgs>? InformationReceived;

    /// <summary>
    /// Raised on the listener's reading thread for a line that does not fit or a port failure.
    /// </summary>
    public event EventHandler<ExceptionEventArgs>? ErrorOccured;

    /// <summary>
    /// Opens the port and starts reading it; throws when the port can't be opened.
    /// </summary>
    public void Start()
    {
        stream = Open();
        reader = new Thread(Read) { IsBackground = true, Name = $"{nameof(SerialPortListener)} {portName}" };
        reader.Start();
    }

    public void Dispose()
    {
        disposed = true;
        // A serial port's reads time out, so its reader ends soon; a plain file's read waits for
        // the next data, and its reader ends then on its own.
        if (port != null && reader != null && reader != Thread.CurrentThread)
        {
            reader.Join();
        }

        stream?.Dispose();
        port?.Dispose();
    }

    private Stream Open()
    {
        // The timeout only lets the reading thread look at the disposed flag now and then.
        var serialPort = new SerialPort(portName) { ReadTimeout = 500 };
        try
        {
            serialPort.Open();
            port = serialPort;
            return serialPort.BaseStream;
        }
        catch (IOException) when (Environment.OSVersion.Platform == PlatformID.Unix && File.Exists(portName))
        {
            // Mono's SerialPort sets the modem lines, which a pseudo-terminal (such as one end of
            // a socat pair) has not: such a port is read as a plain file.
            serialPort.Dispose();
            return new FileStream(portName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
        }
    }

    private void Read()
    {
        var line = new List<byte>();
        var buffer = new byte[256];
        while (!disposed)
        {
            int count;
            try
            {
                count = stream!.Read(buffer, 0, buffer.Length);
                if (count == 0)
                {
                    throw new EndOfStreamException($"The port {portName} was closed.");
                }
            }
            catch (TimeoutException)
            {
                continue;
            }
            catch (Exception ex)
            {
                if (!disposed)
                {
                    ErrorOccured?.Invoke(this, new ExceptionEventArgs(ex));
                }

                return;
            }

            for (int i = 0; i < count && !disposed; i++)
            {
                if (buffer[i] != (byte)'\n')
                {
                    line.Add(buffer[i]);
                    continue;
                }

                string text = Encoding.ASCII.GetString(line.ToArray()).TrimEnd('\r');
                line.Clear();
                if (string.IsNullOrWhiteSpace(text))
                {
                    continue;
                }

                OVM6Information information;
                try
                {
                    information = Parse(text);
                }
                catch (FormatException ex)
                {
                    ErrorOccured?.Invoke(this, new ExceptionEventArgs(ex));
                    continue;
                }

                InformationReceived?.Invoke(this, new OVM6EventArgs(information));
            }
        }
    }

    private static OVM6Information Parse(string line)
    {
        string[] fields = line.Split(';');
        if (fields.Length != 11)
        {
            throw new FormatException($"Expected 11 fields separated by ';', got {fields.Length}: {line}");
        }

        var message1 = new OVM6Message1
        {
            MessageType = ParseEnum<MessageType>(fields[0]),
            KindOfTime = ParseEnum<KindOfTime>(fields[1]),
            TimeType = ParseEnum<TimeType>(fields[2]),
            LapNumber = ParseInt(fields[3]),
            EventNumber = ParseInt(fields[4]),
            HeatNumber = ParseInt(fields[5]),
            Rank = ParseInt(fields[7]),
            UsedLanes = fields[8].Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(lane => new UsedLane(ParseInt(lane.Trim().TrimStart('!')), !lane.Trim().StartsWith("!")))
                .ToArray(),
        };
        var message2 = new OVM6Message2
        {
            Lane = ParseInt(fields[6]),
            CurrentLap = ParseInt(fields[9]),
            Time = fields[10],
        };
        return new OVM6Information(message1, message2);
    }

    private static T ParseEnum<T>(string value) where T : struct
    {
        if (Enum.TryParse(value.Trim(), true, out T result) && Enum.IsDefined(typeof(T), result))
        {
            return result;
        }

        throw new FormatException($"'{value}' is no {typeof(T).Name}.");
    }

    private static int ParseInt(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return 0;
        }

        if (int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int result))
        {
            return result;
        }

        throw new FormatException($"'{value}' is no whole number.");
    }
}
