/*
 * Stores, from one server response, the player's country, language and a list of per-tape flags,
 * and answers lookups on them through static methods. Set replaces all three values; each integer
 * in the response's tape_flag array becomes 32 booleans, lowest bit first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TPP
{
    namespace MB
    {
        namespace Unity
        {
            public class CassetTapeFlag
            {
                static string				country_	= string.Empty;
                static string				lang_		= string.Empty;
                /// <summary>
                /// Flag for tape n is bit n % 32 of array element n / 32.
                /// </summary>
                static List<bool>			tape_flag_ 	= new List<bool>();

                public static void Set( IDictionary response)
                {
                    // Clearing first makes each response fully replace the earlier flags instead
                    // of adding to them.
                    tape_flag_.Clear();
                    country_	= (string)response[ "country" ];
                    lang_		= (string)response[ "lang" ];

                    var arr = response[ "tape_flag" ] as IList;
                    for( int i = 0 ; i < arr.Count ; i++ )
                    {
                        for( int j = 0 ; j < sizeof( System.Int32 ) * 8 ; j++)
                        {
                            // Each element must be stored as a long for this cast; e.g. element 0
                            // equal to 5 sets flags 0 and 2 to true and flags 1 and 3 to 31 to
                            // false.
                            tape_flag_.Add( 1L == ( ( (long)arr[ i ] >> j ) & 1 ) );
                        }
                    }
					// Builds a comma-separated list of every flag, for the debug log only.
					string test = string.Empty;
					foreach(bool _t in tape_flag_)
					{
						test += _t.ToString() + ",";
					}

                    Debug.Log( "CassetTapeFlag.Set\n\tcountry_=" + country_ + "\n\tlang_=" + lang_ + "\n\ttape_flag_=" + test );
                }
				
				public static string GetLang()
				{
					return lang_;
				}
                /// <summary>
                /// 日本か
                /// </summary>
                /// <returns>true:日本 flase:日本以外</returns>
                public static bool IsJapan()
                {
                    return "jp" == country_;
                }

                public static bool GetTapeFlag(int index)
                {
                    // Indexes outside the stored flags read as false, including every index before
                    // Set has run.
                    if(0 > index || index >= tape_flag_.Count)
                    {
                        return false;
                    }
                    return tape_flag_[ index ];
                }

            }
        }
    }
}
