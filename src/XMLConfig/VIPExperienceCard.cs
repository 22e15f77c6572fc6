/*
 * Has the same fields as VIPCard, except the second size-suffixed path is file280x408 rather than
 * file280x480, so code reading those paths by name cannot treat the two types alike.
 */
using UnityEngine;

namespace XMLConfig
{
    public class VIPExperienceCard : Prop
    {
        public long firstGetMoney { get; set; }
        public int dayMoney { get; set; }
        public int days { get; set; }
        public int sellGold { get; set; }
        public int visible { get; set; }
        public int vipLevel { get; set; }
        public string filePath { get; set; }
        public string file268x372 { get; set; }
        public string file280x408 { get; set; }
        public string file460x544 { get; set; }
        public string file200x128 { get; set; }

        public VIPExperienceCard()
        {
            // As in VIPCard, vipLevel reads 99 until it is assigned.
            vipLevel = 99;
        }
    }
}
