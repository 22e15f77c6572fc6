/*
 * Holds the action prompt for a turn and decodes it from a ByteBuffer; after the timer position
 * and the action type code, which amounts follow depends on that code.
 */
namespace Model {
    public class ActionValueInfo {
        public byte playerActionType;
        public uint allInValue;
        public uint raiseMinValue;
        public uint raiseMaxValue;
        public uint callValue;

        public ActionValueInfo() {
        }
    }

    public class ActionInfo {
        public byte timerNo;
        public uint autoCallMoney;

        public ActionValueInfo avInfo;

        /// <summary>
        /// avInfo is created here so DecodeActionInfo can write into it directly.
        /// </summary>
        public ActionInfo() {
            this.avInfo = new ActionValueInfo();
        }

        /// <summary>
        /// Fields not sent for an action type stay 0, e.g. a Fold record is two bytes followed by
        /// one uint callValue. WaitCall puts its amount in autoCallMoney rather than avInfo, and
        /// unlisted codes read nothing after the type byte.
        /// </summary>
        public static ActionInfo DecodeActionInfo(ByteBuffer buffer) {
            ActionInfo info = new ActionInfo();
            info.timerNo = buffer.ReadByte();
            info.avInfo.playerActionType = buffer.ReadByte();
            switch ((Config.BoardActionType)info.avInfo.playerActionType) {
                case Config.BoardActionType.kBoardActionTypeCheck:
                    info.avInfo.raiseMinValue = buffer.ReadUint();
                    info.avInfo.raiseMaxValue = buffer.ReadUint();
                    break;
                case Config.BoardActionType.kBoardActionTypeCall:
                    info.avInfo.callValue = buffer.ReadUint();
                    info.avInfo.raiseMinValue = buffer.ReadUint();
                    info.avInfo.raiseMaxValue = buffer.ReadUint();
                    break;
                case Config.BoardActionType.kBoardActionTypeFold:
                    info.avInfo.callValue = buffer.ReadUint();
                    break;
                case Config.BoardActionType.kBoardActionTypeAllin:
                    info.avInfo.callValue = buffer.ReadUint();
                    info.avInfo.allInValue = buffer.ReadUint();
                    break;
                case Config.BoardActionType.kBoardActionTypeWaitCall:
                    info.autoCallMoney = buffer.ReadUint();
                    break;
                case Config.BoardActionType.kBoardActionTypeWait:
                    break;
                case Config.BoardActionType.kBoardActionTypeNull:
                    break;
            }
            return info;
        }
    }

    public class BoardActionInfo {
        public SocketHeader header;
        public ActionInfo acInfo;
        public BoardActionInfo() {
        }
        public static BoardActionInfo DecodeBoardActionInfo(ByteBuffer buffer) {
            BoardActionInfo info = new BoardActionInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            // The body start is taken after the header; setting readIndex to that start plus
            // bodyLen afterwards skips any bytes the decoder left unread, e.g. a 6-byte Fold
            // record in a 10-byte body leaves 4 bytes skipped.
            int oldReadIndex = buffer.readIndex;
            info.acInfo = ActionInfo.DecodeActionInfo(buffer);
            buffer.readIndex = oldReadIndex + info.header.bodyLen;
            return info;
        }
    }
}
