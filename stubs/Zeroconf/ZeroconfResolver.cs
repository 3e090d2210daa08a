// Stand-in for the Zeroconf package (no registry here serves it): only the members FenroTia calls.
// It sends one mDNS PTR query for the protocol to 224.0.0.251:5353 from its own port and gathers the
// PTR/SRV/A answers that come back within the scan time; the DNS package encodes and decodes the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DNS.Protocol;
using DNS.Protocol.ResourceRecords;

namespace Zeroconf
{
    public interface IZeroconfHost
    {
        string Id { get; }
        string IPAddress { get; }
    }

    public class ZeroconfHost : IZeroconfHost
    {
        public string Id { get; set; }
        public string IPAddress { get; set; }
    }

    public static class ZeroconfResolver
    {
        private static readonly IPEndPoint MulticastEndPoint = new IPEndPoint(System.Net.IPAddress.Parse("224.0.0.251"), 5353);

        /// <summary>
        /// A zero scanTime, the default here, ends the scan before any answer is read; Zeroconf
        /// treats the default as two seconds.
        /// </summary>
        public static async Task<IReadOnlyList<IZeroconfHost>> ResolveAsync(string protocol,
                                                                          TimeSpan scanTime = default(TimeSpan),
                                                                          int retries = 2,
                                                                          int retryDelayMilliseconds = 2000,
                                                                          Action<IZeroconfHost> callback = null,
                                                                          CancellationToken cancellationToken = default(CancellationToken))
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return await Scan(protocol, scanTime, callback, cancellationToken);
                }
                catch (SocketException) when (attempt < retries)
                {
                    await Task.Delay(retryDelayMilliseconds, cancellationToken);
                }
            }
        }

        private static async Task<IReadOnlyList<IZeroconfHost>> Scan(string protocol, TimeSpan scanTime,
                                                                    Action<IZeroconfHost> callback,
                                                                    CancellationToken cancellationToken)
        {
            var hosts = new List<IZeroconfHost>();
            using (var client = new UdpClient(new IPEndPoint(System.Net.IPAddress.Any, 0)))
            {
                var request = new Request { RecursionDesired = false };
                request.Questions.Add(new Question(new Domain(protocol), RecordType.PTR));
                var query = request.ToArray();
                await client.SendAsync(query, query.Length, MulticastEndPoint);

                var end = DateTime.UtcNow + scanTime;
                while (!cancellationToken.IsCancellationRequested)
                {
                    var left = end - DateTime.UtcNow;
                    var receive = client.ReceiveAsync();
                    if (left <= TimeSpan.Zero || await Task.WhenAny(receive, Task.Delay(left)) != receive)
                    {
                        break;
                    }
                    Response response;
                    try
                    {
                        response = Response.FromArray(receive.Result.Buffer);
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    var records = response.AnswerRecords.Concat(response.AdditionalRecords).ToList();
                    foreach (var pointer in records.OfType<PointerResourceRecord>().Where(p => p.Name.ToString() == protocol))
                    {
                        var instance = pointer.PointerDomainName.ToString();
                        var id = instance.EndsWith("." + protocol) ? instance.Substring(0, instance.Length - protocol.Length - 1) : instance;
                        var service = records.OfType<ServiceResourceRecord>().FirstOrDefault(s => s.Name.ToString() == instance);
                        var address = records.OfType<IPAddressResourceRecord>()
                            .FirstOrDefault(a => service != null && a.Name.ToString() == service.Target.ToString());
                        if (hosts.Any(h => h.Id == id))
                        {
                            continue;
                        }
                        var host = new ZeroconfHost { Id = id, IPAddress = address != null ? address.IPAddress.ToString() : "" };
                        hosts.Add(host);
                        callback?.Invoke(host);
                    }
                }
            }
            return hosts;
        }
    }
}
