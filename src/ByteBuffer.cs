/*
 * Grows a byte list by appending and reads it forward from readIndex; each read moves readIndex
 * past the bytes taken. Numbers go through BitConverter. Strings are written as a ushort byte
 * count followed by UTF-8 bytes, while ReadString takes its length from the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Bytes of the game socket, little-endian: written by the packet builders, read by the decoders.
/// reciveSize is the count of bytes held; readIndex is where the next Read starts.
/// </summary>
public class ByteBuffer
{
    readonly List<byte> bytes = new List<byte>();

    public int readIndex;

    public ByteBuffer()
    {
    }

    public ByteBuffer(byte[] data)
    {
        bytes.AddRange(data);
    }

    public int reciveSize
    {
        get { return bytes.Count; }
    }

    public byte[] ToArray()
    {
        return bytes.ToArray();
    }

    public void WriteBytes(byte[] data)
    {
        bytes.AddRange(data);
    }

    public void WriteByte(byte value)
    {
        bytes.Add(value);
    }

    public void WriteUshort(ushort value)
    {
        WriteBytes(BitConverter.GetBytes(value));
    }

    public void WriteUint(uint value)
    {
        WriteBytes(BitConverter.GetBytes(value));
    }

    public void WriteUlong(ulong value)
    {
        WriteBytes(BitConverter.GetBytes(value));
    }

    public void WriteString(string value)
    {
        byte[] data = Encoding.UTF8.GetBytes(value ?? "");
        // The count prefix is a ushort, so it holds 0 to 65535; a null value is written as count 0
        // with no bytes.
        WriteUshort((ushort)data.Length);
        WriteBytes(data);
    }

    byte[] Read(int count)
    {
        // Every read and SkipBytes pass through here. A negative count, or one past the held
        // bytes, throws and leaves readIndex unchanged; e.g. with 10 bytes and readIndex 8,
        // Read(4) throws.
        if (count < 0 || readIndex + count > bytes.Count)
        {
            throw new IndexOutOfRangeException("ByteBuffer: read past the end");
        }
        byte[] data = bytes.GetRange(readIndex, count).ToArray();
        readIndex += count;
        return data;
    }

    public byte ReadByte()
    {
        return Read(1)[0];
    }

    public ushort ReadUshort()
    {
        return BitConverter.ToUInt16(Read(2), 0);
    }

    public uint ReadUint()
    {
        return BitConverter.ToUInt32(Read(4), 0);
    }

    public ulong ReadUlong()
    {
        return BitConverter.ToUInt64(Read(8), 0);
    }

    public string ReadString(int length)
    {
        // Trailing NUL characters are cut, so a zero-padded fixed-width field reads back as its
        // text.
        return Encoding.UTF8.GetString(Read(length)).TrimEnd('\0');
    }

    public void SkipBytes(ushort length)
    {
        Read(length);
    }
}
