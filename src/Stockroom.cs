using System.Collections.Generic;

namespace GoToLightAPI
{
    /// <summary>
    /// BC lists the MAC addresses of the bus controllers assigned to the stockroom.
    /// </summary>
    public class Stockroom
    {
        public int StockroomID { get; set; }
        public string Name { get; set; }

        public List<string> BC { get; set; }
    }
}
