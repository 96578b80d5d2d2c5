/*
 * Request DTOs that ask the API to show a quantity of LEDs at one location or at several. The
 * route templates name Color and Persistant without declaring them here, so those values bind to
 * members inherited from ShowCommon.
 */
using ServiceStack;
using WiFiLedStackUtils;
using Core.LightControllers;
using Core;
using Core.BCCommunications;
using Core.VLX;
using WiFiLights;
using Core.GTLException;
using WiFiLightStackMessaging;

namespace GoToLightAPI
{    
    // ---- Light management
    [Authenticate(HtmlRedirect = "/")]
    [Route("/ShowQuantity/{Key}/{Color}/{Quantity}/{Persistant}")]
    public class ShowQuantity : ShowCommon
    {
        [ApiMember(Description = "Key identifying a location", IsRequired = true)]
        public string Key { get; set; }
        [ApiMember(Description = "Quantity: number of LED to show", IsRequired = true)]
        public int Quantity { get; set; }
        /// <summary>
        /// Nullable, so an omitted value stays null instead of becoming false, which leaves the
        /// default to the handler.
        /// </summary>
        [ApiMember(Description = "Optional: Force blinking", IsRequired = false)]
        public bool? ForceBlink { get; set; }
    }

    [Authenticate(HtmlRedirect = "/")]
    [Route("/ShowQuantityMultiple/{Keys}/{Color}/{Quantity}/{Persistant}")]
    public class ShowQuantityMultiple : ShowCommon
    {
        /// <summary>
        /// In a path segment the array is written as comma-separated values; for example, A1,B2
        /// gives two keys.
        /// </summary>
        [ApiMember(Description = "Keys array identifying the locations", IsRequired = true)]
        public string[] Keys { get; set; }
        [ApiMember(Description = "Quantity: number of LED to show", IsRequired = true)]        
        public int Quantity { get; set; }
        [ApiMember(Description = "Optional: Force blinking", IsRequired = false)]
        public bool? ForceBlink { get; set; }
    }    
}
