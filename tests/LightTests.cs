/*
 * Tests the routes that switch lights on and off, reading the lit pixels back through GetStatus
 * after each step. Most tests use the layout from Api.AddArea, so a key or area pixel maps to a
 * known controller pixel. The tests cover lighting by controller, by area, by key and by
 * mission-style multiple keys, as well as clearing by colour, stockroom and owner, and timing.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace GoToLightAPI.Tests
{
    public class LightTests
    {
        [Fact]
        public async Task ShowAndHideOnLedController()
        {
            using var api = new Api();
            await api.Ok("/ShowOnLedController/LC01/FF0000/5/2/true/true");
            var light = Assert.Single(await api.Status());
            Assert.Equal(("LC01", 5, 2, "FF0000", true), (light.LCAddress, light.Pixel, light.Width, light.Color, light.Blink));
            // The colour is given in lower case here, yet it still matches the light shown as
            // "FF0000".
            await api.Ok("/HideOnLedController/LC01/ff0000");
            Assert.Empty(await api.Status());
        }

        [Fact]
        public async Task ShowAndHideOnArea()
        {
            using var api = new Api();
            await api.AddArea();
            await api.Ok("/ShowOnArea/1/00FF00/12/1/false/true");
            await api.Ok("/ShowOnAreaByName/A1/00FF00/4/1/false/true");
            // Area pixel 12 is LC02 pixel 27, from the reversed second node: 29 − 2. Area pixel 4
            // is LC01 pixel 4.
            Assert.Equal(new[] { ("LC02", 27), ("LC01", 4) }, (await api.Status()).Select(l => (l.LCAddress, l.Pixel)));
            await api.Ok("/HideOnArea/1/00FF00/12");
            await api.Ok("/HideOnAreaByName/A1/00FF00/4");
            Assert.Empty(await api.Status());

            await api.Ok("/ShowOnArea/1/00FF00/12/1/false/true");
            await api.Ok("/HideColorOnArea/1/00FF00");
            await api.Ok("/ShowOnArea/1/00FF00/0/1/false/true");
            await api.Ok("/HideColorOnAreaByName/A1/00FF00");
            Assert.Empty(await api.Status());
        }

        [Fact]
        public async Task ShowAreaGradesItsColours()
        {
            using var api = new Api();
            await api.AddArea();
            // All 20 pixels of the area are lit, graded from the first colour to the second. LC01
            // pixel 0 is area pixel 0 and gets 000000. Because LC02 is reversed, its pixel 20 is
            // the last area pixel (19) and gets FFFFFF.
            await api.Ok("/ShowArea/1/000000/FFFFFF/30");
            var lights = await api.Status();
            Assert.Equal(20, lights.Count);
            Assert.Contains(lights, l => (l.LCAddress, l.Pixel, l.Color) == ("LC01", 0, "000000"));
            Assert.Contains(lights, l => (l.LCAddress, l.Pixel, l.Color) == ("LC02", 20, "FFFFFF"));
        }

        [Fact]
        public async Task ShowAndHideByKey()
        {
            using var api = new Api();
            await api.AddArea();
            // K1's stored position gives LC02 pixel 27 with width 2.
            await api.Ok("/Show/K1/FF0000/true/true");
            // In the status, the quantity 3 appears in the Width field. Blink is false unless
            // ForceBlink=true is passed, as the next call shows.
            await api.Ok("/ShowQuantity/K2/0000FF/3/true");
            await api.Ok("/ShowQuantity/K2/00FF00/4/true?ForceBlink=true");
            Assert.Equal(new[] { ("LC02", 27, 2, true), ("LC01", 3, 3, false), ("LC01", 3, 4, true) },
                (await api.Status()).Select(l => (l.LCAddress, l.Pixel, l.Width, l.Blink)));
            await api.Ok("/Hide/K1/FF0000");
            Assert.DoesNotContain(await api.Status(), l => l.Color == "FF0000");
            // A key with no position gives an error both when showing and when hiding.
            await api.Error("/Show/K9/FF0000/true/true");
            await api.Error("/Hide/K9/FF0000");
        }

        [Fact]
        public async Task AllOffAndHideColor()
        {
            using var api = new Api();
            await api.Ok("/AddStockroom/S1");
            await api.AddArea("?StockroomName=S1");
            // LC01 belongs to an area in stockroom S1, while LC03 belongs to no area.
            await api.Ok("/ShowOnLedController/LC01/FF0000/1/1/false/true");
            await api.Ok("/ShowOnLedController/LC03/FF0000/1/1/false/true");
            await api.Ok("/ShowOnLedController/LC03/FF0000/2/1/false/true?Owner=a");
            // Filtered by S1, only the LC01 light goes, and both LC03 lights stay.
            await api.Ok("/HideColor/FF0000?StockroomName=S1");
            Assert.Equal(new[] { "LC03", "LC03" }, (await api.Status()).Select(l => l.LCAddress));
            // Without a stockroom, HideColor removes every light of that colour except the one
            // with Owner a.
            await api.Ok("/HideColor/FF0000");
            Assert.Equal("a", Assert.Single(await api.Status()).Owner);

            await api.Ok("/ShowOnLedController/LC01/FF0000/1/1/false/true");
            // AllOff with a stockroom turns off only that stockroom's lights. The plain call after
            // it also removes the owned light.
            await api.Ok("/AllOff?StockroomName=S1");
            Assert.Equal("LC03", Assert.Single(await api.Status()).LCAddress);
            await api.Ok("/AllOff");
            Assert.Empty(await api.Status());
        }

        [Fact]
        public async Task Controllers()
        {
            using var api = new Api();
            await api.AddArea();
            await api.Ok("/CheckConnectivity");
            await api.Ok("/AddNodeToArea/A1/LC09/0/9/2");
            // LC09 is now used by area A1, and both checks fail with an error that names it.
            Assert.Contains("LC09", await api.Error("/CheckConnectivity"));
            Assert.Contains("LC09", await api.Error("/TestLC"));
            // With LCAddress given, only that controller is tested and its address comes back as
            // Result.
            Assert.Equal("LC01", await api.Ok("/TestLC?LCAddress=LC01"));

            await api.Ok("/ReplaceLC/LC09/LC03");
            // ReplaceLC moves LC09's area content to LC03, so the full test now succeeds over the
            // three addresses. A second replace fails because LC09 is no longer used.
            Assert.Equal("LC01, LC02, LC03", await api.Ok("/TestLC"));
            await api.Error("/ReplaceLC/LC09/LC03");
        }

        [Fact]
        public async Task PersistantFalseTurnsOffOnlyThatOwnersColour()
        {
            using var api = new Api();
            await api.AddArea();
            await api.Ok("/ShowOnLedController/LC03/FF0000/1/1/false/true?Owner=a");
            await api.Ok("/ShowOnLedController/LC03/FF0000/2/1/false/true?Owner=b");
            // Owner a's call with the last flag false leaves pixel 3 lit and removes a's earlier
            // pixel 1. Owner b's light at pixel 2 stays.
            await api.Ok("/ShowOnLedController/LC03/FF0000/3/1/false/false?Owner=a");
            Assert.Equal(new[] { 2, 3 }, (await api.Status()).Select(l => l.Pixel));

            // One green light per key, K1 and K2, from the area layout.
            await api.Ok("/ShowMultiple/K1,K2/00FF00/false/false");
            await api.Ok("/ShowQuantityMultiple/K1,K2/0000FF/1/false");
            Assert.Equal(2, (await api.Status()).Count(l => l.Color == "00FF00"));
            Assert.Equal(2, (await api.Status()).Count(l => l.Color == "0000FF"));
        }

        [Fact]
        public async Task DelayAndDuration()
        {
            using var api = new Api();
            // The light with Delay=1 is not lit yet, and the light with Duration=1 is. After two
            // seconds the status has only the delayed red light left.
            await api.Ok("/ShowOnLedController/LC01/FF0000/1/1/false/true?Delay=1");
            await api.Ok("/ShowOnLedController/LC01/00FF00/2/1/false/true?Duration=1");
            Assert.Equal("00FF00", Assert.Single(await api.Status()).Color);
            await Task.Delay(2000);
            Assert.Equal("FF0000", Assert.Single(await api.Status()).Color);
        }
    }
}
