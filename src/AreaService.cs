/*
 * Stores areas, their ordered pixel chunks on LED controllers and the keyed positions placed on
 * them, using Dapper on the request's connection. Most endpoints run inside Lookups.Run or
 * Lookups.Query, so an unknown area, stockroom or key becomes a response with Error set. Save
 * replaces an area's chunks as a whole, and SetPosition by default drops a key's earlier positions
 * before adding the new one.
 */
using System;
using System.Linq;
using Dapper;
using ServiceStack;

namespace GoToLightAPI
{
    public class AreaService : Service
    {
        const string InsertContent = "INSERT INTO AreaContent (AreaID, LCAddress, PixelStart, PixelStop, Pos, IsHeader, Reverse)"
            + " VALUES (@AreaID, @LCAddress, @PixelStart, @PixelStop, @Pos, @IsHeader, @Reverse)";

        public object Any(GetAreas request) => Lookups.Query(() => Db.Areas(request.StockroomName));

        /// <summary>
        /// The new row ID comes back as Result text through Run; a null StockroomName leaves the
        /// area's StockroomID NULL.
        /// </summary>
        public object Any(AddArea request) => Lookups.Run(() =>
            Db.ExecuteScalar<long>("INSERT INTO Area (Label, StockroomID) VALUES (@Name, @stockroomID); SELECT last_insert_rowid()",
                new { request.Name, stockroomID = Db.StockroomID(request.StockroomName) }));

        public object Any(RemoveArea request) => Lookups.Run(() =>
        {
            // The Area row goes first so that an unknown ID can be reported; only then are its
            // chunks and positions removed.
            if (Db.Execute("DELETE FROM Area WHERE AreaID = @ID", request) == 0)
                throw new Exception("Area " + request.ID + " not found");
            Db.Execute("DELETE FROM AreaContent WHERE AreaID = @ID; DELETE FROM Position WHERE AreaID = @ID", request);
        });

        public object Any(RemoveAllAreas request) => Lookups.Run(() =>
        {
            Db.Execute("DELETE FROM Area; DELETE FROM AreaContent; DELETE FROM Position");
        });

        public object Any(SaveArea request) => Lookups.Run(() => Save(request.Area));

        public object Any(DefineAreas request) => Lookups.Run(() =>
        {
            // Areas are saved one at a time with no transaction: if one throws, the areas before
            // it stay saved and the rest are skipped.
            foreach (var area in request.Areas)
                Save(area);
        });

        public object Any(AddNodeToArea request) => Lookups.Run(() =>
        {
            Db.Execute(InsertContent, new AreaContent
            {
                AreaID = Db.Area(request.Area, request.StockroomName).AreaID, LCAddress = request.LCAddress,
                PixelStart = request.PixelStart, PixelStop = request.PixelStop, Pos = request.Index, Reverse = request.Reverse
            });
        });

        int Save(Area area)
        {
            // AreaID 0 marks a new area, which takes the inserted row ID; any other ID must
            // already exist or the save throws.
            if (area.AreaID == 0)
                area.AreaID = Db.ExecuteScalar<int>("INSERT INTO Area (Label, StockroomID) VALUES (@Label, @StockroomID); SELECT last_insert_rowid()", area);
            else if (Db.Execute("UPDATE Area SET Label = @Label, StockroomID = @StockroomID WHERE AreaID = @AreaID", area) == 0)
                throw new Exception("Area " + area.AreaID + " not found");
            // Chunks are replaced, not merged, so null Content leaves the area empty. Example: if
            // a new area's insert yields ID 7, its two chunks are stored with AreaID 7 and
            // SaveArea returns Result "7".
            Db.Execute("DELETE FROM AreaContent WHERE AreaID = @AreaID", area);
            foreach (var content in area.Content ?? Enumerable.Empty<AreaContent>())
            {
                content.AreaID = area.AreaID;
                Db.Execute(InsertContent, content);
            }
            return area.AreaID;
        }

        /// <summary>
        /// Db.Area is called only so that an unknown AreaID throws; the ID passed on is unchanged.
        /// </summary>
        public object Any(SetPosition request) => Lookups.Run(() =>
            SetPosition(request.Key, Db.Area(request.AreaID).AreaID, request.Pixel, request.Width, request.StockroomName, request.Overwrite));

        public object Any(SetPositionOnArea request) => Lookups.Run(() =>
            SetPosition(request.Key, Db.Area(request.AreaName, request.StockroomName).AreaID, request.Pixel, request.Width, request.StockroomName, request.Overwrite));

        long SetPosition(string key, int areaID, int pixel, int width, string stockroomName, bool? overwrite)
        {
            // Overwrite defaults to true: every earlier position of the key in the stockroom (in
            // all stockrooms when none is named), in any area, is removed first, leaving one. With
            // false the key gains one more. An empty ID list deletes nothing.
            if (overwrite ?? true)
                Db.Execute("DELETE FROM Position WHERE ID IN @ids", new { ids = Db.Positions(key, stockroomName).Select(p => p.ID) });
            return Db.ExecuteScalar<long>("INSERT INTO Position (Key, Pixel, Width, AreaID) VALUES (@key, @pixel, @width, @areaID); SELECT last_insert_rowid()",
                new { key, pixel, width, areaID });
        }

        public object Any(RemovePosition request) => Lookups.Run(() =>
        {
            var positions = Db.Positions(request.Key, request.StockroomName);
            if (positions.Count == 0)
                throw new Exception("Key " + request.Key + " not found");
            Db.Execute("DELETE FROM Position WHERE ID IN @ids", new { ids = positions.Select(p => p.ID) });
        });

        public object Any(RemoveAllPositions request) => Lookups.Run(() =>
        {
            Db.Execute("DELETE FROM Position");
        });

        public object Any(GetPositions request) => Lookups.Query(() => Db.Positions(request.Key, request.StockroomName));

        /// <summary>
        /// Not wrapped in Lookups, so an exception here is not turned into an Error response.
        /// </summary>
        public object Any(GetAllPositions request) => Db.Positions(null, null);
    }
}
