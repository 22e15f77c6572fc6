/*
 * Receives each decoded socket message as a protocol id plus a parsed struct, logs the id in
 * hexadecimal, and routes it by id to other singletons. Only two ids are forwarded: the error-code
 * id 0x4000 goes to SocketErrorManager, and 0x4009 is handed to
 * RoomEventSystem.SendGameBeginEvent. Every other listed id, and any id that is not listed,
 * returns after the log line with no further effect. The struct arrives as a plain object and is
 * passed on without being inspected or cast here.
 */
using UnityEngine;
using System;

public class DataCenter : Singleton<DataCenter>
{
    public DataCenter()
    {

    }
    
    public void Init()
    {
    }

    ///<summary>
    /// 通信数据解析完后通知此类
    /// cmd 表示协议ID
    /// objectStruct  用于接收解析好的协议结构体
    ///</summary>
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct )
    {
        // Convert.ToString with base 16 prints the id as lowercase hex with no prefix or padding,
        // so 0x4009 logs as "cmd:4009" and 0x40AB as "cmd:40ab".
        Log.PrintLog("cmd:" + Convert.ToString(cmd, 16));
        // Case order does not affect a switch. Ids 0x403D and 0x409A share one label, and a cmd
        // that is not listed reaches default, which, like the empty cases, ends the call without
        // action.
        switch (cmd)
        {
            //错误码
            case 0x4000:
                //用消息转发，传给 socketErrorManager
                Singleton<SocketErrorManager>.Instance.SocketDataDecodeCompleted(cmd,objectStruct);
                break;
            case 0x4002:
                break;
            case 0x4006:
                break;
            case 0x4007:
                break;
            case 0x4009:
                // Only the parsed struct is forwarded. SendGameBeginEvent is called with the
                // object alone, without the cmd.
                Singleton<RoomEventSystem>.Instance.SendGameBeginEvent(objectStruct);
                break;
            case 0x400B:
                break;
            case 0x400C:
                break;
            case 0x400D:
                break;
            case 0x400E:
                break;
            case 0x400F:
                break;
            case 0x4011:
                break;
            case 0x4012:
                break;
            case 0x4013:
                break;
            case 0x4014:
                break;
            case 0x4015:
                break;
            case 0x4016:
                break;
            case 0x401D:
                break;
            case 0x4020:
                break;
            case 0x4021:
                break;
            case 0x4022:
                break;
            case 0x4027:
                break;
            case 0x4028:
                break;
            case 0x402A:
                break;
            case 0x402C:
                break;
            case 0x402E:
                break;
            case 0x402F:
                break;
            case 0x4030:
                break;
            case 0x4035:
                break;
            case 0x4036:
                break;
            case 0x4037:
                break;
            case 0x403C:
                break;
            case 0x403D:
            case 0x409A:
                break;
            case 0x4042:
                break;
            case 0x4047:
                break;
            case 0x4055:
                break;
            case 0x405A:
                break;
            case 0x4064:
                break;
            case 0x4065:
                break;
            case 0x4066:
                break;
            case 0x4067:
                break;
            case 0x406F:
                break;
            case 0x4071:
                break;
            case 0x4082:
                break;
            case 0x40A2:
                break;
            case 0x40A1:
                break;
            case 0x40AB:
                break;
            case 0x40A6:
                break;
            case 0x40B4:
                break;
            case 0x40C3:
                break;
            case 0x6002:
                break;
            case 0x6004:
                break;
            case 0x6005:
                break;
            case 0x6007:
                break;
            case 0x6008:
                break;
            case 0x407D:
                break;
            case 0x407E:
                break;
            case 0x409E:
                break;
            case 0x40C7:
                break;
            case 0x4031:
                break;
            case 0x4032:
                break;
            case 0x4033:
                break;
            case 0x404D:
                break;
            case 0x404E:
                break;
            case 0x404F:
                break;
            case 0x4050:
                break;
            case 0x4051:
                break;
            case 0x4052:
                break;
            case 0x4053:
                break;
            case 0x4054:
                break;
            case 0x4098:
                break;
            case 0x409B:
                break;
            case 0x40B5:
                break;
            case 0x40B6:
                break;
            case 0x40BB:
                break;
            case 0x40BC:
                break;
            case 0x40BD:
                break;
            case 0x40B3:
                break;
            case 0x40CB:
                break;
            case 0x40CC:
                break;
            case 0x40CD:
                break;
            case 0x40D4:
                break;
            case 0x40D5:
                break;
            case 0x406E:
                break;
            default:
                break;
        }
    }
}
