/*
 * Tests areas and positions through the HTTP routes, each test on a fresh Api, and also calls
 * Area.ComputePosition directly without the server. The tests create areas both by route and by
 * posting JSON to SaveArea and DefineAreas. They then check what GetAreas and the position routes
 * return after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace GoToLightAPI.Tests
{
    public class AreaTests
    {
        [Fact]
        public async Task Areas()
        {
            using var api = new Api();
            // In an empty database the first area gets ID 1, which comes back as the string "1".
            Assert.Equal("1", await api.Ok("/AddArea/A1"));
            await api.Ok("/AddNodeToArea/A1/LC02/20/29/1?Reverse=true");
            await api.Ok("/AddNodeToArea/A1/LC01/0/9/0");
            var area = new Area { Label = "A2", Content = new List<AreaContent> { new AreaContent { LCAddress = "LC03", PixelStart = 0, PixelStop = 4 } } };
            // An Area posted without an AreaID is inserted, and the new ID "2" is returned.
            var saved = await (await api.Admin.PostAsJsonAsync("/json/reply/SaveArea", new { Area = area })).Content.ReadFromJsonAsync<StandardResponse>();
            Assert.Equal("2", saved.Result);
            // With AreaID set to 2, the second SaveArea updates area 2 rather than adding one. The
            // test checks this by finding a single content row whose PixelStop is now 9.
            area.AreaID = 2;
            area.Content[0].PixelStop = 9;
            await api.Admin.PostAsJsonAsync("/json/reply/SaveArea", new { Area = area });
            // K1 is placed on area 1 so the test can show that RemoveArea also deletes the
            // positions on that area.
            await api.Ok("/SetPosition/K1/1/0/1");

            var areas = await api.Get<List<Area>>("/GetAreas");
            // The contents come back as LC01 then LC02, even though LC02 was added first.
            Assert.Equal(new[] { "LC01", "LC02" }, areas[0].Content.Select(c => c.LCAddress));
            Assert.True(areas[0].Content[1].Reverse);
            Assert.Equal(9, Assert.Single(areas[1].Content).PixelStop);

            await api.Ok("/RemoveArea/1");
            Assert.Equal("A2", Assert.Single(await api.Get<List<Area>>("/GetAreas")).Label);
            Assert.Empty(await api.Get<List<Position>>("/GetAllPositions"));

            // DefineAreas adds A3 and A4 beside the existing A2, giving 3 areas rather than
            // replacing A2.
            await api.Admin.PostAsJsonAsync("/json/reply/DefineAreas", new { Areas = new[] { new Area { Label = "A3" }, new Area { Label = "A4" } } });
            Assert.Equal(3, (await api.Get<List<Area>>("/GetAreas")).Count);
            await api.Ok("/RemoveAllAreas");
            Assert.Empty(await api.Get<List<Area>>("/GetAreas"));
        }

        [Fact]
        public async Task Positions()
        {
            using var api = new Api();
            await api.Ok("/AddArea/A1");
            await api.Ok("/SetPosition/K1/1/2/3");
            // SetPosition names the area by ID and SetPositionOnArea names it by label. Both
            // resolve to A1, as the AreaLabel check shows.
            await api.Ok("/SetPositionOnArea/K2/A1/5/1");
            var position = Assert.Single(await api.Get<List<Position>>("/GetPositions/K1"));
            Assert.Equal((2, 3, "A1"), (position.Pixel, position.Width, position.AreaLabel));
            Assert.Equal(2, (await api.Get<List<Position>>("/GetAllPositions")).Count);

            await api.Ok("/RemovePosition/K1");
            Assert.Equal("K2", Assert.Single(await api.Get<List<Position>>("/GetAllPositions")).Key);
            // Removing a key that has no positions left gives an error.
            await api.Error("/RemovePosition/K1");
            await api.Ok("/RemoveAllPositions");
            Assert.Empty(await api.Get<List<Position>>("/GetAllPositions"));
        }

        [Fact]
        public async Task OverwriteFalseKeepsTheEarlierPosition()
        {
            using var api = new Api();
            await api.Ok("/AddArea/A1");
            await api.Ok("/SetPosition/K1/1/2/1");
            // With Overwrite=false a second position is added for K1. The default call that
            // follows replaces both, leaving only pixel 6.
            await api.Ok("/SetPosition/K1/1/4/1?Overwrite=false");
            Assert.Equal(2, (await api.Get<List<Position>>("/GetPositions/K1")).Count);
            await api.Ok("/SetPosition/K1/1/6/1");
            Assert.Equal(6, Assert.Single(await api.Get<List<Position>>("/GetPositions/K1")).Pixel);
        }

        [Fact]
        public async Task UnknownAreaOrStockroomGivesError()
        {
            using var api = new Api();
            // Area ID 9 and label A9 do not exist in the fresh database, and neither does
            // stockroom S9.
            await api.Error("/SetPosition/K1/9/0/1");
            await api.Error("/SetPositionOnArea/K1/A9/0/1");
            await api.Error("/AddNodeToArea/A9/LC01/0/9/0");
            await api.Error("/RemoveArea/9");
            await api.Error("/AddArea/A1?StockroomName=S9");
        }

        [Fact]
        public void ComputePosition()
        {
            // The header's 4 pixels do not count. A gives 10 pixels (20 to 29) and B gives 5 (26
            // to 30), so NumberOfPixels is 15.
            var area = new Area
            {
                Content = new List<AreaContent>
                {
                    new AreaContent { LCAddress = "H", PixelStart = 0, PixelStop = 3, IsHeader = true },
                    new AreaContent { LCAddress = "A", PixelStart = 20, PixelStop = 29 },
                    new AreaContent { LCAddress = "B", PixelStart = 26, PixelStop = 30, Reverse = true },
                }
            };
            Assert.Equal(15, area.NumberOfPixels);
            // Area pixel 2 falls in A, at 20 + 2 = 22.
            area.ComputePosition(2, out var node, out var pixel);
            Assert.Equal(("A", 22), (node, pixel));
            // Area pixel 12 is offset 2 in B, because A covers area pixels 0 to 9. B is reversed,
            // so it counts down from 30 to 28, and the width of 3 does not move the result.
            area.ComputePosition(12, 3, out node, out pixel);
            Assert.Equal(("B", 28), (node, pixel));
            // Area pixel 15 is one past the last pixel. Assert.Throws requires exactly
            // System.Exception, not a subclass.
            Assert.Throws<Exception>(() => area.ComputePosition(15, out node, out pixel));
        }
    }
}
