/*
 * Text record pairing textId with textContent, on top of Prop's fields.
 */
using UnityEngine;

namespace XMLConfig
{
    public class StoreTip : Prop
    {
        public int textId { get; set; }
        public string textContent { get; set; }

        public StoreTip()
        {
        }
    }
}
