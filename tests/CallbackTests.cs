/*
 * Checks that a callback registered for SetPosition receives the request as JSON with Basic
 * credentials, and that unregistering stops it. A local HttpListener plays the receiving server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace GoToLightAPI.Tests
{
    public class CallbackTests
    {
        [Fact]
        public async Task RegisteredCallbackReceivesTheRequest()
        {
            using var api = new Api();
            await api.Ok("/AddArea/A1");
            // Port 0 makes the system pick a free port. The TcpListener is stopped at once so
            // HttpListener can bind that port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var url = Uri.EscapeDataString($"http://127.0.0.1:{port}/done");
            // A callback to port 1 is registered first. The test still expects SetPosition to
            // succeed and the second callback to be reached.
            await api.Ok("/RegisterCallback/SetPosition/" + Uri.EscapeDataString("http://127.0.0.1:1/down"));
            // Both URLs are escaped so they fit in a single route segment.
            await api.Ok($"/RegisterCallback/SetPosition/{url}?CallbackUsername=u&CallbackPassword=p");

            var received = listener.GetContextAsync();
            await api.Ok("/SetPosition/K1/1/2/1");
            // The wait times out after 10 seconds, so a missing callback fails the test instead of
            // hanging it.
            var context = await received.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("u:p")), context.Request.Headers["Authorization"]);
            var request = JsonSerializer.Deserialize<SetPosition>(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
            Assert.Equal(("K1", 2), (request.Key, request.Pixel));
            context.Response.Close();

            await api.Ok($"/UnregisterCallback/SetPosition/{url}");
            received = listener.GetContextAsync();
            await api.Ok("/SetPosition/K2/1/3/1");
            // After unregistering, no request should arrive within a second, so WhenAny must
            // finish with the delay task instead.
            Assert.NotSame(received, await Task.WhenAny(received, Task.Delay(1000)));
        }
    }
}
