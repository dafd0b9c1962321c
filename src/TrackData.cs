/*
 * Serializable track record linking tape and track ids, a save index and a flag.
 */
using System;

[Serializable]
public struct TrackData
{
	public string  tape_id;
	public string  track_id;
	public string  track_name;
	public string  data_name;
	public int     save_index;
	public bool    is_all;
}
