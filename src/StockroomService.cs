/*
 * Manages stockrooms and the BC MAC addresses assigned to them, and answers version and role
 * queries. Stockroom names are turned into IDs by Lookups.StockroomID, which throws for an unknown
 * name before any change is made.
 */
using System;
using System.Linq;
using Dapper;
using ServiceStack;

namespace GoToLightAPI
{
    public class StockroomService : Service
    {
        public object Any(Version request) => Lookups.Run(() => typeof(Version).Assembly.GetName().Version);

        /// <summary>
        /// Result is "True" or "False", from the bool's ToString in Run.
        /// </summary>
        public object Any(GetRoles request) => Lookups.Run(() => Request.HttpContext.User.IsInRole("admin"));

        public object Any(GetStockrooms request)
        {
            var stockrooms = Db.Query<Stockroom>("SELECT * FROM Stockroom").ToList();
            // Each stockroom gets its list of BC addresses; a stockroom without any gets an empty
            // list.
            var bcs = Db.Query<(long StockroomID, string MacAddress)>("SELECT StockroomID, MacAddress FROM StockroomBC").ToLookup(b => b.StockroomID, b => b.MacAddress);
            stockrooms.ForEach(s => s.BC = bcs[s.StockroomID].ToList());
            return stockrooms;
        }

        public object Any(AddStockroom request) => Lookups.Run(() =>
        {
            if (Db.ExecuteScalar<bool>("SELECT COUNT(*) FROM Stockroom WHERE Name = @Name", request))
                throw new Exception("Stockroom " + request.Name + " already exists");
            Db.Execute("INSERT INTO Stockroom (Name) VALUES (@Name)", request);
        });

        public object Any(RemoveStockroom request) => Lookups.Run(() =>
        {
            // Areas of a removed stockroom are kept with no stockroom. A null Name gives a null
            // ID, which no = comparison matches, so nothing changes and Result is "OK".
            Db.Execute("DELETE FROM StockroomBC WHERE StockroomID = @stockroomID; UPDATE Area SET StockroomID = NULL WHERE StockroomID = @stockroomID;"
                + " DELETE FROM Stockroom WHERE StockroomID = @stockroomID", new { stockroomID = Db.StockroomID(request.Name) });
        });

        public object Any(RenameStockroom request) => Lookups.Run(() =>
        {
            // An unknown former name throws; the new name is not checked against existing ones.
            Db.Execute("UPDATE Stockroom SET Name = @NewName WHERE StockroomID = @stockroomID", new { request.NewName, stockroomID = Db.StockroomID(request.FormerName) });
        });

        public object Any(AssignBCToStockroom request) => Lookups.Run(() =>
        {
            Db.Execute("INSERT INTO StockroomBC (StockroomID, MacAddress) VALUES (@stockroomID, @BCMacAddress)",
                new { stockroomID = Db.StockroomID(request.StockroomName), request.BCMacAddress });
        });
    }
}
