/*
 * Declares the ServiceStack request DTOs of an HTTP API for showing and hiding colors by
 * controller, area or stored key, and for managing areas, positions and stockrooms. Each Route
 * template binds its {placeholders} from the URL path into the properties of the same name, and
 * the other properties can come from the query string or body. ApiMember attributes feed the
 * generated API metadata. Every class except Version and ShowCommon carries Authenticate, which
 * sends unauthenticated HTML clients to the root path, and those also marked RequiredRole("admin")
 * further require the admin role.
 */
using System;
using System.Linq;
using ServiceStack;

namespace GoToLightAPI
{
    /// <summary>
    /// Has no Authenticate attribute and no fields, so a client can call /Version before logging
    /// in.
    /// </summary>
    [Route("/Version")]
    public class Version { }

    /// <summary>
    /// Has no route placeholders, so Delay and StockroomName, when sent, come from the query string
    /// or body.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/AllOff")]
    public class AllOff
    {
        /// <summary>
        /// A nullable int, so a request that omits it carries null, which is a different value from
        /// an explicit 0.
        /// </summary>
        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }
    }

    /// <summary>
    /// All six placeholders are path segments, so a request must supply every one of them. Blink
    /// and Persistant bind from path text such as true or false. Delay, Duration, StockroomName,
    /// Owner and Unreliable are not in the route and stay null unless the query string or body sets
    /// them.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/ShowOnLedController/{LCAddress}/{Color}/{Pixel}/{Width}/{Blink}/{Persistant}")]
    public class ShowOnLedController
    {
        /// <summary>
        /// Bound as free text from the first path segment, and nothing in this class checks its
        /// format.
        /// </summary>
        [ApiMember(Description = "Led Controller Address", IsRequired = true)]
        public string LCAddress { get; set; }

        /// <summary>
        /// Kept as a string, and this class does no parsing or validation of the hex code.
        /// </summary>
        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Pixel number", IsRequired = true)]
        public int Pixel { get; set; }

        [ApiMember(Description = "Pixel width", IsRequired = true)]
        public int Width { get; set; }

        [ApiMember(Description = "Blinking or not", IsRequired = true)]
        public bool Blink { get; set; }

        [ApiMember(Description = "When set to false, it turns off the same color in a previous position", IsRequired = true)]
        public bool Persistant { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: duration of the show in seconds", IsRequired = false)]
        public int? Duration { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }

        /// <summary>
        /// Nullable, so an omitted flag is null rather than false and a handler can tell the two
        /// apart.
        /// </summary>
        [ApiMember(Description = "Optional: indicates if message shall be delivered in an unreliable way (faster)", IsRequired = false)]
        public bool? Unreliable { get; set; }
    }

    /// <summary>
    /// Names a controller and a color but no pixel or width, unlike ShowOnLedController.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/HideOnLedController/{LCAddress}/{Color}")]
    public class HideOnLedController
    {
        [ApiMember(Description = "Led Controller Address", IsRequired = true)]
        public string LCAddress { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// Addresses the area by numeric AreaID and, unlike ShowOnAreaByName, has no StockroomName
    /// field. Pixel is an index along the whole area, the same kind of index that
    /// Area.ComputePosition turns into a controller address and a physical pixel.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/ShowOnArea/{AreaID}/{Color}/{Pixel}/{Width}/{Blink}/{Persistant}")]
    public class ShowOnArea
    {
        [ApiMember(Description = "Area ID", IsRequired = true)]
        public int AreaID { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Pixel number on the area", IsRequired = true)]
        public int Pixel { get; set; }

        [ApiMember(Description = "Pixel width", IsRequired = true)]
        public int Width { get; set; }

        [ApiMember(Description = "Blinking or not", IsRequired = true)]
        public bool Blink { get; set; }

        [ApiMember(Description = "When set to false, it turns off the same color in a previous position", IsRequired = true)]
        public bool Persistant { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: duration of the show in seconds", IsRequired = false)]
        public int? Duration { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
        
        [ApiMember(Description = "Optional: indicates if message shall be delivered in an unreliable way (faster)", IsRequired = false)]
        public bool? Unreliable { get; set; }
    }

    /// <summary>
    /// Has the same fields as ShowOnArea plus StockroomName, and takes the area by its name in the
    /// path instead of its ID.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/ShowOnAreaByName/{AreaName}/{Color}/{Pixel}/{Width}/{Blink}/{Persistant}")]
    public class ShowOnAreaByName
    {
        [ApiMember(Description = "Area Name", IsRequired = true)]
        public string AreaName { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Pixel number on the area", IsRequired = true)]
        public int Pixel { get; set; }

        [ApiMember(Description = "Pixel width", IsRequired = true)]
        public int Width { get; set; }
        
        [ApiMember(Description = "Blinking or not", IsRequired = true)]
        public bool Blink { get; set; }

        [ApiMember(Description = "When set to false, it turns off the same color in a previous position", IsRequired = true)]
        public bool Persistant { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: duration of the show in seconds", IsRequired = false)]
        public int? Duration { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }

        [ApiMember(Description = "Optional: indicates if message shall be delivered in an unreliable way (faster)", IsRequired = false)]
        public bool? Unreliable { get; set; }
    }

    /// <summary>
    /// The route carries AreaID, Color and Pixel but no Width, Blink or Persistant, and the only
    /// optional extras are Delay and Owner.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/HideOnArea/{AreaID}/{Color}/{Pixel}")]
    public class HideOnArea
    {
        [ApiMember(Description = "Area ID", IsRequired = true)]
        public int AreaID { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Pixel number on the group", IsRequired = true)]
        public int Pixel { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// The by-name counterpart of HideOnArea, which adds an optional StockroomName.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/HideOnAreaByName/{AreaName}/{Color}/{Pixel}")]
    public class HideOnAreaByName
    {
        [ApiMember(Description = "Area Name", IsRequired = true)]
        public string AreaName { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Pixel number on the group", IsRequired = true)]
        public int Pixel { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// Only Color is in the route, and the request names no area, key, controller or pixel, only
    /// the optional stockroom, delay and owner.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/HideColor/{Color}")]
    public class HideColor
    {
        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// Targets a color on one area chosen by ID and has no pixel field, unlike HideOnArea.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/HideColorOnArea/{AreaID}/{Color}")]
    public class HideColorOnArea
    {
        [ApiMember(Description = "Area ID", IsRequired = true)]
        public int AreaID { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// The by-name counterpart of HideColorOnArea, with StockroomName as an extra optional field.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/HideColorOnAreaByName/{AreaName}/{Color}")]
    public class HideColorOnAreaByName
    {
        [ApiMember(Description = "Area Name", IsRequired = true)]
        public string AreaName { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// Takes a start color and a stop color plus a Duration. Unlike the nullable Duration of the
    /// show requests, this Duration is a plain int bound from the route, so it is always present.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/ShowArea/{AreaID}/{ColorStart}/{ColorStop}/{Duration}")]
    public class ShowArea
    {
        [ApiMember(Description = "Area ID", IsRequired = true)]
        public int AreaID { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF) of the first pixel", IsRequired = true)]
        public string ColorStart { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF) of the last pixel", IsRequired = true)]
        public string ColorStop { get; set; }

        [ApiMember(Description = "Duration in seconds", IsRequired = true)]
        public int Duration { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// The route gives the key, the area ID, the pixel and the width. Overwrite is nullable, so a
    /// request that omits it sends null, which is a different value from an explicit false.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/SetPosition/{Key}/{AreaID}/{Pixel}/{Width}")]
    public class SetPosition
    {
        [ApiMember(Description = "Key identifying a location", IsRequired = true)]
        public string Key { get; set; }

        [ApiMember(Description = "Area ID", IsRequired = true)]
        public int AreaID { get; set; }

        [ApiMember(Description = "Pixel number on the area", IsRequired = true)]
        public int Pixel { get; set; }

        [ApiMember(Description = "Pixel width", IsRequired = true)]
        public int Width { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the position is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: overwrite existing positions defined with the same key: Yes by default", IsRequired = false)]
        public bool? Overwrite { get; set; }
    }

    /// <summary>
    /// Has the same shape as SetPosition but takes the area as a string AreaName in the route
    /// instead of a numeric AreaID.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/SetPositionOnArea/{Key}/{AreaName}/{Pixel}/{Width}")]
    public class SetPositionOnArea
    {
        [ApiMember(Description = "Key identifying a location", IsRequired = true)]
        public string Key { get; set; }

        [ApiMember(Description = "Area ID", IsRequired = true)]
        public string AreaName { get; set; }

        [ApiMember(Description = "Pixel number on the area", IsRequired = true)]
        public int Pixel { get; set; }

        [ApiMember(Description = "Pixel width", IsRequired = true)]
        public int Width { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the position is located", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: overwrite existing positions defined with the same key: Yes by default", IsRequired = false)]
        public bool? Overwrite { get; set; }
    }

    /// <summary>
    /// Only Key is in the route, and StockroomName is an optional extra.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/RemovePosition/{Key}")]
    public class RemovePosition
    {
        [ApiMember(Description = "Key identifying a location", IsRequired = true)]
        public string Key { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the position is located", IsRequired = false)]
        public string StockroomName { get; set; }

    }

    /// <summary>
    /// Has no fields and requires the admin role on top of authentication, unlike RemovePosition.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [RequiredRole("admin")]
    [Route("/RemoveAllPositions/")]
    public class RemoveAllPositions
    {
    }

    /// <summary>
    /// Takes Key plus an optional StockroomName, the same pair that RemovePosition takes.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/GetPositions/{Key}")]
    public class GetPositions
    {
        [ApiMember(Description = "Key identifying one or several locations", IsRequired = true)]
        public string Key { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where the position(s) is (are) located", IsRequired = false)]
        public string StockroomName { get; set; }
    }

    /// <summary>
    /// Has no fields and, unlike RemoveAllPositions, needs only authentication, not the admin role.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/GetAllPositions")]
    public class GetAllPositions
    {
    }

    /// <summary>
    /// Carries no Route or Authenticate attribute of its own. Show and ShowMultiple inherit these
    /// properties, so the {Color} and {Persistant} placeholders in their routes bind to fields
    /// declared here, and a change here alters both requests.
    /// </summary>
    public class ShowCommon
    {
        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "When set to false, it turns off the same color in a previous position", IsRequired = true)]
        public bool Persistant { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: duration of the show in seconds", IsRequired = false)]
        public int? Duration { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where to show the position", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }

        [ApiMember(Description = "Optional: indicates if message shall be delivered in an unreliable way (faster)", IsRequired = false)]
        public bool? Unreliable { get; set; }
    }

    /// <summary>
    /// The route binds Key and Blink from this class and Color and Persistant from ShowCommon. The
    /// other ShowCommon fields are optional extras.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/Show/{Key}/{Color}/{Blink}/{Persistant}")]
    public class Show : ShowCommon
    {
        [ApiMember(Description = "Key identifying a location", IsRequired = true)]
        public string Key { get; set; }

        [ApiMember(Description = "Blinking or not", IsRequired = true)]
        public bool Blink { get; set; }
    }

    /// <summary>
    /// Works like Show, except that Keys is a string array filled from a single path segment, so
    /// one request can name several stored locations.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/ShowMultiple/{Keys}/{Color}/{Blink}/{Persistant}")]
    public class ShowMultiple : ShowCommon
    {
        [ApiMember(Description = "Keys array identifying a location", IsRequired = true)]
        public string[] Keys { get; set; }

        [ApiMember(Description = "Blinking or not", IsRequired = true)]
        public bool Blink { get; set; }
    }

    /// <summary>
    /// Does not derive from ShowCommon. It declares its own Color, Delay, StockroomName and Owner
    /// and has no Persistant, Duration or Unreliable.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/Hide/{Key}/{Color}")]
    public class Hide
    {
        [ApiMember(Description = "Key identifying a location", IsRequired = true)]
        public string Key { get; set; }

        [ApiMember(Description = "HTML Color code (e.g. FF00FF)", IsRequired = true)]
        public string Color { get; set; }

        [ApiMember(Description = "Optional: delay the execution of the command (in seconds)", IsRequired = false)]
        public int? Delay { get; set; }

        [ApiMember(Description = "Optional: name of the stockroom where to hide the position", IsRequired = false)]
        public string StockroomName { get; set; }

        [ApiMember(Description = "Optional: name of the owner of the color/command to allow color sharing", IsRequired = false)]
        public string Owner { get; set; }
    }

    /// <summary>
    /// Has no route placeholder, so the optional StockroomName comes from the query string or body.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/GetAreas")]
    public class GetAreas
    {
        [ApiMember(Description = "Stockroom name", IsRequired = false)]
        public string StockroomName { get; set; }
    }

    /// <summary>
    /// Admin only. Name comes from the path, and StockroomName optionally from the query string or
    /// body.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/AddArea/{Name}")]
    [RequiredRole("admin")]
    public class AddArea
    {
        [ApiMember(Description = "Area name", IsRequired = true)]
        public string Name { get; set; }

        [ApiMember(Description = "Stockroom name", IsRequired = false)]
        public string StockroomName { get; set; }
    }

    /// <summary>
    /// Admin only. ID is declared as a string and taken from the path.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/RemoveArea/{ID}")]
    [RequiredRole("admin")]
    public class RemoveArea
    {
        [ApiMember(Description = "Area ID", IsRequired = true)]
        public string ID { get; set; }
    }

    /// <summary>
    /// Admin only and has no fields, so the route alone selects it.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/RemoveAllAreas/")]
    [RequiredRole("admin")]
    public class RemoveAllAreas
    {
    }

    /// <summary>
    /// Admin only. Carries one whole Area object, including its Content list of controller segments
    /// with their pixel spans, header flags and Reverse flags.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/SaveArea/{Area}")]
    [RequiredRole("admin")]
    public class SaveArea
    {
        /// <summary>
        /// Its Content segments are what Area.NumberOfPixels and Area.ComputePosition walk.
        /// </summary>
        [ApiMember(Description = "Area", IsRequired = true)]
        public Area Area { get; set; }
    }

    /// <summary>
    /// Admin only. Carries an array of Area objects in one request, each with its own Content
    /// segments.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/DefineAreas/{Areas}")]
    [RequiredRole("admin")]
    public class DefineAreas
    {
        [ApiMember(Description = "Areas", IsRequired = true)]
        public Area[] Areas { get; set; }
    }

    /// <summary>
    /// Admin only. LCAddress, PixelStart, PixelStop and Reverse match the AreaContent properties of
    /// the same names, and Area is a name string rather than an ID. Area counts a segment's span
    /// inclusively, so PixelStart 0 and PixelStop 29 cover 30 pixels, and with Reverse set the
    /// area's pixels run from PixelStop down toward PixelStart.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/AddNodeToArea/{Area}/{LCAddress}/{PixelStart}/{PixelStop}/{Index}")]
    [RequiredRole("admin")]
    public class AddNodeToArea
    {
        [ApiMember(Description = "Area name", IsRequired = true)]
        public string Area { get; set; }

        [ApiMember(Description = "LC address", IsRequired = true)]
        public string LCAddress { get; set; }

        [ApiMember(Description = "Pixel start number", IsRequired = true)]
        public int PixelStart { get; set; } // start index of the pixel (starts from 0)

        [ApiMember(Description = "Pixel stop number", IsRequired = true)]
        public int PixelStop { get; set; } // stop index of the pixel (starts from 0)

        [ApiMember(Description = "Index of node in the group", IsRequired = true)]
        public int Index { get; set; } // position of this chunk in the group
 
        [ApiMember(Description = "Optional: name of the stockroom where the area is located", IsRequired = false)]
        public string StockroomName { get; set; }

        /// <summary>
        /// Not nullable, so an omitted value binds as false and the segment maps in forward order.
        /// </summary>
        [ApiMember(Description = "Optional: reverse direction", IsRequired = false)]
        public bool Reverse { get; set; }

    }

    /// <summary>
    /// Has no fields and no RequiredRole, so any authenticated user may call it.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/CheckConnectivity")]
    public class CheckConnectivity
    {
    }

    /// <summary>
    /// The class is named GetRoles but its route is /IsAdmin, so clients call that path. It has no
    /// fields and no role requirement.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/IsAdmin")]
    public class GetRoles
    {
    }

    /// <summary>
    /// Has no fields and needs only authentication.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/GetStatus")]
    public class GetStatus
    {
    }

    /// <summary>
    /// A request with no fields that any authenticated user may make, while adding and removing
    /// stockrooms require the admin role.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/GetStockrooms")]
    public class GetStockrooms
    {
    }

    /// <summary>
    /// Admin only. Name is the single path placeholder.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/AddStockroom/{Name}")]
    [RequiredRole("admin")]
    public class AddStockroom
    {
        [ApiMember(Description = "Stockroom name", IsRequired = true)]
        public string Name { get; set; }
    }

    /// <summary>
    /// Admin only. Picks the stockroom by Name rather than by the numeric StockroomID that
    /// Stockroom carries.
    /// </summary>
    [Authenticate(HtmlRedirect = "/")]
    [Route("/RemoveStockroom/{Name}")]
    [RequiredRole("admin")]
    public class RemoveStockroom
    {
        [ApiMember(Description = "Stockroom name", IsRequired = true)]
        public string Name { get; set; }
    }
}
