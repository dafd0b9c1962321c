/*
 * Holds per-level color and alpha ranges for sprite pulsing as an asset list read by the indexer.
 * Any index below 0 or past the end falls back to the last entry, so the list must not be empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GPSColorData
{
	public Color max_color_ = Color.white;
	public Color min_color_ = Color.white;
	public float change_alpha_speed_ = 1f;
	public float max_alpha_ = 1f;
	public float min_alpha_ = 0.65f;
}

public class GPSColor : ScriptableObject
{
	public float ChangeColorSpeed = 1f;

	[SerializeField] private List<GPSColorData> _DataList = new List<GPSColorData>();


	public GPSColorData this[int index]
	{
		get
		{
			if (0 > index || _DataList.Count <= index)
				index = _DataList.Count - 1;
			return _DataList[index]; 
		}
	}
}
