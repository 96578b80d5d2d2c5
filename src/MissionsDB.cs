/*
 * Holds mission data: a Mission groups MissionDetail entries, and each entry holds a reference, a
 * quantity and the Positions where it sits. DateBegin and DateEnd are nullable, so either may be
 * unset.
 */
using System;
using System.Collections.Generic;

namespace GoToLightAPI
{
    public class Mission
    {
        public int ID { get; set;}
        public string Name { get; set; }
        public string Info { get; set; }
        public bool DeleteWhenComplete { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public string Owner { get; set; }

        public List<MissionDetail> Details { get; set; }
    }

    public class MissionDetail
    {
        public string Label { get; set; }
        public string Reference { get; set;}
        public long Quantity { get; set; }

        public List<Position> Positions { get; set; }
    }

    /// <summary>
    /// Key, AreaID, Pixel and Width hold the same values that a SetPosition request carries, and
    /// AreaLabel sits beside AreaID.
    /// </summary>
    public class Position
    {
        public int ID { get; set; }
        public string Key { get; set; }
        public int Pixel { get; set; }
        public int Width { get; set; }
        public int AreaID { get; set;}
        public string AreaLabel { get; set; }
        public string Label { get; set; }
    }
}
