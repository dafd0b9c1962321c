/*
 * Builds one mesh object per enemy route from a JSON command and keeps them as children of this
 * object. EnemyRouteUpdate serializes the command and rebuilds only when that string differs from
 * the last one, first tearing down earlier routes through RouteCrear. Each route's points are
 * converted, thinned and turned into a mesh, and the route gets its own material copies whose
 * tiling follows its length. SetRouteMaterialPhoto switches live routes between the normal and
 * photo material, and routes built later start from the same choice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class MapMeshManager : MonoBehaviour 
{
	[SerializeField]
	private PositionConverter	position_converter_ = null;		//位置情報変換
	[SerializeField]
	private RouteMeshCreater mesh_creater_ = null;
	[SerializeField]
	private GameObject Enemy_Route_Renderer_ = null;
	[SerializeField]
	private Material enemy_route_mate_ = null;
	[SerializeField]
	private Material enemy_route_photo_mate_ = null;
	private bool			photo_			= false;
	private string 			enemy_route_json;	 
	private List<RendererMove>	renderer_list	= new List<RendererMove>();
	private float rad_180 =  Mathf.PI;
	private const float base_distance = 240.0f;
	private const float base_tiling = 1.5f;
	
	public void SetRouteMaterialPhoto(bool is_photo)
	{
		photo_	= is_photo;
		foreach (RendererMove obj in renderer_list)
		{
			obj.SetPhotoMaterial	= photo_;
		}
	}
	
	//敵の経路情報を受け取る		メッシュ
	public void RouteCrear()
	{
		// Resetting the cached string makes the next EnemyRouteUpdate rebuild even when it
		// receives an identical command.
		enemy_route_json = null;
		foreach(RendererMove obj in renderer_list)
		{
			Destroy(obj.gameObject);
		}
		renderer_list.Clear();
	}
	
	public void EnemyRouteUpdate(IDictionary command)
	{
		string convert = Json.Serialize(command);
		
		if(enemy_route_json != convert)
		{
			RouteCrear();
			this.enemy_route_json = convert;
			
			if(command["data"] != null)
			{
				 //表示 箇所
				foreach(IDictionary inf in (IList)command["data"])
				{
					// Route width in mesh units: a JSON "width" of 40 gives 40 × 0.125 × 0.9 =
					// 4.5. MiniJSON yields the number as a double, so it is unboxed as double
					// first.
					float width = (float)(double)inf["width"] * 0.125f * 0.9f;
					//全描画時の素材　テクスチャ情報 名前
					string	DrawItemName = "ENEMY_ROUTE:" + (string)inf["text"];
					
					GameObject new_obj = Instantiate(Enemy_Route_Renderer_) as GameObject;
					new_obj.name = DrawItemName;
					Transform new_trans = new_obj.transform;
					new_trans.parent = transform;
					new_trans.localPosition = Vector3.zero;
					
					 
					float distance = 0;
					List<Vector3> pos_list = new List<Vector3>();
					//位置情報リストの読み取り
					Vector3 pos1 = position_converter_.PositionConvert((IDictionary)((IList)inf["pos"])[0], -45f);
					foreach (IDictionary pos_dictionary in (IList)inf["pos"])
					{
						Vector3 tmp_pos = position_converter_.PositionConvert(pos_dictionary, -45f);
						
						//メッシュ計算 最終階層
						float tmp_distance =  Mathf.Abs(Vector3.Distance(tmp_pos, pos1));
						// A point is kept only if it lies more than 0.4 × width from the last kept
						// point. While the summed distance is still zero, the first point and any
						// copies of it are kept too. With width 4.5, points nearer than 1.8 are
						// dropped, and the kept gaps add up to the route length.
						if(distance == 0 || tmp_distance > width * 0.4f)
						{
							distance += tmp_distance;
							pos1 = tmp_pos; 
							pos_list.Add (tmp_pos);
						}
					}
					
					int count = pos_list.Count;
					List<Vector3> pos_list2 = new List<Vector3>();
	
					//計算と表示情報をメッシュへ適応　ここから
					
					Vector3 prePos = pos_list[0];
					Vector3 tmpPos = prePos;
					
					// Reading index 1 needs at least two kept points.
					Vector3 nextPos = pos_list[1];
					
					float rad = mesh_creater_.GetRadian(prePos, nextPos);
					float rad_d = 0f;
					
					pos_list2.Add (tmpPos);
					
					for(int i=1; i<count; i++)
					{
						tmpPos = prePos;
						prePos = pos_list[i];

						float hypotenuse = 0f;
						if(i < count - 2)
						{
							nextPos = pos_list[i + 1];
							float rad2 = mesh_creater_.GetRadian(prePos, nextPos);
							float rad_s = (rad_180 - rad2 + rad) / 2f;
							rad = rad2;
							// rad_s is half the angle between the previous and next segment
							// directions. hypotenuse, half the width over its tangent, keeps
							// inserted points that far from either corner.
							hypotenuse = Mathf.Abs(width / Mathf.Tan(rad_s)) / 2f;
						}
						
						float div = Mathf.Abs( Vector3.Distance(prePos,tmpPos) );
						// Segments are cut into pieces of half the width, and only segments at
						// least three pieces long get extra points.
						int div_count = Mathf.FloorToInt( div / (width / 2f ));
						
						if(div_count > 2)
						{
							Vector3 dir = (tmpPos - prePos);
							Vector3 dir_nomalized = dir.normalized;
							
							for(int j = 1; j < div_count; j++)
							{
								float dis = div / div_count * j;
								if( dis > div - hypotenuse )
								{
									break;
								}
								if( dis > rad_d )
								{
									pos_list2.Add
									(
										tmpPos - dir_nomalized * dis
									);
								}
							}
						}
						rad_d = hypotenuse;
						
						pos_list2.Add (prePos);
					}
					
					Mesh mesh = mesh_creater_.Create(pos_list, width, true, distance, width * 0.4f);
			
					MeshFilter mesh_filter = new_obj.GetComponent<MeshFilter>();
					mesh_filter.mesh = mesh;
					
					RendererMove renderer_move = new_obj.GetComponent<RendererMove>();
					renderer_list.Add(renderer_move);
					// Each route gets its own copies of both materials, so its tiling does not
					// change other routes.
					renderer_move.SetMaterial((Instantiate(enemy_route_mate_) as Material),
											  (Instantiate(enemy_route_photo_mate_) as Material));
					// The texture repeats 1.5 times per 240 units, so a 480-unit route tiles 3
					// times along V.
					renderer_move.SetTiling 		= new Vector2(1.0f, base_tiling * distance / base_distance);
					renderer_move.SetPhotoMaterial	= photo_;
					
					new_obj.AddComponent<MeshCollider>();
				}
			}
		}
	}

	void OnDisable()
	{
		// Puts the shared template materials back to zero offset and the base 1.5 vertical tiling.
		Vector2 offset = Vector2.zero;
		enemy_route_photo_mate_.mainTextureOffset	= offset;
		enemy_route_mate_.mainTextureOffset			= offset;
		Vector2 scale = new Vector2(1.0f, base_tiling);
		enemy_route_photo_mate_.mainTextureScale	= scale;
		enemy_route_mate_.mainTextureScale			= scale;
	}
}
