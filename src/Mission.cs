/*
 * Request DTOs for the mission lifecycle: create a mission, add detail lines to it, list missions,
 * start, end and delete them. Creating, adding details and deleting require the admin role, while
 * listing, starting and ending need only a signed-in session. Values that are absent from a route
 * template are read from the query string or body.
 */
using ServiceStack;

namespace GoToLightAPI
{
    // ---- Mission management
    [Authenticate(HtmlRedirect = "/")]
    [Route("/MissionGetList")]
    public class MissionGetList
    {
        [ApiMember(Description = "With mission details", IsRequired = false)]
        public bool? WithDetails { get; set; }
        /// <summary>
        /// The list filters are nullable, so an omitted flag stays null; going by the descriptions,
        /// null means true for the started and ended filters, not false.
        /// </summary>
        [ApiMember(Description = "Include started missions (true by default)", IsRequired = false)]
        public bool? IncludeStartedMissions { get; set; }
        [ApiMember(Description = "Include ended missions (true by default)", IsRequired = false)]
        public bool? IncludeEndedMissions { get; set; }
    }

    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/MissionCreate/{Name}")]
    public class MissionCreate
    {
        /// <summary>
        /// Only Name is in the route; Info, DeleteWhenCompleted and Owner are optional and come
        /// from the query string or body.
        /// </summary>
        [ApiMember(Description = "Mission name", IsRequired = true)]
        public string Name { get; set; }
        [ApiMember(Description = "Mission info", IsRequired = false)]
        public string Info { get; set; }
        [ApiMember(Description = "Delete automartically when completed", IsRequired = false)]
        public bool? DeleteWhenCompleted { get; set; }
        [ApiMember(Description = "Mission owner", IsRequired = false)]
        public string Owner { get; set; }
    }

    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/MissionAddDetail/{MissionName}/{Reference}/{Label}/{Quantity}")]
    public class MissionAddDetail
    {
        [ApiMember(Description = "Mission name", IsRequired = true)]
        public string MissionName { get; set; }
        [ApiMember(Description = "Detail reference", IsRequired = true)]
        public string Reference { get; set; }
        [ApiMember(Description = "Detail label", IsRequired = true)]
        public string Label { get; set; }
        /// <summary>
        /// Quantity comes from a path segment and is bound as an int, so that segment must hold an
        /// integer.
        /// </summary>
        [ApiMember(Description = "Quantity", IsRequired = true)]
        public int Quantity { get; set; }
        [ApiMember(Description = "Mission info", IsRequired = false)]
        public string MissionInfo { get; set; }
    }

    /// <summary>
    /// The route path reads DeleteMission rather than MissionDelete, so clients must use that
    /// spelling in URLs.
    /// </summary>
    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/DeleteMission/{MissionName}")]
    public class MissionDelete
    {
        [ApiMember(Description = "Mission name", IsRequired = true)]
        public string MissionName { get; set; }
    }

    /// <summary>
    /// Takes no parameters; the authenticated call itself is the whole request.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/MissionGetSimpleList")]
    public class MissionGetSimpleList
    {
    }

    [Authenticate(HtmlRedirect = "/")]
    [Route("/MissionStart/{Name}/{Owner}")]
    public class MissionStart
    {
        [ApiMember(Description = "Mission name", IsRequired = true)]
        public string Name { get; set; }
        [ApiMember(Description = "Mission owner", IsRequired = true)]
        public string Owner { get; set; }
        /// <summary>
        /// Not part of the route, so it is passed as a query or body value and is null when left
        /// out.
        /// </summary>
        [ApiMember(Description = "Optional: name of the stockroom where are located the position", IsRequired = false)]
        public string StockroomName { get; set; }
    }

    [Authenticate(HtmlRedirect = "/")]
    [Route("/MissionEnd/{Name}")]
    public class MissionEnd
    {
        [ApiMember(Description = "Mission name", IsRequired = true)]
        public string Name { get; set; }
    }
}
