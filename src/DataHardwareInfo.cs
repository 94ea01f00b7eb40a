/*
 * Serializable snapshot of the graphics device's vendor, name, memory size and version, read from
 * SystemInfo when constructed.
 */
using UnityEngine;
using System;

[Serializable]
public class DataHardwareInfo
{
	public DataHardwareInfo() {
		graphicsVendor = SystemInfo.graphicsDeviceVendor;
		graphicsHardware = SystemInfo.graphicsDeviceName;
		graphicsMemory = SystemInfo.graphicsMemorySize;
		graphicsVersion = SystemInfo.graphicsDeviceVersion;
	}

	public string graphicsVendor;
	public string graphicsHardware;
	public int graphicsMemory;
	public string graphicsVersion;
}
