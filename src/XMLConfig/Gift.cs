/*
 * Gift record with prices, visibility flags, three file paths and a per-instance selection flag.
 */
using UnityEngine;

namespace XMLConfig
{
    public class Gift : Prop
    {
        public long firstGetMoney { get; set; }
        public int subType { get; set; }
        public int days { get; set; }
        public int sellGold { get; set; }
        public int sellMoney { get; set; }
        public int visible { get; set; }
        public int mobleVisible { get; set; }
        public string filePath { get; set; }
        public string filePath2 { get; set; }
        public string filePath3 { get; set; }

        public Gift()
        {
        }

        /// <summary>
        /// True for any non-null Gift with the same id, whatever its other fields; object.Equals is
        /// not overridden, so default-equality collections still compare references.
        /// </summary>
        public bool Equals(Gift obj)
        {
            bool _isEquals = false;

            if (obj != null)
            {
                if (obj.id == this.id)
                    _isEquals = true;
            }
            return _isEquals;
        }

        /// <summary>
        /// Each Gift creates its own PropertyBool.
        /// </summary>
        public PropertyBool IsSelected = new PropertyBool();

    }
}
