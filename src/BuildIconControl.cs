/*
 * Places a building icon on the map from a data dictionary. Reset positions it, sets its sprite
 * and language keys, builds a scaled collider beside it and spawns a name label. The label is
 * anchored through a name manager found once by object name and shared by every instance in a
 * static field. ActiveLayer moves the sprite, collider and label between icon and hidden layers.
 * OnDisable destroys the collider and label again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildIconControl : IconControlBase
{
	[SerializeField] tk2dSprite sprite;
	LocalizeTextMesh text;
	[SerializeField] Transform Text_obj_;

	public int rad_;

	[SerializeField] Transform text_anchor_;
	static MapBuildingNameManager manager_ = null;
	
	[SerializeField] GameObject Collider_;

	public string cp_name_;

	GameObject collider_obj;
	Transform text_tf;

	bool active_layer_ = true;
	public bool ActiveLayer
	{
		get{return active_layer_;}
		set{
			// Layers change only when the value differs. The setter reads collider_obj and
			// text_tf, so they must already exist.
			if(active_layer_ != value)
			{
				active_layer_ = value;
				if(active_layer_)
				{
					var ss = sprite.gameObject;
					var layer = LayerMask.NameToLayer("MapIconBuild");
					collider_obj.layer = layer;
					ss.layer = layer;
					text_tf.gameObject.layer = LayerMask.NameToLayer("MapIconBuildName");
				}
				else
				{
					var ss = sprite.gameObject;
					var layer = LayerMask.NameToLayer("MapIconNon");
					collider_obj.layer = layer;
					ss.layer = layer;
					text_tf.gameObject.layer = LayerMask.NameToLayer("MapIconNon");
				}
			}
		}
	}

	public bool Reset(IDictionary data, PositionConverter position_converter_)
	{
		var position_ = position_converter_.PositionConvert(data);

		position_.z = 0.5f;
		tf_.localPosition = position_;
		cp_name_ =  (string)data["cpName"];
		// The sprite id arrives boxed as a long, so it is unboxed as a long before narrowing to
		// int.
		var sprite_id = (int)((long)data["sprite"]);
		sprite.spriteId = sprite_id;
		text = SetTextObjct();
		text.Key = (string)data["LangId_no"];
		id_ = (string)data["LangId"];
		gameObject.name = "BUILD:"+id_;
		SetCollider(gameObject.name, (long)data["rad"]);
		// Because active_layer_ starts true, this assignment does nothing on a fresh icon.
		ActiveLayer = true;
		// Returns true only for the one checkpoint name tested here, and false for every other
		// icon.
		if(cp_name_ == "afgh_citadel_cp"){
            return true;
        }
		
		
		return false; 
	}
	void SetCollider(string set_name, long radius)
	{
		rad_ = (int)radius;
		// Any earlier collider is destroyed first, so repeated Reset calls leave exactly one.
		if(collider_obj != null){
			Object.Destroy(collider_obj);
			collider_obj = null;
		}
		collider_obj = Instantiate(Collider_) as GameObject;
		var tf = collider_obj.transform;
		tf.position = tf_.position;
		tf.parent = tf_.parent;
		collider_obj.name = set_name;
		// The scale is a quarter of the radius on x and y. For example, rad 8 gives a scale of 2,
		// 2, 0.25.
		tf.localScale = new Vector3(radius*0.25f , radius*0.25f, 0.25f);
	}
	public LocalizeTextMesh SetTextObjct()
	{
		Init();
		text_tf = Instantiate(Text_obj_) as Transform;
		text_tf.parent = manager_.transform;
		manager_.SetAnchor(text_anchor_, text_tf);
		return text_tf.GetComponent<LocalizeTextMesh>();
	}
	
	void Init()
	{
		if(manager_ == null)
		{
			manager_ = GameObject.Find("MapBuildingNameManager").GetComponent<MapBuildingNameManager>();
		}
	}

	void OnDisable()
	{
		Reset();
		if(collider_obj != null){
			Object.Destroy(collider_obj);
			collider_obj = null;
		}
		if(text_tf != null){
			text = null;
			Object.Destroy(text_tf.gameObject);
			text_tf = null;
			manager_.DeletAnchor(text_anchor_);
		}
	}
}
