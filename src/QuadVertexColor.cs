/*
 * Draws one rectangle as a four-vertex, two-triangle mesh that it builds itself, in the editor as
 * well as in play, coloured either with one colour or with one colour per corner. Awake makes the
 * mesh and the Colors indexer. After that, setting anchor or size rebuilds the vertices, while
 * setting color or writing through the indexer rewrites the vertex colours. multi_color_ picks the
 * colour source: the color setter clears it, and any indexed write sets it.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class QuadVertexColor : MonoBehaviour
{
	//==============================================================================
	//  Enum
	//==============================================================================
	public enum Anchor
	{
		/// <summary>
		/// The low two bits give the column (0 left, 1 center, 2 right) and the next two bits give
		/// the row (0 upper, 1 middle, 2 lower), so 3 and 7 are unused.
		/// </summary>
		kUpperLeft   = 0,
		kUpperCenter = 1,
		kUpperRight  = 2,
		
		kMiddleLeft   = 4,
		kMiddleCenter = 5,
		kMiddleRight  = 6,
		
		kLowerLeft   = 8,
		kLowerCenter = 9,
		kLowerRight  = 10,
	}
	
	//==============================================================================
	//  Class for Indexer
	//==============================================================================
	public class Colors
	{
		private QuadVertexColor target_;
		
		//	Constructor
		public Colors( QuadVertexColor target )
		{
			target_ = target;
		}
		
		//	プロパティ
		public Color32 this[int index ]
		{
			get
			{
				return target_.colors_[ index ] ;
			}
			set
			{
				// index must be 0 to 3, the length of colors_; setting the flag stops UpdateColor
				// from overwriting these values with color_.
				target_.colors_[ index ] = value;
				target_.multi_color_ = true ;
				
				target_.UpdateColor();
			}
		}
	}
	
	//==============================================================================
	//  Menber Variables
	//==============================================================================
	[SerializeField]
	private bool multi_color_ ;
	private Mesh		mesh_;
	private Colors		colors_class_ ;
	
	//	Serialize
	[SerializeField]
	private Anchor	anchor_	= Anchor.kMiddleCenter;
	[SerializeField]		//	プロパティじゃどうやっても動かないから予定を変えた
	private Vector2	size_		= new Vector2( 1, 1 );
	[SerializeField]
	private Color32 color_		= new Color32( 0xFF, 0xFF, 0xFF, 0xFF );
	/// <summary>
	/// One entry per vertex, so the array can go straight to the mesh.
	/// </summary>
	[SerializeField]
	private Color32[]	colors_		= new Color32[ 4 ];
	
	private Vector3[]	vertices_	= new Vector3[ 4 ];
	private int[]		triangles_	= new int[]{ 0, 1, 2, 3, 2, 1 };
	
	
	//==============================================================================
	//  Property
	//==============================================================================
	public Anchor	anchor
	{
		get
		{
			return anchor_ ;
		}
		
		set
		{
			anchor_ = value;
			UpdateVertices();
		}
	}

	public Vector2 size
	{
		get
		{
			return size_ ;
		}
		
		set
		{
			size_ = value;
			UpdateVertices();
		}
	}

	public Color32	color
	{
		get
		{
			return color_ ;
		}
		
		set
		{
			color_ = value;
			multi_color_ = false;
			UpdateColor();
		}
	}	

	public Colors colors
	{
		get
		{
			return colors_class_ ;
		}
	}
	
	//==============================================================================
	//  MonoBeahviour method
	//==============================================================================
	private void Awake()
	{
		colors_class_ = new Colors( this );
		
		CreateMesh();
	}
	
	void OnDestroy() 
	{
		if( mesh_ )
		{
			Destroy( mesh_ );
			mesh_ = null;
		}
		
		//配列初期化
		vertices_ = null ; 
		triangles_ = null ;
		colors_ = null ;
	}
	
	//==============================================================================
	//  Method
	//==============================================================================	

	///<summary>
	///	Meshを作成
	///</summary>
	private void CreateMesh()
	{
		MeshFilter mesh_filter = GetComponent<MeshFilter>();
		
		mesh_ = new Mesh();
		mesh_.hideFlags = HideFlags.DontSave;
		mesh_filter.mesh = mesh_;
		
		UpdateMesh();
	}
	
	///<summary>
	///	sizeからmeshを作成
	///</summary>
	public void UpdateMesh()
	{
		UpdateVertices();
		UpdateColor();
	}

	///<summary>
	///	頂点を更新
	///</summary>
	private void UpdateVertices()
	{
		if( mesh_ != null )
		{
			float x = 0, y = 0 ;
			// kLowerRight is 10: 10 & 3 gives column 2 and (10 >> 2) & 3 gives row 2, so x =
			// -width, y = 0 and the lower right corner sits on the pivot.
			int anchor_x = (int)anchor_ & 3;
			int anchor_y = ( (int)anchor_ >> 2 ) & 3; 	//3だとy部分だけしか動かないからシフトでビットを動かした
			
			//頂点用
			if( anchor_x == 2 )
			{
				x = -size_.x;
			}
			else if( anchor_x == 1 )
			{
				x = -size_.x / 2 ;
			}
			
			// Row 0 moves the whole quad below the pivot so its top edge lies on it; row 2 leaves
			// y at 0.
			if( anchor_y == 0 )
			{
				y = -size_.y;
			}
			else if( anchor_y == 1 )
			{
				y = -size_.y / 2 ;
			}

			// Vertex 0 is lower left, 1 lower right, 2 upper left and 3 upper right; triangles_
			// joins them along the 1–2 diagonal.
			vertices_[ 0 ] = new Vector3( x, y, 0 );
			vertices_[ 1 ] = new Vector3( vertices_[ 0 ].x + size_.x, vertices_[ 0 ].y, 0 );
			vertices_[ 2 ] = new Vector3( vertices_[ 0 ].x, vertices_[ 0 ].y + size_.y, 0 );
			vertices_[ 3 ] = new Vector3( vertices_[ 1 ].x, vertices_[ 2 ].y, 0 );
			
			//再生成
			mesh_.Clear();
			// Clear also drops the colours, so they are assigned again below.
			mesh_.vertices = vertices_;
			mesh_.triangles = triangles_;
			mesh_.colors32 = colors_;
		}
	}
	
	///<summary>
	///	カラーを更新
	///</summary>
	private void UpdateColor()
	{
		if( mesh_ != null )
		{
			if( !multi_color_ )
			{
				for( int i = 0 ; i < colors_.GetLength( 0 ) ; i++ )
				{
					colors_[ i ] = color_ ;
				}
			}
			mesh_.colors32 = colors_;
		}
	}
	
	//==============================================================================
	//  Static Method
	//==============================================================================

	///<summary>
	///	Quadの作成
	///</summary>
	public static QuadVertexColor AddComponent( GameObject obj )
	{
		QuadVertexColor component =  obj.AddComponent<QuadVertexColor>() ;
		// RequireComponent makes AddComponent also add the MeshFilter and MeshRenderer; if the
		// asset is missing, Resources.Load returns null and the renderer gets a null material.
		Material material = Resources.Load( "Materials/VertexColorOnly", typeof( Material ) ) as Material ;
		obj.GetComponent<Renderer>().material = material ;
		
		return component;
	}
}
