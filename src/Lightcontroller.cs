/*
 * Request DTOs for the light-controller endpoints, which ServiceStack binds from route segments,
 * then the query string or body. The Authenticate attribute requires a signed-in session and
 * redirects HTML clients to the site root.
 */
using Core.LightControllers;
using ServiceStack;
using WiFiLedStackUtils;

namespace GoToLightAPI
{
    [Authenticate(HtmlRedirect = "/")]
    [Route("/TestLC")]
    public class TestLC
    {
        /// <summary>
        /// Neither property appears in the route, so both come from the query string or body and
        /// stay null when omitted.
        /// </summary>
        [ApiMember(Description = "Optional: LC address", IsRequired = false)]
        public string LCAddress { get; set; }
        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }
    }

    /// <summary>
    /// Only users with the admin role may swap a controller address, and both addresses are taken
    /// from path segments.
    /// </summary>
    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/ReplaceLC/{OldLCAddress}/{NewLCAddress}")]
    public class ReplaceLC
    {
        [ApiMember(Description = "Old LC address", IsRequired = true)]
        public string OldLCAddress { get; set; }
        [ApiMember(Description = "New LC address", IsRequired = true)]
        public string NewLCAddress { get; set; }
    }
}
