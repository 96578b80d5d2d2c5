using System.Collections.Generic;
using System.Security.Cryptography;

namespace GoToLightAPI
{
    /// <summary>
    /// BC is a list of strings kept per stockroom; the shown code does not use it.
    /// </summary>
    public class Stockroom
    {
        public int StockroomID { get; set; }
        public string Name { get; set; }

        public List<string> BC { get; set; }
    }
}
