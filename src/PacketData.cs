/*
 * Holds one request's type, its payload string and an int callback together as a single packet
 * record.
 */
using System;
using UnityEngine;

public class PacketData
{
	public System.Action<int> action;
	public eReq reqType = eReq.None;
	public string data = string.Empty;

	public PacketData(eReq _reqType, System.Action<int> _action, string _data)
	{
		reqType = _reqType;
		action = _action;
		data = _data;
	}
}
