/*
 * Builds the request packet for Christmas activity data and decodes the activity info and award
 * replies. Each decoder reads the header, then the body. It finally sets readIndex to the body
 * start plus header.bodyLen, so the buffer ends just past this message even if fewer bytes were
 * read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ChristmasActivityData
{	
	
	/// <summary>
	/// The packet is the header for command 4220, a two-byte body length and an empty body, so
	/// length is the header size plus 2 plus 0.
	/// </summary>
	public static Packet ReqActivityData()
	{
		ByteBuffer cmdBuffer = Model.SocketCode.PacketHeader (4220);
		ByteBuffer blankBody = new ByteBuffer();
		
		int length = cmdBuffer.reciveSize;
		length = length + 2;
		length = length + blankBody.reciveSize;
		
		Packet packet = new Packet(length);
		
		packet.CopyBytes(cmdBuffer);
		
		packet.CopyBytes(BitConverter.GetBytes(blankBody.reciveSize),2);
		
		packet.CopyBytes(blankBody);

		return packet;
	}
}

/// <summary>
/// One dish node: id is its 1-based order in the reply, process is a percentage, randId is the
/// 1-based dish slot, and isFinished comes from doneFlag.
/// </summary>
public class NodeInfo
{
	public int id;
	public byte process;
	public byte free;
	public byte randId;
	public bool isFinished;
}

public class ChristmasActivityAwardInfo
{	
	public Model.SocketHeader header;
	public byte type;
	public bool isBig;
	public bool isSmall;
	public ushort smallGiftID;
	public ushort bigGiftID;
	
	
}

public class ChristmasActivityInfo
{
	public Model.SocketHeader header;
	public uint activityID;
	public ulong startTime;
	public ulong endTime;
	public ushort shareTimes;
	public byte dataLen;
	public ushort doneFlag;
	public List<NodeInfo> nodeList = new List<NodeInfo>();
	
	public static ChristmasActivityInfo DecodeChristmasActivityInfo(ByteBuffer buffer)
	{
		ChristmasActivityInfo christmasActivityInfo = new ChristmasActivityInfo();
		christmasActivityInfo.header = Model.SocketDecode.DecodeHeader(buffer);
		int index = buffer.readIndex;
		
		christmasActivityInfo.activityID = buffer.ReadUint();
		
		christmasActivityInfo.startTime = buffer.ReadUlong();
		christmasActivityInfo.endTime = buffer.ReadUlong();
		christmasActivityInfo.shareTimes = buffer.ReadUshort();
		christmasActivityInfo.dataLen = buffer.ReadByte();
		
		// Each node takes three bytes: process, free and randId, in that order.
		for(int i = 0;i < christmasActivityInfo.dataLen;i++)
		{
			NodeInfo info = new NodeInfo();
			info.id = i+1;
			info.process = buffer.ReadByte();
			info.free = buffer.ReadByte();
			info.randId = buffer.ReadByte();
			christmasActivityInfo.nodeList.Add(info);
		}
		
		christmasActivityInfo.doneFlag = buffer.ReadUshort();
		// Bit i of doneFlag marks node i finished; for example, doneFlag 5 (binary 101) finishes
		// nodes 0 and 2.
		for(int i = 0;i < christmasActivityInfo.dataLen;i++)
		{  
			if((christmasActivityInfo.doneFlag & (1<<i)) != 0)
			{
				christmasActivityInfo.nodeList[i].isFinished = true;	
			}
			else
			{
				christmasActivityInfo.nodeList[i].isFinished = false;
			}
		}
		buffer.readIndex = index + christmasActivityInfo.header.bodyLen;
		return christmasActivityInfo;
	}
	
	
	public static ChristmasActivityAwardInfo DecodeChristmasActivityAward(ByteBuffer buffer)
	{
		ChristmasActivityAwardInfo christmasActivityAwardInfo = new ChristmasActivityAwardInfo();
		christmasActivityAwardInfo.header = Model.SocketDecode.DecodeHeader(buffer);
		int index = buffer.readIndex;
		
		christmasActivityAwardInfo.type = buffer.ReadByte();
		
		// Type 1 carries a small gift id and type 2 a big one. Any other type reads no id and
		// leaves both flags false.
		if(christmasActivityAwardInfo.type == 1)
		{
			christmasActivityAwardInfo.smallGiftID = buffer.ReadUshort();
			christmasActivityAwardInfo.isSmall = true;
			christmasActivityAwardInfo.isBig = false;
		}
		else if(christmasActivityAwardInfo.type == 2)
		{
			christmasActivityAwardInfo.bigGiftID = buffer.ReadUshort();
			christmasActivityAwardInfo.isBig = true;
			christmasActivityAwardInfo.isSmall = false;
		}

		buffer.readIndex = index + christmasActivityAwardInfo.header.bodyLen;
		
		return christmasActivityAwardInfo;

	}
}
