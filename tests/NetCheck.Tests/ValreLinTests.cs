/*
 * Starts an in-process web server with the ValreLin endpoint, points the client's service address
 * at it, and checks that a service request raises both the success and the version-update events.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Framework;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using ValreLin.Client;
using Xunit;

namespace NetCheck.Tests
{
    /// <summary>
    /// Shares the "Device" collection with TextTests, so tests that change global settings never
    /// run concurrently.
    /// </summary>
    [Collection("Device")]
    public class ValreLinTests
    {
        [Fact]
        public async Task ServiceRequestReportsSuccessAndTheOfferedUpdate()
        {
            var l_Builder = WebApplication.CreateSlimBuilder();
            // Port 0 lets the system choose a free port; after StartAsync, Urls.First() holds the
            // real address.
            l_Builder.WebHost.UseUrls("http://127.0.0.1:0");
            await using var l_Server = l_Builder.Build();
            ValreLinEndpoint.Map(l_Server);
            await l_Server.StartAsync();
            // This is the version the update event must carry at the end.
            Environment.SetEnvironmentVariable("VALRELIN_OFFER_VERSION", "9.1");
            AppSettingsBase.Set("ValreLin_ServiceAddress", l_Server.Urls.First() + "/ValreLin/Call");
            try
            {
                var l_Client = new ValreLinClient();
                // The completion sources turn the events into awaitable tasks; TrySetResult
                // ignores any later raise.
                var l_Success = new TaskCompletionSource<bool>();
                var l_Update = new TaskCompletionSource<string>();
                l_Client.CallOnlineSuccess += () => l_Success.TrySetResult(true);
                l_Client.PromoteVersionUpdate += a_Version => l_Update.TrySetResult(a_Version);

                l_Client.ServiceRequest(new RequestSettings { AppKey = "key", AppVersion = "1.0.0.0" });

                // WaitAsync fails the test with a TimeoutException instead of hanging if an event
                // never comes.
                Assert.True(await l_Success.Task.WaitAsync(TimeSpan.FromSeconds(10)));
                Assert.Equal("9.1", await l_Update.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                // Passing null removes the variable.
                Environment.SetEnvironmentVariable("VALRELIN_OFFER_VERSION", null);
                AppSettingsBase.Set("ValreLin_ServiceAddress", "http://api.valrelin.example/ValreLin/Call");
            }
        }
    }
}
