// Stand-in for the AMF serializer library that Fuel.AmfNet names: writes an AMF packet.
// Requests are written as AMF0 (the arguments as a strict array; a byte[] goes through the
// AMF3 switch marker as a ByteArray); responses carry their data as an AMF3 value. An object's
// keys go in the order that its dictionary lists them: as they were put, for an OrderedDictionary.

using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Fuel.AmfNet
{
    /// <summary>
    /// Encodes a Message into the stream. Each request body and each response is first written to
    /// its own MemoryStream, so its byte length is known before its body entry is written. The
    /// version field is written after all values, because amf3Used is set only while they are
    /// written: 3 if any AMF3 value went out, else 0. No header is written, and no reference tables
    /// are kept, so every string, object, array and date is written inline. Only values of integer
    /// types up to Int32 that fit the 29-bit signed range become AMF3 integers; other numbers go
    /// out as doubles.
    /// </summary>
    public class Serializer
    {
        private readonly MemoryStream stream;
        private bool amf3Used;

        public Serializer(MemoryStream stream)
        {
            this.stream = stream;
        }

        public void SerializeBodies(Message msg)
        {
            List<(string Target, string ResponseUri, byte[] Value)> parts = new List<(string, string, byte[])>();
            foreach (Body body in msg.Bodies)
            {
                IList args = body.Param is IList list && !(body.Param is byte[]) ? list : body.Param == null ? new object[0] : new object[] { body.Param };
                MemoryStream value = new MemoryStream();
                WriteAmf0(value, args);
                parts.Add((body.MethodType + "." + body.Method, body.Target, value.ToArray()));
            }
            foreach (Response response in msg.Response)
            {
                MemoryStream value = new MemoryStream();
                value.WriteByte(0x11);
                amf3Used = true;
                WriteAmf3(value, response.Data);
                parts.Add((response.Target + "/" + response.CallBack, "null", value.ToArray()));
            }
            WriteU16(stream, amf3Used ? 3 : 0);
            WriteU16(stream, 0);
            WriteU16(stream, parts.Count);
            foreach ((string target, string responseUri, byte[] value) in parts)
            {
                WriteUtf(stream, target);
                WriteUtf(stream, responseUri);
                WriteU32(stream, (uint)value.Length);
                stream.Write(value, 0, value.Length);
            }
        }

        public void Close()
        {
            stream.Flush();
        }

        private void WriteAmf0(Stream s, object v)
        {
            switch (v)
            {
                case null:
                    s.WriteByte(0x05);
                    break;
                case bool b:
                    s.WriteByte(0x01);
                    s.WriteByte(b ? (byte)1 : (byte)0);
                    break;
                case string str:
                    byte[] utf = Encoding.UTF8.GetBytes(str);
                    if (utf.Length > 0xFFFF)
                    {
                        s.WriteByte(0x0C);
                        WriteU32(s, (uint)utf.Length);
                    }
                    else
                    {
                        s.WriteByte(0x02);
                        WriteU16(s, utf.Length);
                    }
                    s.Write(utf, 0, utf.Length);
                    break;
                case DateTime date:
                    s.WriteByte(0x0B);
                    WriteDouble(s, ToMilliseconds(date));
                    WriteU16(s, 0);
                    break;
                case byte[] bytes:
                    s.WriteByte(0x11);
                    amf3Used = true;
                    WriteAmf3(s, bytes);
                    break;
                case IDictionary dict:
                    s.WriteByte(0x03);
                    foreach (DictionaryEntry entry in dict)
                    {
                        WriteUtf(s, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                        WriteAmf0(s, entry.Value);
                    }
                    WriteU16(s, 0);
                    s.WriteByte(0x09);
                    break;
                case IList list:
                    s.WriteByte(0x0A);
                    WriteU32(s, (uint)list.Count);
                    foreach (object item in list)
                    {
                        WriteAmf0(s, item);
                    }
                    break;
                default:
                    s.WriteByte(0x00);
                    WriteDouble(s, ToNumber(v));
                    break;
            }
        }

        private void WriteAmf3(Stream s, object v)
        {
            switch (v)
            {
                case null:
                    s.WriteByte(0x01);
                    break;
                case bool b:
                    s.WriteByte(b ? (byte)0x03 : (byte)0x02);
                    break;
                case string str:
                    s.WriteByte(0x06);
                    WriteAmf3String(s, str);
                    break;
                case DateTime date:
                    s.WriteByte(0x08);
                    WriteU29(s, 1);
                    WriteDouble(s, ToMilliseconds(date));
                    break;
                case byte[] bytes:
                    s.WriteByte(0x0C);
                    WriteU29(s, bytes.Length << 1 | 1);
                    s.Write(bytes, 0, bytes.Length);
                    break;
                case IDictionary dict:
                    // An anonymous dynamic object: inline, inline traits, dynamic, no sealed members, class "".
                    s.WriteByte(0x0A);
                    WriteU29(s, 0x0B);
                    WriteAmf3String(s, "");
                    foreach (DictionaryEntry entry in dict)
                    {
                        WriteAmf3String(s, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                        WriteAmf3(s, entry.Value);
                    }
                    WriteAmf3String(s, "");
                    break;
                case IList list:
                    s.WriteByte(0x09);
                    WriteU29(s, list.Count << 1 | 1);
                    WriteAmf3String(s, "");
                    foreach (object item in list)
                    {
                        WriteAmf3(s, item);
                    }
                    break;
                default:
                    TypeCode code = Convert.GetTypeCode(v);
                    if (code >= TypeCode.SByte && code <= TypeCode.Int32 && v is IConvertible c)
                    {
                        int n = c.ToInt32(CultureInfo.InvariantCulture);
                        if (n >= -0x10000000 && n <= 0x0FFFFFFF)
                        {
                            s.WriteByte(0x04);
                            WriteU29(s, n & 0x1FFFFFFF);
                            break;
                        }
                    }
                    s.WriteByte(0x05);
                    WriteDouble(s, ToNumber(v));
                    break;
            }
        }

        private static double ToNumber(object v)
        {
            TypeCode code = Convert.GetTypeCode(v);
            if (code < TypeCode.SByte || code > TypeCode.Decimal)
            {
                throw new NotSupportedException("AMF: cannot write a " + v.GetType().FullName);
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        private static double ToMilliseconds(DateTime date)
        {
            return (date.ToUniversalTime() - DateTime.UnixEpoch).TotalMilliseconds;
        }

        private static void WriteAmf3String(Stream s, string str)
        {
            byte[] utf = Encoding.UTF8.GetBytes(str);
            WriteU29(s, utf.Length << 1 | 1);
            s.Write(utf, 0, utf.Length);
        }

        private static void WriteU29(Stream s, int v)
        {
            if (v < 0x80)
            {
                s.WriteByte((byte)v);
            }
            else if (v < 0x4000)
            {
                s.WriteByte((byte)(v >> 7 | 0x80));
                s.WriteByte((byte)(v & 0x7F));
            }
            else if (v < 0x200000)
            {
                s.WriteByte((byte)(v >> 14 | 0x80));
                s.WriteByte((byte)(v >> 7 & 0x7F | 0x80));
                s.WriteByte((byte)(v & 0x7F));
            }
            else
            {
                s.WriteByte((byte)(v >> 22 | 0x80));
                s.WriteByte((byte)(v >> 15 & 0x7F | 0x80));
                s.WriteByte((byte)(v >> 8 & 0x7F | 0x80));
                s.WriteByte((byte)v);
            }
        }

        private static void WriteUtf(Stream s, string str)
        {
            byte[] utf = Encoding.UTF8.GetBytes(str ?? "");
            WriteU16(s, utf.Length);
            s.Write(utf, 0, utf.Length);
        }

        private static void WriteU16(Stream s, int v)
        {
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }

        private static void WriteU32(Stream s, uint v)
        {
            Span<byte> b = stackalloc byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(b, v);
            s.Write(b);
        }

        private static void WriteDouble(Stream s, double v)
        {
            Span<byte> b = stackalloc byte[8];
            BinaryPrimitives.WriteDoubleBigEndian(b, v);
            s.Write(b);
        }
    }
}
