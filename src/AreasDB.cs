/*
 * Maps a pixel index along an area to an LED controller address and a physical pixel on that
 * controller. An Area holds an ordered list of AreaContent segments, and header segments are
 * skipped both when pixels are counted and when an index is mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoToLightAPI
{
    public class Area
    {
        public int AreaID { get; set; }
        public string Label { get; set; }
        public long? StockroomID { get; set; }
        public List<AreaContent> Content { get; set; }

        /// <summary>
        /// Adds up the inclusive span of each non-header segment, so a segment from 3 to 7 adds 5
        /// pixels. A null Content gives 0.
        /// </summary>
        public int NumberOfPixels 
        { 
            get 
            {
                if (Content == null) return 0;
                int l = 0;

                foreach (var e in Content)
                {
                    if (e.IsHeader) continue;
                    l += e.PixelStop - e.PixelStart + 1;
                }

                return l;
            }
        }
        public void ComputePosition(int areaPixelIndex, out string node, out int nodePixel)
        {
            ComputePosition(areaPixelIndex, 1, out node, out nodePixel);
        }

        /// <summary>
        /// Walks Content in list order (Pos is not consulted) and keeps two running totals:
        /// previousLen, the pixels before the segment, and len, the pixels through it. The index
        /// lands in the first segment where previousLen &lt;= index &lt; len. Example: with
        /// segments 0..9 and then 5..14 reversed, index 12 falls in the second segment (area range
        /// 10..19) and maps to 14 - 2 = 12; without Reverse it would map to 12 - 10 + 5 = 7. A
        /// negative index or one past the total throws.
        /// </summary>
        public void ComputePosition(int areaPixelIndex, int width, out string node, out int nodePixel)
        {
            int len = 0;
            int previousLen = 0;
            foreach (var c in Content) 
            {
                if (c.IsHeader) continue;

                len += c.PixelStop - c.PixelStart + 1;
                if (areaPixelIndex < len && areaPixelIndex >= previousLen)
                {
                    node = c.LCAddress;
                    if (!c.Reverse) nodePixel = areaPixelIndex - previousLen + c.PixelStart;
                    else nodePixel = c.PixelStop - (areaPixelIndex - previousLen);
                    return;
                }

                previousLen = len;
            }

            throw new Exception("Pixel index is out of range in area");
        }
    }

    public class AreaContent
    {
        public int ID { get; set; }
        public string LCAddress { get; set; }
        public int PixelStart { get; set; }
        public int PixelStop { get; set; }
        public int AreaID { get; set; }
        public int Pos { get; set; }
        public bool IsHeader { get; set; }
        public bool Reverse { get; set; }
    }

}
