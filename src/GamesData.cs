using System;
using ObjectConvert;

/// <summary>
/// セーブデータ情報
/// </summary>
public class GamesData
{
	#region 
	private bool agreement_ ;
	#endregion

	/// <summary>
	/// Initializes a new instance of the <see cref="GamesData"/> class.
	/// </summary>
	public GamesData()
	{
		Initialize() ;
	}
	
	#region property
	/// <summary>
	/// Gets or sets the agreement.
	/// </summary>
	/// <value>The agreement.</value>
	public bool agreement
	{
		get { return agreement_ ; }
		set { agreement_ = value ; }
	}
	#endregion

	/// <summary>
	/// Initialize the specified self
	/// </summary>
	private void Initialize()
	{
		// Called from the constructor, so new data starts with agreement false until it is set or
		// read.
		agreement_ = false;
	}
	
	/// <summary>
	/// objectをbyte[]にして返す
	/// </summary>
	/// <returns></returns>
	public byte[] ToBytes()
	{
		return Converter.ToBytes( this ) ;
	}
	
	/// <summary>
	/// パラメータへの値のセット
    /// </summary>
    /// <param name="bytes">Buffer.</param>
	public void ReadBytes( byte[] bytes )
	{
		// Fills this existing instance in place rather than returning a new one.
		Converter.ToObject( this, bytes ) ;
	}
}
