/*
 * Starts the web program in-process with WebApplicationFactory and points the GoToLight connection
 * string at a fresh temp file, so each Api instance has a SQLite database of its own. Three
 * clients share the one factory. Admin and User send Basic credentials on every request, and
 * Anonymous sends none and does not follow redirects. The helpers send GET requests as Admin and
 * check the Error field of the StandardResponse. AddArea builds the fixed area layout that many
 * tests rely on. Dispose must run at the end of each test so the factory stops and the database
 * file can be removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using Core.LightControllers;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace GoToLightAPI.Tests
{
    /// <summary>
    /// The program as it starts, on a database of its own, with a client for each user of appsettings.json.
    /// </summary>
    public class Api : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file on disk, and the program's database uses that
        /// path.
        /// </summary>
        readonly string database = Path.GetTempFileName();
        readonly WebApplicationFactory<Program> factory;
        public HttpClient Admin { get; }
        public HttpClient User { get; }
        public HttpClient Anonymous { get; }

        public Api()
        {
            // Configuration added here comes after the program's own sources, so this connection
            // string takes precedence over the one in appsettings.json.
            factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder => builder.ConfigureAppConfiguration((context, config) =>
                config.AddInMemoryCollection(new Dictionary<string, string> { ["ConnectionStrings:GoToLight"] = "Data Source=" + database })));
            // Redirects are not followed, so a test can see the 302 status and its Location header
            // directly.
            Anonymous = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            Admin = Client("admin:admin");
            User = Client("user:user");
        }

        HttpClient Client(string credentials)
        {
            var client = factory.CreateClient();
            // Basic credentials are the base64 of "name:password". For example, "admin:admin"
            // becomes "YWRtaW46YWRtaW4=".
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));
            return client;
        }

        public Task<T> Get<T>(string path) => Admin.GetFromJsonAsync<T>(path);

        /// <summary>
        /// Asserts that the call succeeded and returns Result, which is a string even for numbers
        /// and booleans ("1", "True").
        /// </summary>
        public async Task<string> Ok(string path)
        {
            var response = await Get<StandardResponse>(path);
            Assert.Null(response.Error);
            return response.Result;
        }

        /// <summary>
        /// Asserts that the call failed and returns the error text, so callers can check what it
        /// names.
        /// </summary>
        public async Task<string> Error(string path)
        {
            var response = await Get<StandardResponse>(path);
            Assert.NotNull(response.Error);
            return response.Error;
        }

        public Task<List<Light>> Status() => Get<List<Light>>("/GetStatus");

        /// <summary>
        /// Area A1 (ID 1): LC01 pixels 0 to 9, then LC02 pixels 20 to 29 reversed. K1 at area pixel 12, width 2
        /// (LC02 pixel 27); K2 at area pixel 3 (LC01 pixel 3).
        /// </summary>
        public async Task AddArea(string stockroom = "")
        {
            await Ok("/AddArea/A1" + stockroom);
            await Ok("/AddNodeToArea/A1/LC01/0/9/0");
            await Ok("/AddNodeToArea/A1/LC02/20/29/1?Reverse=true");
            await Ok("/SetPosition/K1/1/12/2");
            await Ok("/SetPosition/K2/1/3/1");
        }

        public void Dispose()
        {
            factory.Dispose();
            // Pooled SQLite connections can keep the file open, so the pools are cleared before
            // File.Delete.
            SqliteConnection.ClearAllPools();
            File.Delete(database);
        }
    }
}
