/*
 * Card record with a duration in days, a gold price, a base file path and four file paths whose
 * names carry a width-by-height suffix.
 */
using UnityEngine;

namespace XMLConfig
{
    public class ExpCard : Prop
    {
        public int days { get; set; }
        public int sellGold { get; set; }
        public string filePath { get; set; }
        public string file268x372 { get; set; }
        public string file280x480 { get; set; }
        public string file460x544 { get; set; }
        public string file200x128 { get; set; }

        public ExpCard()
        {
        }
    }
}
