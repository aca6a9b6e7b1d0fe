// Stand-in for SQL Server, not SQL Server. It speaks only the part of TDS that System.Data.SqlClient
// uses for SalaryForm: PRELOGIN without encryption, LOGIN7 (any login is let in), a plain SQL batch
// and the RPC sp_executesql with nvarchar and real parameters. Each statement runs in one SQLite
// database file, made from the schema file when it is missing; the answer is SQLite's row count,
// or an error token with SQLite's message. Usage: SqlServer <port, 0 for a free one> <database> <schema>
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

var database = "Data Source=" + args[1];
if (!File.Exists(args[1]))
    Run(database, File.ReadAllText(args[2]), []);
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("listening on " + ((IPEndPoint)listener.LocalEndpoint).Port);
while (true)
{
    // SqlClient keeps its pooled connections open, so each one is served on its own thread.
    var stream = listener.AcceptTcpClient().GetStream();
    new Thread(() => Serve(stream, database)) { IsBackground = true }.Start();
}

static void Serve(Stream stream, string database)
{
    using (stream)
        try
        {
            for (var message = Receive(stream, out var type); message != null; message = Receive(stream, out type))
                Send(stream, type switch
                {
                    0x12 => PreLoginAnswer(),
                    0x10 => Tokens(LoginAnswer),
                    0x01 or 0x03 => Execute(database, message, type),
                    _ => Tokens(w => Error(w, 0xFD, "message type " + type + " is not served")),
                });
        }
        catch (IOException)
        {
            // the client went away
        }
}

static byte[] Execute(string database, byte[] message, byte type)
{
    byte done = type == 0x01 ? (byte)0xFD : (byte)0xFE;
    try
    {
        int p = BitConverter.ToInt32(message, 0); // past ALL_HEADERS
        long count = type == 0x01
            ? Run(database, Encoding.Unicode.GetString(message, p, message.Length - p), [])
            : RunExecuteSql(database, message, p);
        return Tokens(w => Done(w, done, 0x10, count));
    }
    catch (Exception e)
    {
        return Tokens(w => Error(w, done, e.Message));
    }
}

// sp_executesql: the statement, the parameter declarations, then the parameters by name.
static int RunExecuteSql(string database, byte[] m, int p)
{
    p += BitConverter.ToUInt16(m, p) == 0xFFFF ? 4 : 2 + 2 * BitConverter.ToUInt16(m, p); // procedure id or name
    p += 2; // option flags
    var values = new List<(string Name, object Value)>();
    while (p < m.Length)
    {
        string name = Encoding.Unicode.GetString(m, p + 1, 2 * m[p]);
        p += 2 + 2 * m[p]; // name and status flags
        byte type = m[p++];
        object value;
        if (type == 0xE7) // NVARCHAR: max length, collation, length, UTF-16 text
        {
            int length = BitConverter.ToUInt16(m, p + 7);
            p += 9;
            value = length == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(m, p, length);
            p += length == 0xFFFF ? 0 : length;
        }
        else if (type == 0x6D) // FLTN: size, length, value
        {
            int length = m[p + 1];
            p += 2;
            value = length == 4 ? BitConverter.ToSingle(m, p) : length == 8 ? BitConverter.ToDouble(m, p) : DBNull.Value;
            p += length;
        }
        else
            throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not served");
        values.Add((name, value));
    }
    return Run(database, (string)values[0].Value, values.Skip(2));
}

static int Run(string database, string sql, IEnumerable<(string Name, object Value)> parameters)
{
    using var connection = new SqliteConnection(database);
    connection.Open();
    using var command = connection.CreateCommand();
    command.CommandText = sql;
    foreach (var (name, value) in parameters)
        command.Parameters.AddWithValue(name, value);
    return command.ExecuteNonQuery();
}

// A message is one or more packets of an 8-byte header and a body; the last has status bit 1.
static byte[] Receive(Stream stream, out byte type)
{
    var message = new MemoryStream();
    var header = new byte[8];
    do
    {
        if (stream.ReadAtLeast(header, 8, false) < 8)
        {
            type = 0;
            return null;
        }
        var body = new byte[(header[2] << 8 | header[3]) - 8];
        stream.ReadExactly(body);
        message.Write(body);
        type = header[0];
    } while ((header[1] & 1) == 0);
    return message.ToArray();
}

static void Send(Stream stream, byte[] body)
{
    int length = body.Length + 8;
    stream.Write([0x04, 0x01, (byte)(length >> 8), (byte)length, 0, 0, 1, 0]);
    stream.Write(body);
}

static byte[] Tokens(Action<BinaryWriter> write)
{
    var buffer = new MemoryStream();
    using (var w = new BinaryWriter(buffer))
        write(w);
    return buffer.ToArray();
}

// VERSION 11.0, ENCRYPTION not supported, INSTOPT matched, MARS off.
static byte[] PreLoginAnswer() =>
    [0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
     11, 0, 0, 0, 0, 0, 0x02, 0x00, 0x00];

// LOGINACK, the SQL collation's ENVCHANGE, DONE.
static void LoginAnswer(BinaryWriter w)
{
    const string name = "stand-in";
    w.Write((byte)0xAD);
    w.Write((ushort)(10 + 2 * name.Length));
    w.Write([0x01, 0x74, 0x00, 0x00, 0x04]); // T-SQL, TDS 7.4
    BVarChar(w, name);
    w.Write([11, 0, 0, 0]);
    // ENVCHANGE of the SQL collation (SQL_Latin1_General_CP1_CI_AS): the client writes it into nvarchar parameters.
    w.Write([0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0]);
    Done(w, 0xFD, 0, 0);
}

static void Done(BinaryWriter w, byte token, ushort status, long count)
{
    w.Write(token);
    w.Write(status);
    w.Write((ushort)0);
    w.Write(count);
}

static void Error(BinaryWriter w, byte done, string message)
{
    const string server = "stand-in";
    w.Write((byte)0xAA);
    w.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
    w.Write(50000);
    w.Write([1, 16]); // state, class
    w.Write((ushort)message.Length);
    w.Write(Encoding.Unicode.GetBytes(message));
    BVarChar(w, server);
    BVarChar(w, "");
    w.Write(0); // line
    Done(w, done, 0x02, 0);
}

static void BVarChar(BinaryWriter w, string text)
{
    w.Write((byte)text.Length);
    w.Write(Encoding.Unicode.GetBytes(text));
}
