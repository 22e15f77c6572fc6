// Stand-in for the AMF serializer library that Fuel.AmfNet names: reads an AMF packet.
// AMF0 values, and AMF3 values after the AMF0 switch marker. Objects (anonymous, typed, ECMA
// arrays, AMF3 arrays with named keys) become an OrderedDictionary keyed by string, its keys in
// their order on the wire; arrays an ArrayList, AMF0 numbers and AMF3 doubles a double, AMF3
// integers an int, ByteArrays a byte[], dates a UTC DateTime.

using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;

namespace Fuel.AmfNet
{
    /// <summary>
    /// Decodes an AMF packet from the stream. DeserializeResponses reads the version, then reads
    /// and drops each header's name, flag, length and value. For each body it reads the target URI,
    /// the response URI and the length, then the value. ReadValue empties the AMF0 object, AMF3
    /// object, string and trait reference lists before each value, so an index in one body never
    /// points into another. ReadAmf0 hands off to ReadAmf3 at marker 0x11. Arrays and objects enter
    /// their list before their members are read, so a member can point back to its own container.
    /// </summary>
    public class Deserializer
    {
        private readonly Stream stream;
        private readonly List<object> amf0Objects = new List<object>();
        private readonly List<object> objects = new List<object>();
        private readonly List<string> strings = new List<string>();
        private readonly List<(string[] Names, bool Dynamic, bool External)> traits = new List<(string[], bool, bool)>();

        public Deserializer(Stream st)
        {
            stream = st;
        }

        // Bodies addressed to "<response URI>/<handler>" ("/1/onResult") become Responses;
        // the others ("Class.method", response URI "/1") become request Bodies.
        public Message DeserializeResponses()
        {
            Message msg = new Message();
            ReadU16();
            int headerCount = ReadU16();
            for (int i = 0; i < headerCount; i++)
            {
                ReadUtf(ReadU16());
                ReadByte();
                ReadU32();
                ReadValue();
            }
            int bodyCount = ReadU16();
            for (int i = 0; i < bodyCount; i++)
            {
                string target = ReadUtf(ReadU16());
                string responseUri = ReadUtf(ReadU16());
                ReadU32();
                object value = ReadValue();
                int slash = target.LastIndexOf('/');
                if (slash > 0)
                {
                    msg.Response.Add(new Response { Target = target.Substring(0, slash), CallBack = target.Substring(slash + 1), Data = value });
                }
                else
                {
                    int dot = target.LastIndexOf('.');
                    msg.Bodies.Add(new Body(target.Substring(dot + 1), dot < 0 ? "" : target.Substring(0, dot), responseUri, value));
                }
            }
            return msg;
        }

        // Each header and body value starts with empty reference tables.
        private object ReadValue()
        {
            amf0Objects.Clear();
            objects.Clear();
            strings.Clear();
            traits.Clear();
            return ReadAmf0();
        }

        private object ReadAmf0()
        {
            int marker = ReadByte();
            switch (marker)
            {
                case 0x00:
                    return ReadDouble();
                case 0x01:
                    return ReadByte() != 0;
                case 0x02:
                    return ReadUtf(ReadU16());
                case 0x03:
                    return ReadAmf0Object();
                case 0x05:
                case 0x06:
                case 0x0D:
                    return null;
                case 0x07:
                    return amf0Objects[ReadU16()];
                case 0x08:
                    ReadU32();
                    return ReadAmf0Object();
                case 0x0A:
                    ArrayList list = new ArrayList();
                    amf0Objects.Add(list);
                    for (uint n = ReadU32(); n > 0; n--)
                    {
                        list.Add(ReadAmf0());
                    }
                    return list;
                case 0x0B:
                    double ms = ReadDouble();
                    ReadU16();
                    return DateTime.UnixEpoch.AddMilliseconds(ms);
                case 0x0C:
                case 0x0F:
                    return ReadUtf((int)ReadU32());
                case 0x10:
                    ReadUtf(ReadU16());
                    return ReadAmf0Object();
                case 0x11:
                    return ReadAmf3();
                default:
                    throw new InvalidDataException("AMF0: unsupported type marker " + marker);
            }
        }

        private OrderedDictionary ReadAmf0Object()
        {
            OrderedDictionary obj = new OrderedDictionary();
            amf0Objects.Add(obj);
            for (string key = ReadUtf(ReadU16()); key.Length > 0; key = ReadUtf(ReadU16()))
            {
                obj[key] = ReadAmf0();
            }
            ReadByte();
            return obj;
        }

        private object ReadAmf3()
        {
            int marker = ReadByte();
            int header;
            switch (marker)
            {
                case 0x00:
                case 0x01:
                    return null;
                case 0x02:
                    return false;
                case 0x03:
                    return true;
                case 0x04:
                    int v = ReadU29();
                    return (v & 0x10000000) != 0 ? v - 0x20000000 : v;
                case 0x05:
                    return ReadDouble();
                case 0x06:
                    return ReadAmf3String();
                case 0x07:
                case 0x0B:
                    header = ReadU29();
                    return (header & 1) == 0 ? objects[header >> 1] : Keep(ReadUtf(header >> 1));
                case 0x08:
                    header = ReadU29();
                    return (header & 1) == 0 ? objects[header >> 1] : Keep(DateTime.UnixEpoch.AddMilliseconds(ReadDouble()));
                case 0x09:
                    return ReadAmf3Array();
                case 0x0A:
                    return ReadAmf3Object();
                case 0x0C:
                    header = ReadU29();
                    return (header & 1) == 0 ? objects[header >> 1] : Keep(ReadBytes(header >> 1));
                default:
                    throw new InvalidDataException("AMF3: unsupported type marker " + marker);
            }
        }

        private object Keep(object value)
        {
            objects.Add(value);
            return value;
        }

        private object ReadAmf3Array()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
            {
                return objects[header >> 1];
            }
            int slot = objects.Count;
            objects.Add(null);
            OrderedDictionary named = null;
            for (string key = ReadAmf3String(); key.Length > 0; key = ReadAmf3String())
            {
                named ??= new OrderedDictionary();
                named[key] = ReadAmf3();
            }
            int count = header >> 1;
            if (named == null)
            {
                ArrayList list = new ArrayList();
                objects[slot] = list;
                for (int i = 0; i < count; i++)
                {
                    list.Add(ReadAmf3());
                }
                return list;
            }
            objects[slot] = named;
            for (int i = 0; i < count; i++)
            {
                named[i.ToString(CultureInfo.InvariantCulture)] = ReadAmf3();
            }
            return named;
        }

        private object ReadAmf3Object()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
            {
                return objects[header >> 1];
            }
            (string[] Names, bool Dynamic, bool External) t;
            if ((header & 2) == 0)
            {
                t = traits[header >> 2];
            }
            else
            {
                ReadAmf3String();
                string[] names = new string[header >> 4];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = ReadAmf3String();
                }
                t = (names, (header & 8) != 0, (header & 4) != 0);
                traits.Add(t);
            }
            if (t.External)
            {
                throw new InvalidDataException("AMF3: externalizable objects are not supported");
            }
            OrderedDictionary obj = new OrderedDictionary();
            objects.Add(obj);
            foreach (string name in t.Names)
            {
                obj[name] = ReadAmf3();
            }
            if (t.Dynamic)
            {
                for (string key = ReadAmf3String(); key.Length > 0; key = ReadAmf3String())
                {
                    obj[key] = ReadAmf3();
                }
            }
            return obj;
        }

        private string ReadAmf3String()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
            {
                return strings[header >> 1];
            }
            string s = ReadUtf(header >> 1);
            if (s.Length > 0)
            {
                strings.Add(s);
            }
            return s;
        }

        private int ReadU29()
        {
            int v = 0;
            for (int i = 0; i < 3; i++)
            {
                int b = ReadByte();
                if ((b & 0x80) == 0)
                {
                    return v << 7 | b;
                }
                v = v << 7 | (b & 0x7F);
            }
            return v << 8 | ReadByte();
        }

        private int ReadByte()
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException();
            }
            return b;
        }

        private byte[] ReadBytes(int count)
        {
            byte[] bytes = new byte[count];
            stream.ReadExactly(bytes, 0, count);
            return bytes;
        }

        private string ReadUtf(int length)
        {
            return Encoding.UTF8.GetString(ReadBytes(length));
        }

        private int ReadU16()
        {
            return BinaryPrimitives.ReadUInt16BigEndian(ReadBytes(2));
        }

        private uint ReadU32()
        {
            return BinaryPrimitives.ReadUInt32BigEndian(ReadBytes(4));
        }

        private double ReadDouble()
        {
            return BinaryPrimitives.ReadDoubleBigEndian(ReadBytes(8));
        }
    }
}
