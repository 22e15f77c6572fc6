/*
 * Decoded level table: a count followed by that many entries, each holding a level number and its
 * levelExp, stored as boxed LevelInfo structs in an ArrayList. The lookups walk the entries in
 * stored order and stop at the first match, so their results depend on the order the server sends.
 */
using UnityEngine;
using System.Collections;

namespace Model
{
    /// <summary>
    /// kFS_LEVEL_DATA 数据
    /// </summary>
    public class LevelDataInfo
    {
        public SocketHeader header;

        public byte maxLevel;

        public ArrayList levels;

        public struct LevelInfo
        {
            /// <summary>
            /// 等级
            /// </summary>
            public byte level;
            /// <summary>
            /// 经验值
            /// </summary>
            public uint levelExp;
        };

        public LevelDataInfo()
        {
            levels = new ArrayList();
        }

        public static LevelDataInfo DecodeLevelDataInfo(ByteBuffer buffer)
        {
            LevelDataInfo info = new LevelDataInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            // Position right after the header, marking where the body starts.
            int bufferIndex = buffer.readIndex;
            info.maxLevel = buffer.ReadByte();

            // Each pass reads one level byte and one levelExp and adds an entry, so maxLevel 0
            // leaves the list empty.
            for (int i = 0; i < info.maxLevel; i++)
            {
                LevelInfo levelInfo;
                levelInfo = new LevelInfo();
                levelInfo.level = buffer.ReadByte();
                levelInfo.levelExp = buffer.ReadUint();
                info.levels.Add(levelInfo);
            }
            // Jumps to the body end given by bodyLen, so bytes the loop did not read are skipped
            // and the next packet starts in the right place.
            buffer.readIndex = bufferIndex + info.header.bodyLen;
            return info;
        }

        /// <summary>
        /// 总经验 -> 获取等级进度
        /// </summary>
        public float ExpSliderScaleValue(uint expValue)
        {
            uint totalExp = expValue;
            LevelInfo lastInfo;
            lastInfo = new LevelInfo();

            // Subtracts each entry's levelExp in order while the remainder covers it, then divides
            // the remainder by the first entry it cannot cover. With 100, 300, 600 and a total of
            // 150: 150 - 100 = 50, then 50 / 300 ≈ 0.167. The result is 0 when the remainder is 0
            // or every entry is covered, since lastInfo then keeps levelExp 0.
            for (int i = 0; i < levels.Count;i++ )
            {
                LevelInfo info = (LevelInfo)levels[i];
                uint needExp = info.levelExp;
                if (totalExp >= needExp)
                {
                    totalExp -= needExp;
                }
                else if (totalExp < needExp)
                {
                    lastInfo = info;
                    break;
                }
            }

            if (totalExp == 0 || lastInfo.levelExp == 0)
            {
                return 0;
            }

            //上一级的经验值
            return (float)totalExp / lastInfo.levelExp;
        }

        /// <summary>
        /// 总经验 -> 等级数据
        /// </summary>
        public LevelInfo GetPlayerLevelInfo(uint expValue)
        {
            uint totalExp = expValue;
            LevelInfo lastInfo;
            lastInfo = new LevelInfo();

            // Returns the first entry whose levelExp exceeds the experience (150 with 100, 300,
            // 600 gives the second entry); if none does, the default struct with level 0 comes
            // back.
            for (int i = 0; i < levels.Count; i++)
            {
                LevelInfo info = (LevelInfo)levels[i];
                uint needExp = info.levelExp;
                if (totalExp < needExp)
                {
                    lastInfo = info;
                    break;
                }
            }
            return lastInfo;
        }

        /// <summary>
        /// 等级 -> 等级数据
        /// </summary>
        public LevelInfo GetPlayerLevelInfoByLv(uint lv)
        {
            LevelInfo lastInfo;
            lastInfo = new LevelInfo();

            // Linear search for the first entry with the given level; an unknown level returns the
            // default struct.
            for (int i = 0; i < levels.Count; i++)
            {
                LevelInfo info = (LevelInfo)levels[i];
                if (lv == info.level)
                {
                    lastInfo = info;
                    break;
                }
            }
            return lastInfo;
        }
    }
}
