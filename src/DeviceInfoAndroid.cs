/*
 * Reports the free space, in bytes, on the drive that holds the app's persistent data path;
 * callers reach it through one instance made on first use.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 端末情報 (保存先ストレージの空き容量)
/// </summary>
public class DeviceInfoAndroid
{
	private static DeviceInfoAndroid instance_ = null;

	public static DeviceInfoAndroid Instance()
	{
		if( instance_ == null ){
			instance_ = new DeviceInfoAndroid();
		}
		return instance_;
	}

	/// <summary>
	/// persistentDataPath のあるストレージの空き容量 (バイト)
	/// </summary>
	public long GetInternalFreeSpace()
	{
		return new DriveInfo( Path.GetFullPath( Application.persistentDataPath ) ).AvailableFreeSpace;
	}
}
