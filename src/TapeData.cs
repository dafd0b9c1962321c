/*
 * Serializable tape record; CassetteTapeType ends with kMax as 3, its count.
 */
using System;

[Serializable]
public struct CassetteTapeData
{
	public string tape_id;
	public string tape_name;
	public CassetteTapeType type;
}

public enum CassetteTapeType
{
	kInfo       = 0,
	kMusic      = 1,
	kGetTape    = 2,
	kMax        = 3,
}
