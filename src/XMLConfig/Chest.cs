/*
 * Chest record adding a gold price, a visibility flag and a file path to Prop.
 */
using UnityEngine;

namespace XMLConfig
{
    public class Chest : Prop
    {
        public int sellGold { get; set; }
        public int visible { get; set; }
        public string filePath { get; set; }

        public Chest()
        {
        }
    }
}
