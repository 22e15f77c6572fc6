/*
 * Card record with prices in money and gold, a visibility flag, amout, a base file path and four
 * size-suffixed file paths.
 */
using UnityEngine;

namespace XMLConfig
{
    public class ExpressionCard : Prop
    {
        public int amout { get; set; }
        public int sellMoney { get; set; }
        public int sellGold { get; set; }
        public int visible { get; set; }
        public string filePath { get; set; }
        public string file268x372 { get; set; }
        public string file280x480 { get; set; }
        public string file460x544 { get; set; }
        public string file200x128 { get; set; }

        public ExpressionCard()
        {
        }
    }
}
