/*
 * Tests sign-in, roles and stockroom management. The Admin, User and Anonymous clients are
 * compared on the same routes to show which need sign-in, which need the admin role, and how an
 * unsigned request is refused. The Stockrooms test checks renaming, controller assignment, and
 * what happens to an area when its stockroom is removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace GoToLightAPI.Tests
{
    public class StockroomTests
    {
        [Fact]
        public async Task VersionNeedsNoSignIn()
        {
            using var api = new Api();
            var response = await api.Anonymous.GetFromJsonAsync<StandardResponse>("/Version");
            // Version succeeds without credentials. Its Result is the assembly version of the
            // assembly that holds the Version type.
            Assert.Equal(typeof(Version).Assembly.GetName().Version.ToString(), response.Result);
        }

        [Fact]
        public async Task SignInAndRoles()
        {
            using var api = new Api();
            Assert.Equal("True", await api.Ok("/IsAdmin"));
            // IsAdmin returns the booleans as the strings "True" and "False".
            Assert.Equal("False", (await api.User.GetFromJsonAsync<StandardResponse>("/IsAdmin")).Result);

            // A request without credentials gets 401 by default. With Accept text/html it is
            // redirected to "/" instead.
            Assert.Equal(HttpStatusCode.Unauthorized, (await api.Anonymous.GetAsync("/IsAdmin")).StatusCode);
            var html = new HttpRequestMessage(HttpMethod.Get, "/IsAdmin");
            html.Headers.Add("Accept", "text/html");
            var redirect = await api.Anonymous.SendAsync(html);
            Assert.Equal(HttpStatusCode.Redirect, redirect.StatusCode);
            Assert.Equal("/", redirect.Headers.Location.OriginalString);
            // A signed-in user without the admin role gets 403 from AddStockroom.
            Assert.Equal(HttpStatusCode.Forbidden, (await api.User.GetAsync("/AddStockroom/S1")).StatusCode);
        }

        [Fact]
        public async Task Stockrooms()
        {
            using var api = new Api();
            await api.Ok("/AddStockroom/S1");
            await api.Ok("/AddStockroom/S2");
            await api.Ok("/RenameStockroom/S2/S3");
            await api.Ok("/AssignBCToStockroom/S1/00-11-22-33-44-55");
            await api.Ok("/AddArea/A1?StockroomName=S3");
            // S3 is removed while area A1 is still in it. The area is kept with a null
            // StockroomID, as checked below.
            await api.Ok("/RemoveStockroom/S3");

            var stockroom = Assert.Single(await api.Get<List<Stockroom>>("/GetStockrooms"));
            Assert.Equal("S1", stockroom.Name);
            Assert.Equal(new[] { "00-11-22-33-44-55" }, stockroom.BC);
            Assert.Null(Assert.Single(await api.Get<List<Area>>("/GetAreas")).StockroomID);
            // The error for a duplicate stockroom names it, and renaming a removed stockroom gives
            // an error.
            Assert.Contains("S1", await api.Error("/AddStockroom/S1"));
            await api.Error("/RenameStockroom/S3/S4");
        }
    }
}
