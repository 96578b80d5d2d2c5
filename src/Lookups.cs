/*
 * Holds the error wrapping that the services share, plus the Dapper lookups by name or ID. Query
 * and Run catch any exception and return its message as Error. The Area loaders attach each area's
 * chunks ordered by Pos, and a name or ID that matches nothing throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;

namespace GoToLightAPI
{
    /// <summary>
    /// Lookups the services share; a name that is not found throws, and Run turns that into Error.
    /// </summary>
    public static class Lookups
    {
        public static object Query(Func<object> query)
        {
            try
            {
                return query();
            }
            catch (Exception e)
            {
                return new StandardResponse { Error = e.Message };
            }
        }

        /// <summary>
        /// The job's value becomes Result text, so 42 gives "42" and true gives "True"; null gives
        /// "OK".
        /// </summary>
        public static object Run(Func<object> job) => Query(() => new StandardResponse { Result = job()?.ToString() ?? "OK" });

        public static object Run(Action job) => Run(() =>
        {
            job();
            return null;
        });

        /// <summary>
        /// A null name yields null, which the queries read as no stockroom filter and inserts store
        /// as NULL; an unknown name throws.
        /// </summary>
        public static long? StockroomID(this IDbConnection db, string name)
        {
            if (name == null) return null;
            return db.QuerySingleOrDefault<long?>("SELECT StockroomID FROM Stockroom WHERE Name = @name", new { name })
                ?? throw new Exception("Stockroom " + name + " not found");
        }

        static List<Area> QueryAreas(this IDbConnection db, string where, object param)
        {
            // where is pasted into the SQL text, while the values go through param.
            var areas = db.Query<Area>("SELECT * FROM Area WHERE " + where, param).ToList();
            var content = db.Query<AreaContent>("SELECT * FROM AreaContent WHERE AreaID IN @ids ORDER BY Pos", new { ids = areas.Select(a => a.AreaID) }).ToLookup(c => c.AreaID);
            // An area with no chunks gets an empty list from the lookup, not null.
            areas.ForEach(a => a.Content = content[a.AreaID].ToList());
            return areas;
        }

        public static List<Area> Areas(this IDbConnection db, string stockroomName) =>
            db.QueryAreas("@stockroomID IS NULL OR StockroomID = @stockroomID", new { stockroomID = db.StockroomID(stockroomName) });

        public static Area Area(this IDbConnection db, int id) =>
            db.QueryAreas("AreaID = @id", new { id }).SingleOrDefault() ?? throw new Exception("Area " + id + " not found");

        /// <summary>
        /// Returns the first area whose label matches exactly, compared case-sensitively in C#.
        /// </summary>
        public static Area Area(this IDbConnection db, string name, string stockroomName) =>
            db.Areas(stockroomName).FirstOrDefault(a => a.Label == name) ?? throw new Exception("Area " + name + " not found");

        /// <summary>
        /// A null key or stockroom drops that filter; AreaLabel is filled from the join.
        /// </summary>
        public static List<Position> Positions(this IDbConnection db, string key, string stockroomName) =>
            db.Query<Position>("SELECT p.*, a.Label AS AreaLabel FROM Position p JOIN Area a ON a.AreaID = p.AreaID"
                + " WHERE (@key IS NULL OR p.Key = @key) AND (@stockroomID IS NULL OR a.StockroomID = @stockroomID)",
                new { key, stockroomID = db.StockroomID(stockroomName) }).ToList();
    }
}
