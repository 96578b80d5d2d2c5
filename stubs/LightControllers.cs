// Stand-in for the maker's controller libraries and the LED controllers (LCs) behind the BCs:
// it keeps in memory the lights each LC shows, and declares the namespaces the request files import.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core { }
namespace Core.BCCommunications { }
namespace Core.VLX { }
namespace Core.GTLException { }
namespace WiFiLedStackUtils { }
namespace WiFiLights { }
namespace WiFiLightStackMessaging { }

namespace Core.LightControllers
{
    public class Light
    {
        public string LCAddress { get; set; }
        public int Pixel { get; set; }
        public int Width { get; set; }
        public string Color { get; set; }
        public bool Blink { get; set; }
        public string Owner { get; set; }
    }

    public class LedControllers
    {
        readonly List<Light> lights = new List<Light>();
        readonly string[] answering;

        public LedControllers(string[] answering)
        {
            this.answering = answering ?? new string[0];
        }

        public List<Light> Status()
        {
            lock (lights) return lights.ToList();
        }

        public void Show(Light light)
        {
            lock (lights) lights.Add(light);
        }

        public void Hide(string color, string owner, string lcAddress = null, int from = int.MinValue, int to = int.MaxValue)
        {
            lock (lights) lights.RemoveAll(l => string.Equals(l.Color, color, StringComparison.OrdinalIgnoreCase) && l.Owner == owner
                && (lcAddress == null || l.LCAddress == lcAddress) && l.Pixel <= to && l.Pixel + l.Width - 1 >= from);
        }

        public void AllOff(ICollection<string> lcAddresses = null)
        {
            lock (lights) lights.RemoveAll(l => lcAddresses == null || lcAddresses.Contains(l.LCAddress));
        }

        public bool Test(string lcAddress) => answering.Contains(lcAddress);
    }
}
