/*
 * Base record for these config types: a byte type, an int id, a name and a description.
 */
using UnityEngine;

namespace XMLConfig
{
    public class Prop
    {
        public byte type { get; set; }

        public int id { get; set; }


        public string name { get; set; }

        public string desc { get; set; }


        public Prop()
        {
        }
    }
}
