/*
 * Turns light requests into Light records, each holding a controller address, start pixel, width,
 * color, blink flag and owner, and applies them to the shared LedControllers through TurnOn or
 * TurnOff. Area requests map an area-relative pixel to a controller pixel with
 * Area.ComputePosition; key requests first look up the key's stored positions. The records are
 * built while the request runs, so lookup errors become an Error, and the controller calls happen
 * either at once or after a delay in seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.LightControllers;
using Dapper;
using ServiceStack;

namespace GoToLightAPI
{
    public class LightService : Service
    {
        /// <summary>
        /// Resolved through the request's services, which are disposed once the request ends; this
        /// is why each handler copies it into a local before anything is deferred with Later.
        /// </summary>
        LedControllers Controllers => Resolve<LedControllers>();

        public object Any(ShowOnLedController request) => TurnOn(request.Persistant, request.Delay, request.Duration, () => new[]
        {
            new Light { LCAddress = request.LCAddress, Pixel = request.Pixel, Width = request.Width, Color = request.Color, Blink = request.Blink, Owner = request.Owner }
        });

        public object Any(HideOnLedController request) => TurnOff(request.Delay, request.Color, request.Owner, () => new[] { Whole(request.LCAddress) });

        public object Any(ShowOnArea request) => TurnOn(request.Persistant, request.Delay, request.Duration, () => new[]
        {
            At(Db.Area(request.AreaID), request.Pixel, request.Width, request.Color, request.Blink, request.Owner)
        });

        public object Any(ShowOnAreaByName request) => TurnOn(request.Persistant, request.Delay, request.Duration, () => new[]
        {
            At(Db.Area(request.AreaName, request.StockroomName), request.Pixel, request.Width, request.Color, request.Blink, request.Owner)
        });

        public object Any(HideOnArea request) => TurnOff(request.Delay, request.Color, request.Owner, () => new[] { At(Db.Area(request.AreaID), request.Pixel, 1, null, false, null) });

        public object Any(HideOnAreaByName request) => TurnOff(request.Delay, request.Color, request.Owner, () => new[]
        {
            At(Db.Area(request.AreaName, request.StockroomName), request.Pixel, 1, null, false, null)
        });

        public object Any(HideColorOnArea request) => TurnOff(request.Delay, request.Color, request.Owner, () => Chunks(Db.Area(request.AreaID)));

        public object Any(HideColorOnAreaByName request) => TurnOff(request.Delay, request.Color, request.Owner, () => Chunks(Db.Area(request.AreaName, request.StockroomName)));

        public object Any(ShowArea request) => TurnOn(true, null, request.Duration, () =>
        {
            var area = Db.Area(request.AreaID);
            var count = area.NumberOfPixels;
            // share runs from 0 at the first pixel to 1 at the last, so with 5 pixels pixel 2 gets
            // 0.5; a one-pixel area uses 0 so that nothing is divided by zero.
            return Enumerable.Range(0, count).Select(i =>
                At(area, i, 1, Grade(request.ColorStart, request.ColorStop, count > 1 ? (double)i / (count - 1) : 0), false, request.Owner));
        });

        public object Any(Show request) => TurnOn(request.Persistant, request.Delay, request.Duration, () =>
            AtKeys(new[] { request.Key }, request.StockroomName, p => p.Width, request.Color, request.Blink, request.Owner));

        public object Any(ShowMultiple request) => TurnOn(request.Persistant, request.Delay, request.Duration, () =>
            AtKeys(request.Keys, request.StockroomName, p => p.Width, request.Color, request.Blink, request.Owner));

        /// <summary>
        /// Width is the requested Quantity instead of the position's stored Width, and the light
        /// blinks only when ForceBlink is true, not when it is null.
        /// </summary>
        public object Any(ShowQuantity request) => TurnOn(request.Persistant, request.Delay, request.Duration, () =>
            AtKeys(new[] { request.Key }, request.StockroomName, p => request.Quantity, request.Color, request.ForceBlink == true, request.Owner));

        public object Any(ShowQuantityMultiple request) => TurnOn(request.Persistant, request.Delay, request.Duration, () =>
            AtKeys(request.Keys, request.StockroomName, p => request.Quantity, request.Color, request.ForceBlink == true, request.Owner));

        public object Any(Hide request) => TurnOff(request.Delay, request.Color, request.Owner, () =>
            AtKeys(new[] { request.Key }, request.StockroomName, p => p.Width, null, false, null));

        public object Any(AllOff request) => Lookups.Run(() =>
        {
            // With no stockroom this is null, which AllOff takes as every controller; otherwise it
            // is only the controllers that the stockroom's areas use.
            var lcAddresses = request.StockroomName == null ? null : LCs(request.StockroomName);
            var controllers = Controllers;
            Later(request.Delay, () => controllers.AllOff(lcAddresses));
        });

        /// <summary>
        /// Without a stockroom, one range with no controller address is hidden; with one, each of
        /// its controllers is hidden as a whole.
        /// </summary>
        public object Any(HideColor request) => TurnOff(request.Delay, request.Color, request.Owner, () =>
            request.StockroomName == null ? new[] { Whole(null) } : LCs(request.StockroomName).Select(Whole));

        public object Any(GetStatus request) => Controllers.Status();

        public object Any(CheckConnectivity request) => Lookups.Run(() =>
        {
            Test(LCs(null));
        });

        public object Any(TestLC request) => Lookups.Run(() =>
            Test(request.LCAddress != null ? new List<string> { request.LCAddress } : LCs(request.StockroomName)));

        public object Any(ReplaceLC request) => Lookups.Run(() =>
        {
            // Moves every chunk from the old controller to the new one; positions are
            // area-relative, so they need no change.
            if (Db.Execute("UPDATE AreaContent SET LCAddress = @NewLCAddress WHERE LCAddress = @OldLCAddress", request) == 0)
                throw new Exception("No chunk is on " + request.OldLCAddress);
        });

        object TurnOn(bool persistant, int? delay, int? duration, Func<IEnumerable<Light>> lights) => Lookups.Run(() =>
        {
            // ToList runs the lazy lookups here, inside Run, so an unknown key or area fails the
            // request before anything is shown or scheduled.
            var shown = lights().ToList();
            var controllers = Controllers;
            Later(delay, () =>
            {
                // A non-persistent show first hides by each light's color and owner alone, with no
                // controller or pixel range; a persistent show only adds lights.
                if (!persistant) shown.ForEach(l => controllers.Hide(l.Color, l.Owner));
                shown.ForEach(controllers.Show);
                // Duration counts from the moment the lights are shown and hides exactly each
                // shown range: with Delay 2 and Duration 5, the lights appear after 2 seconds and
                // go after 7.
                if (duration != null) Later(duration, () => shown.ForEach(l => controllers.Hide(l.Color, l.Owner, l.LCAddress, l.Pixel, l.Pixel + l.Width - 1)));
            });
        });

        object TurnOff(int? delay, string color, string owner, Func<IEnumerable<Light>> ranges) => Lookups.Run(() =>
        {
            var hidden = ranges().ToList();
            var controllers = Controllers;
            // The request's color and owner select what is hidden; the ranges' own Color is not
            // used.
            Later(delay, () => hidden.ForEach(r => controllers.Hide(color, owner, r.LCAddress, r.Pixel, r.Pixel + r.Width - 1)));
        });

        static void Later(int? seconds, Action action)
        {
            // Null, zero or negative seconds run the action at once, within the request; a
            // positive delay runs it later on the thread pool, independently of the response.
            if (seconds > 0) Task.Delay(seconds.Value * 1000).ContinueWith(t => action());
            else action();
        }

        static Light At(Area area, int pixel, int width, string color, bool blink, string owner)
        {
            area.ComputePosition(pixel, width, out var node, out var nodePixel);
            return new Light { LCAddress = node, Pixel = nodePixel, Width = width, Color = color, Blink = blink, Owner = owner };
        }

        IEnumerable<Light> AtKeys(string[] keys, string stockroomName, Func<Position, int> width, string color, bool blink, string owner)
        {
            // All areas are loaded once into a dictionary by ID; the positions query joins Area,
            // so every position found has its area in the dictionary.
            var areas = Db.Areas(null).ToDictionary(a => a.AreaID);
            foreach (var key in keys)
            {
                var positions = Db.Positions(key, stockroomName);
                // Thrown during enumeration, which TurnOn and TurnOff force inside Run.
                if (positions.Count == 0) throw new Exception("Key " + key + " not found");
                foreach (var position in positions)
                    yield return At(areas[position.AreaID], position.Pixel, width(position), color, blink, owner);
            }
        }

        /// <summary>
        /// Pixel 0 and width int.MaxValue give the hide range 0 to int.MaxValue - 1, which covers a
        /// whole controller without the end overflowing.
        /// </summary>
        static Light Whole(string lcAddress) => new Light { LCAddress = lcAddress, Width = int.MaxValue };

        /// <summary>
        /// Chunk bounds are inclusive: PixelStart 10 and PixelStop 19 give width 10.
        /// </summary>
        static IEnumerable<Light> Chunks(Area area) =>
            area.Content.Select(c => new Light { LCAddress = c.LCAddress, Pixel = c.PixelStart, Width = c.PixelStop - c.PixelStart + 1 });

        List<string> LCs(string stockroomName) =>
            Db.Areas(stockroomName).SelectMany(a => a.Content).Select(c => c.LCAddress).Where(lc => lc != null).Distinct().ToList();

        string Test(List<string> lcAddresses)
        {
            var failing = lcAddresses.Where(lc => !Controllers.Test(lc)).ToList();
            if (failing.Count > 0) throw new Exception("Not answering: " + string.Join(", ", failing));
            // With no addresses the result is an empty string, which Run passes on as Result
            // instead of "OK".
            return string.Join(", ", lcAddresses);
        }

        static string Grade(string start, string stop, double share)
        {
            var from = Convert.FromHexString(start);
            var to = Convert.FromHexString(stop);
            // Each byte of the two hex colors is interpolated and rounded. From 000000 to FF0000
            // at share 0.5, the first byte is 127.5, which Math.Round takes to 128, giving
            // "800000".
            return Convert.ToHexString(from.Select((c, i) => (byte)Math.Round(c + (to[i] - c) * share)).ToArray());
        }
    }
}
