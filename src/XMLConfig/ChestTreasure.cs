/*
 * Treasure entry linked to a chest by chestId, using plain fields rather than properties.
 */
using UnityEngine;

namespace XMLConfig
{
    public class ChestTreasure : Prop
    {
        public int chestId;
        public int objectType;
        public int tId;
        public int amount;

        public ChestTreasure()
        {
        }

        public override string ToString()
        {
            // Yields, for example, "[ChestTreasure][chestid:3][type:1][tid:7][amount:50]"; the
            // Prop fields are left out.
            return string.Format("[ChestTreasure][chestid:{0}][type:{1}][tid:{2}][amount:{3}]", chestId, objectType, tId, amount);
        }

    }
}
