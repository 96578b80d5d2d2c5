/*
 * Request DTOs for admin-only setup: renaming a stockroom, assigning a bus controller to one by
 * its MAC address, and registering or removing callback URLs for notifications. Every class here
 * requires both a signed-in session and the admin role.
 */
using ServiceStack;

namespace GoToLightAPI
{
    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/RenameStockroom/{FormerName}/{NewName}")]
    public class RenameStockroom
    {
        [ApiMember(Description = "Former stockroom name", IsRequired = true)]
        public string FormerName { get; set; }
        [ApiMember(Description = "New stockroom name", IsRequired = true)]
        public string NewName { get; set; }
    }

    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/AssignBCToStockroom/{StockroomName}/{BCMacAddress}")]
    public class AssignBCToStockroom
    {
        [ApiMember(Description = "Stockroom name", IsRequired = true)]
        public string StockroomName { get; set; }
        [ApiMember(Description = "Bus controller MAC address", IsRequired = true)]
        public string BCMacAddress { get; set; }
    }
    // ---- Callback notification management
    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/RegisterCallback/{Name}/{CallbackURL}")]
    public class RegisterCallback
    {
        [ApiMember(Description = "Callback on which to get registered (e.g. SetPosition)", IsRequired = true)]
        public string Name { get; set; }
        /// <summary>
        /// A callback URL sent as a path segment must be URL-encoded, because its own slashes would
        /// otherwise split it across route segments.
        /// </summary>
        [ApiMember(Description = "Callback URL", IsRequired = true)]
        public string CallbackURL { get; set; }
        /// <summary>
        /// The credentials are not in the route, so they travel in the query string or body and
        /// stay null when omitted.
        /// </summary>
        [ApiMember(Description = "Optional: Callback username", IsRequired = false)]
        public string CallbackUsername { get; set; }
        [ApiMember(Description = "Optional: Callback password", IsRequired = false)]
        public string CallbackPassword { get; set; }
    }

    [RequiredRole("admin")]
    [Authenticate(HtmlRedirect = "/")]
    [Route("/UnregisterCallback/{Name}/{CallbackURL}")]
    public class UnregisterCallback
    {
        /// <summary>
        /// Carries the same Name and CallbackURL pair as RegisterCallback, but no credentials.
        /// </summary>
        [ApiMember(Description = "Callback on which to get registered (e.g. SetPosition)", IsRequired = true)]
        public string Name { get; set; }
        [ApiMember(Description = "Callback URL", IsRequired = true)]
        public string CallbackURL { get; set; }
    }
}
