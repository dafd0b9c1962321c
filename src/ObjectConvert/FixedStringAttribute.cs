using System;

namespace ObjectConvert
{
	/// <summary>
	/// stringを固定長の配列で取る
	/// </summary>
	[AttributeUsage( AttributeTargets.Field ) ]
	public class FixedStringAttribute : Attribute
	{
		/// <summary>
		/// STRINGの固定長
		/// </summary>
		private int length_ ;

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectConvert.FixedStringAttribute"/> class.
		/// </summary>
		/// <param name="length">Length.</param>
		public FixedStringAttribute( int length )
		{
			// Stored as given with no range check, so zero or negative lengths are accepted here.
			length_ = length ;
		}

		/// <summary>
		/// Gets the length.
		/// </summary>
		/// <value>The length.</value>
		public int length
		{
			get { return length_ ; }
		}

	}
}
