/*
 * Manages missions, which are named lists of detail lines, each with a reference, label and
 * quantity. Starting a mission stamps DateBegin and Owner and returns it with each detail's
 * positions, found by using the reference as a position key. Ending a mission either deletes it
 * with its details or stamps DateEnd, as its DeleteWhenComplete flag says.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using ServiceStack;

namespace GoToLightAPI
{
    public class MissionService : Service
    {
        public object Any(MissionCreate request) => Lookups.Run(() =>
        {
            // Names are kept unique by this check; Result is the new mission's ID.
            if (Find(request.Name) != null)
                throw new Exception("Mission " + request.Name + " already exists");
            return Create(request.Name, request.Info, request.DeleteWhenCompleted ?? false, request.Owner);
        });

        public object Any(MissionAddDetail request) => Lookups.Run(() =>
        {
            // An unknown mission is created on the spot, with no owner and DeleteWhenComplete
            // false.
            var missionID = Find(request.MissionName)?.ID ?? Create(request.MissionName, request.MissionInfo, false, null);
            Db.Execute("INSERT INTO MissionDetail (MissionID, Reference, Label, Quantity) VALUES (@missionID, @Reference, @Label, @Quantity)",
                new { missionID, request.Reference, request.Label, request.Quantity });
        });

        public object Any(MissionGetList request)
        {
            // Filtered in memory; null counts as true. IncludeStartedMissions false drops missions
            // that have begun but not ended, and IncludeEndedMissions false drops ended ones. With
            // both false, only missions neither started nor ended remain.
            var missions = Db.Query<Mission>("SELECT * FROM Mission").Where(m =>
                ((request.IncludeStartedMissions ?? true) || m.DateBegin == null || m.DateEnd != null)
                && ((request.IncludeEndedMissions ?? true) || m.DateEnd == null)).ToList();
            if (request.WithDetails == true)
                missions.ForEach(m => m.Details = Details(m.ID, null));
            return missions;
        }

        public object Any(MissionGetSimpleList request) => Db.Query<string>("SELECT Name FROM Mission").ToList();

        public object Any(MissionDelete request) => Lookups.Run(() =>
        {
            Delete(Get(request.MissionName));
        });

        /// <summary>
        /// Uses Query, not Run, so the mission itself is returned; starting it again overwrites
        /// DateBegin and Owner.
        /// </summary>
        public object Any(MissionStart request) => Lookups.Query(() =>
        {
            var mission = Get(request.Name);
            mission.DateBegin = DateTime.Now;
            mission.Owner = request.Owner;
            Db.Execute("UPDATE Mission SET DateBegin = @DateBegin, Owner = @Owner WHERE ID = @ID", mission);
            mission.Details = Details(mission.ID, request.StockroomName);
            return mission;
        });

        public object Any(MissionEnd request) => Lookups.Run(() =>
        {
            var mission = Get(request.Name);
            if (mission.DeleteWhenComplete)
                Delete(mission);
            else
                Db.Execute("UPDATE Mission SET DateEnd = @now WHERE ID = @ID", new { now = DateTime.Now, mission.ID });
        });

        /// <summary>
        /// Dapper's QuerySingleOrDefault gives null for no row and throws when several rows share
        /// the name.
        /// </summary>
        Mission Find(string name) => Db.QuerySingleOrDefault<Mission>("SELECT * FROM Mission WHERE Name = @name", new { name });

        Mission Get(string name) => Find(name) ?? throw new Exception("Mission " + name + " not found");

        int Create(string name, string info, bool deleteWhenComplete, string owner) =>
            Db.ExecuteScalar<int>("INSERT INTO Mission (Name, Info, DeleteWhenComplete, Owner) VALUES (@name, @info, @deleteWhenComplete, @owner); SELECT last_insert_rowid()",
                new { name, info, deleteWhenComplete, owner });

        void Delete(Mission mission) => Db.Execute("DELETE FROM MissionDetail WHERE MissionID = @ID; DELETE FROM Mission WHERE ID = @ID", new { mission.ID });

        List<MissionDetail> Details(int missionID, string stockroomName)
        {
            var details = Db.Query<MissionDetail>("SELECT * FROM MissionDetail WHERE MissionID = @missionID", new { missionID }).ToList();
            // One position query runs per detail, limited to the stockroom when one is named.
            details.ForEach(d => d.Positions = Db.Positions(d.Reference, stockroomName));
            return details;
        }
    }
}
