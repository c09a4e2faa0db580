// Stand-in for a MongoDB server (none can be had here). It speaks the part of the MongoDB wire
// protocol that MongoDB.Driver sends for this project: the OP_QUERY handshake answered with
// OP_REPLY, and OP_MSG commands. Documents live in memory, per database and collection.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;

namespace MongoStandIn;

public sealed class MongoStandInServer : IDisposable
{
    private const int OpReply = 1;
    private const int OpQuery = 2004;
    private const int OpMsg = 2013;

    private readonly TcpListener _listener;
    private readonly CancellationTokenSource _stop = new CancellationTokenSource();
    private readonly DocumentStore _store = new DocumentStore();
    private int _requestId;
    private int _connectionId;

    public MongoStandInServer(int port = 0)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public void Start()
    {
        _listener.Start();
        _ = AcceptAsync();
    }

    public void Dispose()
    {
        _stop.Cancel();
        _listener.Stop();
    }

    private async Task AcceptAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync(_stop.Token);
            }
            catch (Exception) when (_stop.IsCancellationRequested)
            {
                return;
            }

            _ = ServeAsync(client, Interlocked.Increment(ref _connectionId));
        }
    }

    private async Task ServeAsync(TcpClient client, int connectionId)
    {
        using (client)
        {
            var stream = client.GetStream();
            try
            {
                while (!_stop.IsCancellationRequested)
                {
                    var header = new byte[16];
                    if (!await ReadExactlyAsync(stream, header))
                    {
                        return;
                    }

                    var length = BinaryPrimitives.ReadInt32LittleEndian(header);
                    var requestId = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(4));
                    var opCode = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(12));
                    var body = new byte[length - 16];
                    if (!await ReadExactlyAsync(stream, body))
                    {
                        return;
                    }

                    // Only OP_QUERY and OP_MSG are handled. Any other code, OP_COMPRESSED
                    // included, faults this connection's task and closes the connection, whereas a
                    // MongoDB server also accepts compressed messages.
                    var reply = opCode switch
                    {
                        OpQuery => HandleQuery(body, requestId, connectionId),
                        OpMsg => HandleMsg(body, requestId, connectionId),
                        _ => throw new NotSupportedException($"opCode {opCode}")
                    };
                    await stream.WriteAsync(reply, _stop.Token);
                }
            }
            catch (Exception) when (_stop.IsCancellationRequested)
            {
            }
            catch (IOException)
            {
            }
        }
    }

    private static async Task<bool> ReadExactlyAsync(Stream stream, byte[] buffer)
    {
        var read = 0;
        while (read < buffer.Length)
        {
            var n = await stream.ReadAsync(buffer.AsMemory(read));
            if (n == 0)
            {
                return false;
            }

            read += n;
        }

        return true;
    }

    /// <summary>
    /// OP_QUERY: flags, full collection name, skip, return count, query document. Only commands
    /// on "db.$cmd" come this way (the handshake); the reply is an OP_REPLY.
    /// </summary>
    private byte[] HandleQuery(byte[] body, int requestId, int connectionId)
    {
        var position = 4;
        var fullName = ReadCString(body, ref position);
        // The skip and return-count fields are passed over unread, unlike in a MongoDB server,
        // which honours them.
        position += 8;
        var query = ReadDocument(body, ref position);
        if (query.Contains("$query"))
        {
            query = query["$query"].AsBsonDocument;
        }

        var database = fullName.Substring(0, fullName.IndexOf('.'));
        var result = _store.Run(database, query, connectionId).ToBson();

        using var output = new MemoryStream();
        WriteHeader(output, 16 + 20 + result.Length, requestId, OpReply);
        WriteInt32(output, 0);
        output.Write(BitConverter.GetBytes(0L));
        WriteInt32(output, 0);
        WriteInt32(output, 1);
        output.Write(result);
        return output.ToArray();
    }

    /// <summary>
    /// OP_MSG: flag bits, then sections. Kind 0 is the command body; kind 1 is a document sequence
    /// that belongs in the command as an array under its identifier.
    /// </summary>
    private byte[] HandleMsg(byte[] body, int requestId, int connectionId)
    {
        var flags = BinaryPrimitives.ReadUInt32LittleEndian(body);
        // When bit 0 is set, the trailing four-byte checksum is excluded from the sections but
        // never verified, whereas a MongoDB server checks it.
        var end = (flags & 1) != 0 ? body.Length - 4 : body.Length;
        var position = 4;
        BsonDocument command = null;
        var sequences = new List<(string, BsonArray)>();
        while (position < end)
        {
            var kind = body[position++];
            if (kind == 0)
            {
                command = ReadDocument(body, ref position);
            }
            else
            {
                var sectionEnd = position + BinaryPrimitives.ReadInt32LittleEndian(body.AsSpan(position));
                position += 4;
                var identifier = ReadCString(body, ref position);
                var documents = new BsonArray();
                while (position < sectionEnd)
                {
                    documents.Add(ReadDocument(body, ref position));
                }

                sequences.Add((identifier, documents));
            }
        }

        foreach (var (identifier, documents) in sequences)
        {
            command[identifier] = documents;
        }

        var result = _store.Run(command["$db"].AsString, command, connectionId).ToBson();

        using var output = new MemoryStream();
        // A reply is written even when the request sets the moreToCome bit; a MongoDB server sends
        // no reply in that case.
        WriteHeader(output, 16 + 5 + result.Length, requestId, OpMsg);
        WriteInt32(output, 0);
        output.WriteByte(0);
        output.Write(result);
        return output.ToArray();
    }

    private void WriteHeader(Stream output, int length, int responseTo, int opCode)
    {
        WriteInt32(output, length);
        WriteInt32(output, Interlocked.Increment(ref _requestId));
        WriteInt32(output, responseTo);
        WriteInt32(output, opCode);
    }

    private static void WriteInt32(Stream output, int value)
    {
        Span<byte> bytes = stackalloc byte[4];
        BinaryPrimitives.WriteInt32LittleEndian(bytes, value);
        output.Write(bytes);
    }

    private static string ReadCString(byte[] body, ref int position)
    {
        var end = Array.IndexOf(body, (byte)0, position);
        var text = Encoding.UTF8.GetString(body, position, end - position);
        position = end + 1;
        return text;
    }

    private static BsonDocument ReadDocument(byte[] body, ref int position)
    {
        var length = BinaryPrimitives.ReadInt32LittleEndian(body.AsSpan(position));
        var document = BsonSerializer.Deserialize<BsonDocument>(new ReadOnlyMemory<byte>(body, position, length).ToArray());
        position += length;
        return document;
    }
}
