/*
 * Tests the mission routes in order: create a mission, add details, start, list, end and delete.
 * The tests check which fields each step fills in and how the list filters treat new, started and
 * ended missions. Missions uses the area layout from Api.AddArea, so detail K1 has a stored
 * position and K8 has none.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace GoToLightAPI.Tests
{
    public class MissionTests
    {
        [Fact]
        public async Task Missions()
        {
            using var api = new Api();
            await api.AddArea();
            await api.Ok("/MissionCreate/M1?Info=first");
            await api.Ok("/MissionAddDetail/M1/K1/Screws/3");
            await api.Ok("/MissionAddDetail/M1/K8/Nuts/1");
            await api.Ok("/MissionCreate/M2");

            // Starting returns the mission with the owner from the route, a begin date, and the
            // positions found for each detail.
            var mission = await api.Get<Mission>("/MissionStart/M1/bob");
            Assert.Equal("bob", mission.Owner);
            Assert.NotNull(mission.DateBegin);
            // The position pixel is the area pixel 12, not the controller pixel 27.
            Assert.Equal(12, Assert.Single(mission.Details[0].Positions).Pixel);
            // K8 has no stored position, so its detail has an empty Positions list rather than
            // causing an error.
            Assert.Empty(mission.Details[1].Positions);

            var listed = (await api.Get<List<Mission>>("/MissionGetList?WithDetails=true")).Single(m => m.Name == "M1");
            // WithDetails=true returns the details in the order they were added, each with its
            // positions.
            Assert.Equal(new[] { "K1", "K8" }, listed.Details.Select(d => d.Reference));
            Assert.Single(listed.Details[0].Positions);

            await api.Ok("/MissionEnd/M1");
            Assert.NotNull((await api.Get<List<Mission>>("/MissionGetList")).Single(m => m.Name == "M1").DateEnd);
            // After M2 is deleted, the simple list returns only the names of the remaining
            // missions.
            await api.Ok("/DeleteMission/M2");
            Assert.Equal(new[] { "M1" }, await api.Get<List<string>>("/MissionGetSimpleList"));
        }

        [Fact]
        public async Task ListFilters()
        {
            using var api = new Api();
            await api.Ok("/MissionCreate/New");
            await api.Ok("/MissionCreate/Started");
            await api.Ok("/MissionCreate/Ended");
            await api.Ok("/MissionStart/Started/bob");
            await api.Ok("/MissionStart/Ended/bob");
            await api.Ok("/MissionEnd/Ended");
            // With IncludeStartedMissions=false, Ended still appears, so a mission that has ended
            // is not excluded as started.
            Assert.Equal(new[] { "New", "Ended" }, (await api.Get<List<Mission>>("/MissionGetList?IncludeStartedMissions=false")).Select(m => m.Name));
            Assert.Equal(new[] { "New", "Started" }, (await api.Get<List<Mission>>("/MissionGetList?IncludeEndedMissions=false")).Select(m => m.Name));
        }

        [Fact]
        public async Task AddDetailCreatesTheMission()
        {
            using var api = new Api();
            // Adding a detail to an unknown mission creates that mission, with MissionInfo as its
            // Info.
            await api.Ok("/MissionAddDetail/M1/K1/Screws/3?MissionInfo=auto");
            var mission = Assert.Single(await api.Get<List<Mission>>("/MissionGetList?WithDetails=true"));
            Assert.Equal(("M1", "auto", 3L), (mission.Name, mission.Info, Assert.Single(mission.Details).Quantity));
            // A mission created this way is not deleted when it completes.
            Assert.False(mission.DeleteWhenComplete);
        }

        [Fact]
        public async Task EndRemovesAMissionThatIsDeletedWhenComplete()
        {
            using var api = new Api();
            // The query parameter is named DeleteWhenCompleted, while the field read back is
            // DeleteWhenComplete.
            await api.Ok("/MissionCreate/M1?DeleteWhenCompleted=true");
            await api.Ok("/MissionEnd/M1");
            Assert.Empty(await api.Get<List<string>>("/MissionGetSimpleList"));
        }

        [Fact]
        public async Task UnknownOrExistingMissionGivesError()
        {
            using var api = new Api();
            // Starting or ending an unknown mission gives an error, and so does creating a name
            // that already exists.
            await api.Error("/MissionStart/M9/bob");
            await api.Error("/MissionEnd/M9");
            await api.Ok("/MissionCreate/M1");
            await api.Error("/MissionCreate/M1");
        }
    }
}
