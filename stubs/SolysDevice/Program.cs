// Stand-in for a SOLYS sun tracker (a device, so it is not rebuilt): it sends the status lines of a file,
// one a second, over TCP on 127.0.0.1 or over the far end of a pty pair, answers `.show hostname;` with
// `.hostname=NAME` and `.ok;` (anything else with `.error`), and with --mdns answers mDNS PTR queries for
// _solysstatus._tcp.local with its name, port and 127.0.0.1. Run --mdns only inside `unshare -n`.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DNS.Protocol;
using DNS.Protocol.ResourceRecords;

namespace SolysDevice
{
    public static class Program
    {
        private const string Protocol = "_solysstatus._tcp.local";
        private static string _name = "SOLYS";
        private static string[] _statusLines = new string[0];

        public static void Main(string[] args)
        {
            int tcpPort = 0;
            string serialPath = null;
            bool mdns = false;
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--name": _name = args[++i]; break;
                    case "--status": _statusLines = File.ReadAllLines(args[++i]).Where(l => l.Length > 0).ToArray(); break;
                    case "--tcp": tcpPort = int.Parse(args[++i]); break;
                    case "--serial": serialPath = args[++i]; break;
                    case "--mdns": mdns = true; break;
                    default: throw new ArgumentException("Unknown option " + args[i]);
                }
            }

            if (mdns)
            {
                var responder = new UdpClient();
                responder.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                responder.Client.Bind(new IPEndPoint(IPAddress.Any, 5353));
                responder.JoinMulticastGroup(IPAddress.Parse("224.0.0.251"), IPAddress.Loopback);
                new Thread(() => AnswerQueries(responder, tcpPort)).Start();
            }
            if (tcpPort != 0)
            {
                var listener = new TcpListener(IPAddress.Loopback, tcpPort);
                listener.Start();
                new Thread(() =>
                {
                    while (true)
                    {
                        var stream = listener.AcceptTcpClient().GetStream();
                        Serve(stream, stream);
                    }
                }).Start();
            }
            if (serialPath != null)
            {
                var input = new FileStream(serialPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                var output = new FileStream(serialPath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                Serve(input, output);
            }
            Console.WriteLine("ready");
        }

        /// <summary>
        /// Sends the status lines in turn, one a second, and answers the commands read from input.
        /// </summary>
        private static void Serve(Stream input, Stream output)
        {
            var open = true;
            Action<string> send = line =>
            {
                lock (output)
                {
                    try
                    {
                        var bytes = Encoding.ASCII.GetBytes(line + "\n");
                        output.Write(bytes, 0, bytes.Length);
                        output.Flush();
                    }
                    catch (IOException)
                    {
                        open = false;
                    }
                    Thread.Sleep(100);
                }
            };
            new Thread(() =>
            {
                for (var i = 0; open; i++)
                {
                    if (_statusLines.Length > 0)
                    {
                        send(_statusLines[i % _statusLines.Length]);
                    }
                    Thread.Sleep(1000);
                }
            }).Start();
            new Thread(() =>
            {
                var command = new StringBuilder();
                int b;
                try
                {
                    while (open && (b = input.ReadByte()) >= 0)
                    {
                        command.Append((char)b);
                        if (b != ';')
                        {
                            continue;
                        }
                        if (command.ToString().Trim() == ".show hostname;")
                        {
                            send(".hostname=" + _name);
                            send(".ok;");
                        }
                        else
                        {
                            send(".error");
                        }
                        command.Clear();
                    }
                }
                catch (IOException)
                {
                    // the program reset the connection
                }
                open = false;
            }).Start();
        }

        private static void AnswerQueries(UdpClient responder, int port)
        {
            var instance = new Domain(_name + "." + Protocol);
            var target = new Domain(_name + ".local");
            while (true)
            {
                IPEndPoint sender = null;
                Request request;
                try
                {
                    request = Request.FromArray(responder.Receive(ref sender));
                }
                catch (ArgumentException)
                {
                    continue;
                }
                if (!request.Questions.Any(q => q.Type == RecordType.PTR && q.Name.ToString() == Protocol))
                {
                    continue;
                }
                var response = Response.FromRequest(request);
                response.AnswerRecords.Add(new ResourceRecord(new Domain(Protocol), instance.ToArray(), RecordType.PTR));
                response.AdditionalRecords.Add(new ServiceResourceRecord(instance, 0, 0, (ushort)port, target));
                response.AdditionalRecords.Add(new IPAddressResourceRecord(target, IPAddress.Loopback));
                var bytes = response.ToArray();
                responder.Send(bytes, bytes.Length, sender);
            }
        }
    }
}
