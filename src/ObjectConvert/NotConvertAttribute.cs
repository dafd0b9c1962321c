using System;

namespace ObjectConvert
{
	/// <summary>
	/// セーブデータに保存しないAttribute
	/// </summary>
	[AttributeUsage( AttributeTargets.Field ) ]
	public class NotConvertAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectConvert.NotConvertAttribute"/> class.
		/// </summary>
		public NotConvertAttribute()
		{
		}
	}
}
