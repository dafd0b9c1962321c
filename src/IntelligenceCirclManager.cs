/*
 * Rebuilds the area circles on the map from a server command. Each update despawns every circle
 * back to the pool, then spawns one per entry in the command's data list. Each circle is parented
 * under a shared zero point, then named, positioned, scaled and rotated. Init must run first to
 * supply the icon manager and the SpawnPool on this object. The kept list lets later scale changes
 * and clears reach every live circle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class IntelligenceCirclManager : MonoBehaviour {
	[SerializeField] private GameObject Inteli_Cercle_;					//ゲーム生成用アイコン

	public List<IconControl> InteliCircleList{
		get { return inteli_circle_list; }
	}

	// インテリCircleアイコン
	private IconManager icone_manager_;
	private SpawnPool map_Pool;	
	private List<IconControl> inteli_circle_list = new List<IconControl>();

	private float intelligence_rad;
	private GameObject inteli_circle_zeropoint;

	public void InteligenceCircleScaleSet(float scale){
		// Uses the radius from the last update that had data; scale 2 with intelligence_rad 5
		// gives (10, 10, 1).
		Vector3 scale_ = new Vector3(scale * intelligence_rad, scale * intelligence_rad, 1.0f);
		foreach(IconControl inteli_icon in inteli_circle_list){
			inteli_icon.tf_.localScale = scale_;
		}
	}

	public void IntelligenceCirclCrear(){
		foreach(IconControl inteli_icon in inteli_circle_list){
			map_Pool.Despawn(inteli_icon.tf_);
		}
		inteli_circle_list.Clear();
	}

	///<summary>
	///マップ上インテリジェンス迷彩エリア 
	///なにもコマンド送られていない時は、このエリア内に
	///いない＝暗殺可能。いる＝暗殺不可能			
	///Message:MGO-483 @date 2014/08/08			
	///</summary>
	public void IntelligenceCircleUpdate( IDictionary command, PositionConverter position_converter_, float scale, Vector3 set_angle_x, Vector3 set_angle_z){
	// Clearing comes first, so a command whose data is null leaves no circles and keeps the
	// previous radius.
	IntelligenceCirclCrear();

    if(command["data"] != null)
    {
        // The unboxing cast needs "rad" boxed as a double; a rad of 40 yields 5.
        intelligence_rad = (float)((double)command["rad"]) * 0.125f;

        int i = 0;
        foreach(IDictionary json_ in ((IList)command["data"])){
          // The zero point is requested only on the first entry and then reused by every later
          // circle.
          if(inteli_circle_zeropoint == null){
            inteli_circle_zeropoint = icone_manager_.ZeroPointSet("inteli_circle");
          }
          GameObject obj_ = map_Pool.Spawn(Inteli_Cercle_.transform).gameObject;
          IconControl I_icon_control_ = obj_.GetComponent<IconControl>();
          I_icon_control_.Reset();
          I_icon_control_.tf_.parent = inteli_circle_zeropoint.transform;
          // The index suffix gives each spawned circle a distinct name, for example
          // "marker_info_enemyArea:0".
          obj_.name = IconKeyName.inteli_circle_name + ":" + i;
          inteli_circle_list.Add(I_icon_control_);
          I_icon_control_.NewIconActive((bool)json_["new"]);
          I_icon_control_.tf_.localPosition = position_converter_.PositionConvert(json_);
          Vector3 scale_ = new Vector3(scale * intelligence_rad, scale * intelligence_rad, 1.0f);
          I_icon_control_.tf_.localScale = scale_;
          I_icon_control_.SetIconRotate(set_angle_x, set_angle_z);

          i++;
        }
	  }
	}

	public void Init(IconManager icone_manager){
		icone_manager_ = icone_manager;
		map_Pool = GetComponent<SpawnPool>();
	}
}
