/*
 * Configures one map icon from a dictionary of object parameters. It picks a sprite, draw order,
 * colour, layer and GameObject name by icon category, then applies status flags such as the new
 * marker, the importance effect and the landing-zone danger level. IconControlSetType reads the
 * "n" key as a long and casts it to a per-category enum whose name becomes the object name. A
 * second sprite name, when one is chosen, goes through IconColorSet to SpriteSet and becomes the
 * drawn sprite. AllFlagCheck and LandingZoneFlagCheck later update colour and visibility, relying
 * on drowOrder_, data_name and data_type stored earlier on the base class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IconControl : IconControlBase
{
	public int snipe_angle_;
	public float snipe_height_;

	[SerializeField]
	private List< GameObject > rayer_change_obj = new List< GameObject >();				//! マップアイコンレイヤーの変更を行うレイヤー
	[SerializeField]
	private Transform new_obj_axis_x;										//! マップアイコン回転の調整
	[SerializeField]
	protected Transform new_obj_axis_z;									//! マップアイコン回転の調整
	[SerializeField]
	private GameObject important_effect;								//! エフェクト集まりオブジェクトのキャッシュ
	[SerializeField]
	private ImportantEffect important_effect_ctrl;						//! 各エフェクトの制御
	[SerializeField]
	private MineFadeSprite mine_fade;
	[SerializeField]
	private LandingZoneEffect landing_eff_;

	/*******************************************************************************
	* 回転制御
	*******************************************************************************/
	/**
	 * アイコンの回転制御
	 * @param rot_x : X軸回転角度
	 * @param rot_z : Z軸回転角度
	 */
	public void	SetIconRotate(Vector3 rot_x, Vector3 rot_z)
	{
		// The base class turns its own pair of axes first; the extra pair here is turned only when
		// both of its transforms are assigned, so a prefab with only one of them keeps that one's
		// rotation.
		SetIconRotateBase(rot_x, rot_z);
		if (new_obj_axis_x != null && new_obj_axis_z != null)
		{
			new_obj_axis_x.localEulerAngles = rot_x;
			new_obj_axis_z.localEulerAngles = rot_z;
		}
	}
	/*******************************************************************************
	* 降下地点の色制御
	*******************************************************************************/
	public void SetLandingColor(Color color)
	{
		// Icons without a landing-zone effect ignore the colour request, which lets
		// LandingZoneFlagCheck call this on any icon.
		if (landing_eff_ != null)
		{
			landing_eff_.LandingColorSet(color);
		}
	}

	/*******************************************************************************
	* レイヤー制御
	*******************************************************************************/
	/**
	 * アイコンのレイヤーを指定したレイヤーに変更
	 * @param layer : 変更対象のレイヤー
	 */
	public void SetLayer(LayerMask layer)
	{
		// Only the objects listed in the inspector change layer; the icon's own GameObject is
		// affected only if it is in the list.
		foreach (GameObject obj in rayer_change_obj)
		{
			obj.layer = layer;
		}
	}

	/*******************************************************************************
	*	各アイコンタイプ別のコントロール・スプライト設定
	* アイコン名と描画順を指定
	*******************************************************************************/
/**
	 * 表示対象のアイコンタイプ毎の共通制御
	 * タイプ毎の個別制御の前後に実行し、共通する部分を処理する
	 * @param data : オブジェクトのパラム
	 */
	public bool[]	IconControlSetType(IDictionary data)
	{
		// Every icon gets the MapIcon layer unless a branch below swaps it; the layer is applied
		// by SetLayer after all branches, even when no sprite name is found.
		LayerMask change_layer = LayerMask.NameToLayer("MapIcon");
		string[] sprite_name= new string[2];	//! 0:アイコンの名前 1:アイコンのスプライトの名前
		// The heli branch ignores the "n" key. It only turns on sprite spinning and, when "h" is
		// "h", picks an object name, leaving slot 1 empty so no sprite or colour is applied.
		if (drowOrder_ == IconDrowOrder.kHeli)
		{
			//! ヘリのマーカーとバトルマーカー用
			RotateSprite = true;
			if (data["h"] != null && (string)data["h"] == "h")
			{
				sprite_name[0] = "marker_info_heli_battle";
			}

		}
		else if (data["n"] != null)
		{
			//! オブジェクトの名前
			long name = (long)data["n"];
			// Stored on the base so AllFlagCheck can later pick out a decoy by its name value.
			data_name = name;

			//! 描画順毎の処理
			if (drowOrder_ == IconDrowOrder.kEnemy ||
				drowOrder_ == IconDrowOrder.kDecoy ||
				drowOrder_ == IconDrowOrder.kHostage)
			{
				//! 敵系のマーカー
				EnemyIconKeyName ene_name = (EnemyIconKeyName)name;
				// Slot 0 only names the GameObject; slot 1 is the sprite actually drawn, because
				// IconColorSet passes it to SpriteSet. For example, a skulls enemy ends up named
				// "marker_ene_skulls:<id>", drawn with RadarMapIcon_Skulls and coloured by its "h"
				// value.
				sprite_name[0] = ene_name.ToString();
				if (ene_name == EnemyIconKeyName.marker_ene_skulls)
				{
					sprite_name[1] = MapIconSpriteName.RadarMapIcon_Skulls.ToString();
				}
				else if (ene_name == EnemyIconKeyName.marker_wep_decoy && drowOrder_ == IconDrowOrder.kDecoy)
				{
					// The material sprite is used only when the decoy name comes with the decoy
					// draw order; the same name under the enemy or hostage order falls through to
					// the person sprite.
					sprite_name[1] = MapIconSpriteName.RadarMapIcon_Material.ToString();
				}
				else
				{
					sprite_name[1] = MapIconSpriteName.RadarMapIcon_Person.ToString();
				}
			}
			else if (drowOrder_ == IconDrowOrder.kEmplacement)
			{
				//! ギミックアイコンの場合
				GimmickIconKeyName gimmick_name = (GimmickIconKeyName)name;
				sprite_name[0] = gimmick_name.ToString();

				//! ゴミ箱、便座の情報マーカーの調整
				if (gimmick_name == GimmickIconKeyName.marker_dustbox ||
					gimmick_name == GimmickIconKeyName.marker_toilet)
				{
					// These two markers move to the MapIconHighOnly layer instead of MapIcon.
					change_layer = LayerMask.NameToLayer("MapIconHighOnly");

					if (gimmick_name == GimmickIconKeyName.marker_dustbox)
					{
						sprite_name[1] = MapIconSpriteName.RadarMapIcon_DustBox.ToString();
					}
					else
					{
						sprite_name[1] = MapIconSpriteName.RadarMapIcon_Toilet.ToString();
					}
				}
				else if (gimmick_name == GimmickIconKeyName.marker_comm_inst ||
				gimmick_name == GimmickIconKeyName.marker_antenna ||
				gimmick_name == GimmickIconKeyName.marker_aa_radar ||
				gimmick_name == GimmickIconKeyName.marker_power ||
				gimmick_name == GimmickIconKeyName.marker_info_place_00
				)
				{
					sprite_name[1] = MapIconSpriteName.RadarMapIcon_Special.ToString();
				}
				else if (gimmick_name == GimmickIconKeyName.marker_shower)
				{
					sprite_name[1] = MapIconSpriteName.RadarMapIcon_ShowerBox.ToString();
				}
				else
				{
					sprite_name[1] = MapIconSpriteName.RadarMapIcon_Material.ToString();
				}
			}
			else if (drowOrder_ == IconDrowOrder.kVehicle)
			{
				VehicleIconKeyName vec_name = (VehicleIconKeyName)name;
				sprite_name[0] = vec_name.ToString();
				// Only type 1 gets a drawn sprite; other vehicle types are renamed but keep their
				// current sprite and colour. data_type is kept so AllFlagCheck can force type 1 to
				// the friend colour.
				if (data["t"] != null)
				{
					data_type = (long)data["t"];
					if (data_type == 1)
					{
						sprite_name[1] = MapIconSpriteName.RadarMapIcon_Weapon.ToString();
					}
				}
			}
			else if (drowOrder_ == IconDrowOrder.kCollection)
			{
				CollectionIconKeyName col_name = (CollectionIconKeyName)name;
				sprite_name[0] = col_name.ToString();
			}
			else if (drowOrder_ == IconDrowOrder.kAnimal)
			{
				AnimalIconKeyName ani_name = (AnimalIconKeyName)name;
				sprite_name[0] = ani_name.ToString();
			}
			else if (drowOrder_ == IconDrowOrder.kBuddy)
			{
				//! バディマーカー
				BuddyIconKeyName bud_name = (BuddyIconKeyName)name;
				if (bud_name == BuddyIconKeyName.marker_d_horse)
				{
					//! 馬のスプライトだけ他のものと名前が逆さまなので対応して置く
					sprite_name[0] = "marker_d-horse";
				}
				else
				{
					sprite_name[0] = bud_name.ToString();
				}
			}
			else if (drowOrder_ == IconDrowOrder.kPickble)
			{
				//! 拾えるアイテムマーカー
				if (data["t"] != null)
				{
					//! オブジェクトのタイプ
					data_type = (long)data["t"];

					//! タイプ毎に処理を分ける
					switch (data_type)
					{
						// Type 1 only names the object, while type 2 also draws the weapon sprite;
						// both replace a name value of 18 with 13 before the enum cast.
						case 1:
							//! 武器表示
							if (name == 18)
							{
								//! 名前が地雷だったら、地雷表示に変更
								name = 13;
							}
							sprite_name[0] = ((WeaponIconKeyName)name).ToString();
							break;
						case 2:
							if (name == 18)
							{
								//! 名前が地雷だったら、地雷表示に変更
								name = 13;
							}
							sprite_name[0] = ((WeaponIconKeyName)name).ToString();
							sprite_name[1] = MapIconSpriteName.RadarMapIcon_Weapon.ToString();
							break;
						// Values of 10 or more collapse to 3 before the cast. For example, t=4
						// with n=12 gives the BulletIconKeyName for 3 and the supply-drop sprite.
						case 3:
							//! 弾 mbで変更
							if (name >= 10)
							{
								name = 3;
							}
							sprite_name[0] = ((BulletIconKeyName)name).ToString();
							break;
						case 4:
							//! 弾ドロップ mbで変更
							if (name >= 10)
							{
								name = 3;
							}
							sprite_name[0] = ((BulletIconKeyName)name).ToString();
							sprite_name[1] = MapIconSpriteName.RadarMapIcon_SupplyDropPoint.ToString();
							break;
						// Cassette tapes and key items get a name only, with no drawn sprite.
						// Unknown types leave both slots empty, so the method returns two false
						// values.
						case 5:
							//! MB カセットテープ
							sprite_name[0] = ((CassetteTapeIconKeyName)name).ToString();
							break;
						case 6:
							//! S54 キーアイテム
							sprite_name[0] = ((KeyItemIconKeyName)name).ToString();
							break;
						default:
							break;
					}
				}
			}
		}

		//! Layerの変更
		SetLayer(change_layer);

		//! オブジェクトの名前
		if (sprite_name[0] != null)
		{
			// The id from the data follows a colon, so two icons of the same kind still get
			// distinct names.
			transform.gameObject.name = sprite_name[0] + ":" + (string)data["id"];
		}
		//! アイコンの色
		if (sprite_name[1] != null)
		{
			// SpriteSet also rewrites drowOrder_ and the sorting order, but with the same order
			// value, so the draw order is unchanged.
			IconColorSet(sprite_name[1], drowOrder_, data);
		}

		// A false second flag means no sprite or colour was applied here, so the icon keeps
		// whatever sprite it had before.
		return new bool[]{
			!(sprite_name[0] == null),			//! 名前 true : あり false : なし
			!(sprite_name[1] == null)			//! 色   true : あり false : なし
		};
	}

	/**
	 * アイコンのスプライトと描画順を設定
	 * @param sprite_name : アイコンのスプライト
	 * @param order : アイコンの描画順
	 * @param color : アイコンの色
	 * 描画順はenum IconDrowOrder参照
	 */
	public void SpriteSet(string sprite_name, IconDrowOrder order, Color color)
	{
		// Storing the order here keeps drowOrder_ in step with what AllFlagCheck and NewFlagCheck
		// test later.
		drowOrder_ = order;			//! アイコンの描画順変更
		// The sprite is looked up by name in the sprite's current tk2d collection.
		sprite_.spriteId = sprite_.GetSpriteIdByName(sprite_name);
		sprite_.color = color;
		// The enum's integer value is used directly as the sorting order, so the enum's ordering
		// decides which icons draw on top.
		sprite_.SortingOrder = (int)order;
	}

	/*******************************************************************************
	*	各アイコンタイプ別の色設定
	*******************************************************************************/
	/**
	 * 表示対象のアイコンタイプ毎のスプライト・描画順・色の管理
	 * @param data : オブジェクトのパラム
	 * @param sprite_name : 変更するアイコン
	 * @param order : マーカー描画順
	 */
	public void IconColorSet(string sprite_name, IconDrowOrder order, IDictionary data_)
	{
		//! タイプ別振り分け
		switch (order)
		{
			// The fixed-colour orders ignore the data. Every other order is coloured by the "h"
			// hostility code, and a missing code falls through to neutral in IconHostileColor.
			case IconDrowOrder.kIntelligence:			//! 藩主情報マーカー用
				SpriteSet(sprite_name, order, MapIconColor.TARGET_COLOR);
				break;
			// The collider disabled here is turned back on by Reset in the base class, so a reused
			// icon regains it.
			case IconDrowOrder.kBuddy_destination:		//! バディ目的地マーカー用
				//! 目的地のみ調整
				GetComponent<Collider>().enabled = false;	//! コライダーは存在しないオブジェクトのため外す
				SpriteSet(sprite_name, order, MapIconColor.FRIEND_COLOR_a);
				break;
			case IconDrowOrder.kHostage:				//! 捕虜用
				SpriteSet(sprite_name, order, MapIconColor.FRIEND_COLOR);
				break;
			case IconDrowOrder.kWeapon:					//! ScriptPropの武器に対しての処理（設置武器は除く）
				//!ゴーストブラスター全般は青色
				SpriteSet(sprite_name, order, MapIconColor.NEUTRAL_COLOR);
				break;
			case IconDrowOrder.kPractice:
				SpriteSet(sprite_name, order, MapIconColor.MB_PRACTICE_COLOR);
				break;
			default:
				SpriteSet(sprite_name, order, IconHostileColor((string)data_["h"]));
				break;
		}
	}
	// 地雷通知
	public void SetMine( bool avtive )
	{
		// Only forwards the flag; the fade itself is handled by the MineFadeSprite component.
		mine_fade.SetFade = avtive;
	}
	/*******************************************************************************
	* New表示の調整
	*******************************************************************************/
/**
	 * newアイコンの表示非表示
	 */
	public void NewIconActive( bool avtive )
	{
		// The z axis object doubles as the new marker, so hiding it also hides anything parented
		// under it.
		if ( new_obj_axis_z != null )
		{
			new_obj_axis_z.gameObject.SetActive( avtive );
		}
	}

	/// <summary>
	/// Reads the "f" bit field. Bit 1 shows the new marker, bit 4 shows the importance effect in
	/// the quest colour, and bit 2 shows it in the normal importance colour only when bit 4 is
	/// clear. For example, f=6 gives the quest colour with the new marker hidden, and f=3 shows the
	/// new marker with the normal importance colour.
	/// </summary>
	public void NewFlagCheck(IDictionary data)
	{
		//! NEW 降下地点以外
		if(data["f"] != null)
		{
			long new_flag = (long)data["f"];
			if ((new_flag & 1) != 0)
			{
				new_obj_axis_z.gameObject.SetActive(true);
			}
			else
			{
				new_obj_axis_z.gameObject.SetActive(false);
			}

			if ((new_flag & 4) != 0)
			{
				ImportantEffectActive(MapIconColor.IMPORTANT_QUEST_COLOR);	//! エフェクト初期化
			}
			else if ((new_flag & 2) != 0)
			{
				// Bit 2 also swaps an emplacement's drawn sprite to the material sprite, and this
				// method does not restore it when the bit later clears.
				if (drowOrder_ == IconDrowOrder.kEmplacement)
				{
					sprite_.spriteId = sprite_.GetSpriteIdByName(MapIconSpriteName.RadarMapIcon_Material.ToString());
				}
				ImportantEffectActive(MapIconColor.IMPORTANT_COLOR);
			}
			else
			{
				ImportantEffectDiactive();	//! エフェクト停止
			}
		}
		else
		{
			// With no "f" key, both the new marker and the effect are turned off, clearing state
			// left from a previous use of the icon.
			new_obj_axis_z.gameObject.SetActive(false);
			ImportantEffectDiactive();	//! エフェクト停止
		}
	}

	/// <summary>
	/// Landing zones use plain "new" and "sel" booleans instead of the bit field read by
	/// NewFlagCheck.
	/// </summary>
	public void LandingZoneFlagCheck(IDictionary data)
	{
		if(data["new"] != null)
		{
			//! NEWマーカーの更新
			if ((bool)data["new"])
			{
				NewIconActive(true);
			}
			else
			{
				NewIconActive(false);
			}
		}
		else
		{
			NewIconActive(false);
		}

		if(data["lv"] != null)
		{
			//! 危険度
			string dengeor_name = "marker_info_LZ_condi";
			long lv = (long)data["lv"];
			// Danger levels 0 to 2 pick a colour; any other value leaves the current landing
			// colour as it was.
			switch(lv)
			{
				case 0:
					SetLandingColor(MapIconColor.NEUTRAL_COLOR);
					break;
				case 1:
					SetLandingColor(MapIconColor.DANGER_M_COLOR);
					break;
				case 2:
					SetLandingColor(MapIconColor.DANGER_H_COLOR);
					break;
			}

			// The object is renamed only when "lv" is present, and then "n" must also be present
			// as a long, giving names such as "marker_info_LZ_condi:3".
			transform.gameObject.name = dengeor_name + ":" + (long)data["n"];
		}
		else
		{
			SetLandingColor(MapIconColor.NEUTRAL_COLOR);
		}

		// A selected landing zone hides its whole GameObject; without the "sel" key the active
		// state is left unchanged.
		if(data["sel"] != null)
		{
			//! 選択中の場合消す
			if((bool)data["sel"])
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Orders in this list keep the fixed colour set by IconColorSet, but they still go through
	/// NewFlagCheck at the end.
	/// </summary>
	public void AllFlagCheck(IDictionary data)
	{
		if(drowOrder_ == IconDrowOrder.kIntelligence ||
			drowOrder_ == IconDrowOrder.kHostage ||
			drowOrder_ == IconDrowOrder.kFobWormHole||
			drowOrder_ == IconDrowOrder.kPractice||
			drowOrder_ == IconDrowOrder.kBuddy_destination)
		{
			//! 除外対象
		}
		else
		{
			if (data["h"] != null)
			{
				// Overrides are checked in order: a type 1 vehicle is always friendly and a decoy
				// whose name value is 36 is always neutral. Only after both does the colour fall
				// back to the hostility code.
				if (drowOrder_ == IconDrowOrder.kVehicle && data_type == 1)
				{
					sprite_.color = MapIconColor.FRIEND_COLOR;
				}
				else if (drowOrder_ == IconDrowOrder.kDecoy && data_name == 36)
				{
					sprite_.color = MapIconColor.NEUTRAL_COLOR;
				}
				else
				{
					sprite_.color = IconHostileColor((string)data["h"]);
				}
			}
			if(data["af"] != null)
			{
				long throw_flag = (long)data["af"];
				// Bit 16 of "af" renames the icon as a gun camera. base.name is the same
				// GameObject name set in IconControlSetType, so this replaces that name.
				if((throw_flag & 16) != 0)
				{
					base.name = "marker_gun_camera:" + (string)data["id"];
				}
			}
		}
		NewFlagCheck(data);
	}

	/*******************************************************************************
	* 重要度エフェクトの制御
	*******************************************************************************/
	/**
	 * 重要度エフェクトを有効化する
	 * @param color : セットしたい色
	 */
	public void ImportantEffectActive(Color color)
	{
		if (important_effect != null)
		{
			// The group object is switched on first, then its controller gets the colour.
			important_effect.SetActive(true);
			important_effect_ctrl.SetColor(color);
		}
	}

	public void ImportantEffectDiactive()
	{
		if (important_effect != null)
		{
			important_effect.SetActive(false);
		}
	}

	/* 敵対の種類別色合分け */
	private Color IconHostileColor(string hostile)
	{
		// Null or any unlisted code, including a missing "h" key, falls back to the neutral
		// colour.
		switch (hostile)
		{
			case "h":		//! 敵
				return MapIconColor.ENEMY_COLOR;
			case "n":		//! 中立
				return MapIconColor.NEUTRAL_COLOR;
			case "f":		//! 味方
				return MapIconColor.FRIEND_COLOR;
			case "s":		//! 眠り
				return MapIconColor.SLEEP_COLOR;
			default:
				return MapIconColor.NEUTRAL_COLOR;
		}
	}
}
