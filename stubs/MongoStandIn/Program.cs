// Stand-in for a MongoDB server (none can be had here): starts the wire-protocol server on
// 127.0.0.1 at the port given as the first argument (27017 by default) and runs until stopped.
using System;
using System.Threading;
using MongoStandIn;

var port = args.Length > 0 ? int.Parse(args[0]) : 27017;
using var server = new MongoStandInServer(port);
server.Start();
Console.WriteLine($"MongoDB stand-in listening on 127.0.0.1:{server.Port}");
Thread.Sleep(Timeout.Infinite);
