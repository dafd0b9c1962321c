/*
 * Writes an object's instance fields, public and private, into bytes with a BinaryWriter in
 * declaration order, and reads them back in that order with a BinaryReader. Both directions walk
 * the same list from Fields, so bytes read back correctly only into a type whose fields are
 * unchanged since they were written.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace ObjectConvert
{
	/// <summary>
	/// objectのフィールドを宣言順にbyte[]へ変換し, byte[]から戻す.
	/// NotConvert のフィールドは飛ばし, FixedString の string はその長さ (UTF8 バイト) に詰める.
	/// </summary>
	public static class Converter
	{
		const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static byte[] ToBytes( object obj )
		{
			using( MemoryStream ms = new MemoryStream() )
			using( BinaryWriter writer = new BinaryWriter( ms ) )
			{
				foreach( FieldInfo field in Fields( obj ) )
				{
					object value = field.GetValue( obj );
					FixedStringAttribute fixed_string = (FixedStringAttribute)Attribute.GetCustomAttribute( field, typeof(FixedStringAttribute) );
					if( field.FieldType == typeof(string) && fixed_string != null )
					{
						// A fixed string takes exactly length bytes: longer UTF-8 text is cut at
						// that count, and shorter text is zero-padded; with length 8, "abc" gives
						// 3 text bytes and 5 zeros.
						byte[] text = new byte[ fixed_string.length ];
						byte[] src = Encoding.UTF8.GetBytes( (string)value ?? string.Empty );
						Buffer.BlockCopy( src, 0, text, 0, Math.Min( src.Length, text.Length ) );
						writer.Write( text );
					}
					else if( field.FieldType == typeof(string) ) { writer.Write( (string)value ?? string.Empty ); }
					else if( field.FieldType.IsEnum ) { writer.Write( Convert.ToInt64( value ) ); }
					else { writer.GetType().GetMethod( "Write", new Type[]{ field.FieldType } ).Invoke( writer, new object[]{ value } ); }
				}
				writer.Flush();
				return ms.ToArray();
			}
		}

		public static void ToObject( object obj, byte[] bytes )
		{
			using( BinaryReader reader = new BinaryReader( new MemoryStream( bytes ) ) )
			{
				foreach( FieldInfo field in Fields( obj ) )
				{
					FixedStringAttribute fixed_string = (FixedStringAttribute)Attribute.GetCustomAttribute( field, typeof(FixedStringAttribute) );
					if( field.FieldType == typeof(string) && fixed_string != null )
					{
						// Trailing zero characters are stripped here, so any text that itself
						// ended in them comes back shorter.
						field.SetValue( obj, Encoding.UTF8.GetString( reader.ReadBytes( fixed_string.length ) ).TrimEnd( '\0' ) );
					}
					else if( field.FieldType == typeof(string) ) { field.SetValue( obj, reader.ReadString() ); }
					else if( field.FieldType.IsEnum ) { field.SetValue( obj, Enum.ToObject( field.FieldType, reader.ReadInt64() ) ); }
					else { field.SetValue( obj, reader.GetType().GetMethod( "Read" + field.FieldType.Name ).Invoke( reader, null ) ); }
				}
			}
		}

		static FieldInfo[] Fields( object obj )
		{
			// Sorting by metadata token puts the fields in declaration order, since reflection
			// does not promise any order.
			FieldInfo[] fields = Array.FindAll( obj.GetType().GetFields( FIELDS ), f => !f.IsDefined( typeof(NotConvertAttribute), false ) );
			Array.Sort( fields, ( a, b ) => a.MetadataToken.CompareTo( b.MetadataToken ) );
			return fields;
		}
	}
}
