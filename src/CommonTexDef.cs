/*
 * Gathers shared enums for map icon keys, radar sprites, icon draw order, map quality, texture
 * priority and map or camera modes, plus a serializable list-item struct pairing plant data with a
 * count and level. None of these types hold logic, so their integer values are the whole contract.
 * Several members get their numbers implicitly from the member before them, as the comments below
 * trace. Renumbering one member therefore shifts every implicit member that follows it.
 */
using System;
using UnityEngine;

[Serializable]
public struct BaseExListItemData {
	public PlantData.Data data_;
	public int num_;
	public int lv_;
}

/// <summary>
/// Values are distinct powers of two (1, 2, 4, 8) rather than a running count, so 3 names no
/// member.
/// </summary>
public enum BuddyIconKeyName
{
	marker_d_dog	= 1,
	marker_quiet	= 2,
	marker_d_horse	= 4,
	name_buddy_dw	= 8,
}

public enum CollectionIconKeyName
{
	marker_processed_res	= 1,
	marker_diamond_gem		= 2,
	marker_tape				= 3,
	marker_bprint			= 4,
	marker_keyitem			= 5,
	marker_emblem			= 6,
	marker_invoice			= 7,
	marker_poster			= 8,
	marker_info_moai		= 9,
}

/// <summary>
/// Backed by long; members are not declared in value order, and the last five reuse earlier values.
/// </summary>
public enum CollectionSystemTypeKeyName : long
{
	resource_c_metal	= 14,
	resource_m_metal	= 22,
	resource_p_metal	= 30,
	resource_fuel		= 38,
	resource_bio		= 46,
	plant_2000			= 100,
	plant_2001			= 101,
	plant_2002			= 102,
	plant_2003			= 103,
	plant_2004			= 104,
	plant_2005			= 105,
	plant_2006			= 106,
	plant_2007			= 107,
	marker_delivery		= 130,
	/// <summary>
	/// target is 0, which is also the default value of any uninitialised field of this enum type.
	/// </summary>
	target				= 0,
	huge_animal			= 1,
	small_animal		= 12,
	/// <summary>
	/// These aliases share values with the resource members, e.g. metal_deposit and
	/// resource_c_metal are both 14, so converting 14 back to a name may give either one.
	/// </summary>
	metal_deposit		= resource_c_metal,
	sub_soil_web		= resource_m_metal,
	process_metal		= resource_p_metal,
	crude_oil			= resource_fuel,
	biological_resource_spore = resource_bio,
}


public enum AnimalIconKeyName
{
	marker_bear		= 1,	// _KeyValue：クマ							クマ
	marker_bird		= 2,	// _KeyValue：鳥							鳥
	marker_puppy	= 3,	// _KeyValue：犬							犬
	marker_donkey	= 4,	// _KeyValue：ロバ							ロバ
	marker_goat		= 5,	// _KeyValue：ヤギ							ヤギ
	marker_horse	= 6,	// _KeyValue：馬							馬
	marker_jackal	= 7,	// _KeyValue：ジャッカル					ジャッカル
	marker_okapi	= 8,	// _KeyValue：オカピ						オカピ
	marker_sheep	= 9,	// _KeyValue：羊							羊
	marker_wolf		= 10,	// _KeyValue：狼							狼
	marker_rodent	= 11,	// _KeyValue：げっ歯類						げっ歯類
	marker_rabbit	= 12 	
											
};

public enum MapIconSpriteName
{
	RadarMapIcon_Player			= 0,
	RadarMapIcon_Person			= 1,
	RadarMapIcon_Material		= 2,
	RadarMapIcon_Heli			= 3,
	RadarMapIcon_Vehicle		= 4,
	RadarMapIcon_Rendezvous00	= 5,
	RadarMapIcon_HeliOut		= 6,
	RadarMapIcon_Snipe			= 7,
	RadarMapIcon_Landing_In		= 8,
	RadarMapIcon_Special		= 9,
	RadarMapIcon_Weapon			= 10,
	RadarMapIcon_Target			= 11,
	RadarMapIcon_Marker			= 12,
	RadarMapIcon_FOB_Enemy		= 13,
	RadarMapIcon_Sahelan		= 14,
	RadarMapIcon_Animal			= 15,
	RadarMapIcon_Buddy			= 16,
	RadarMapIcon_Crack			= 17,
	RadarMapIcon_DustBox		= 18,
	RadarMapIcon_Supply			= 19,
	RadarMapIcon_SupplyDropPoint= 20,
	RadarMapIcon_Toilet			= 21,
	RadarMapIcon_Container		= 22,
	RadarMapIcon_Footprints		= 23,
	RadarMapIcon_CaptureCage	= 24,
	RadarMapIcon_ShowerBox		= 25,
	RadarMapIcon_Wormhole		= 26,
	RadarMapIcon_Practice		= 27,
	RadarMapIcon_Mine			= 28,
	RadarMapIcon_Skulls			= 29,
	RadarMapIcon_Herb_			= 30,		// 特効薬
	RadarMapIcon_Delivery		= 31,
	RadarMapIcon_Resouses_CM	= 32,
	RadarMapIcon_Resouses_MM	= 33,
	RadarMapIcon_Resouses_PM	= 34,
	RadarMapIcon_Resouses_FR	= 35,
	RadarMapIcon_Resouses_BR	= 36
}

#region KeyItemIconDef
public enum KeyItemIconKeyName
{
	marker_keyitem = 1
}
#endregion

#region PlayerInfoIcon
public enum PlayerIconKeyName
{
	marker_info_player = 0,
	/// <summary>
	/// Takes 1 implicitly from the 0 before it; kMe and kNavigation then fill 2 and 3, and
	/// marker_chara_eli holds 4.
	/// </summary>
	marker_ene_dd,
	marker_chara_eli = 4,
	kMe = 2,
	kNavigation = 3,
}
#endregion

#region VehicleIconDef
public enum VehicleIconKeyName
{
	marker_info_vehicle_4wd 	= 1,
	marker_info_truck			= 2,
	marker_info_APC				= 3,
	marker_info_tank			= 4
}
#endregion

#region iconDrowOrder
public enum IconDrowOrder{
	kNon = -1,
	kDefaultArea,
	kIntelligenceCircle,
	/// <summary>
	/// Numbering jumps from 1 to 72 here, and each following member counts up by one, so kDefault
	/// is 74 and kMarker is 106.
	/// </summary>
	kFootPrint = 72,
	kBuild,
	kDefault,
	kBuddy_destination,
	kHerb,
	kRendezvous,
	kDecoy,
	kFobEnemy,
	kEnemy,
	kAnimal,
	kUav,
	kCamera,
	kFobWormHole,
	kEmplacement,
	kVehicle,
	kWalkerGear,
	kSahelan,
	kIntelligence,
	kHostage,
	kCaptureCage,
	kCbox,
	kPickble,
	kMine,
	kCollection,
	kSpecial,
	kCrack,
	kTarget_Unim,
	kWeapon,
	kPractice,
	kLastdead,
	kBuddy,
	kHeli,
	kPlayer,
	kTarget_Im,
	kMarker,
	/// <summary>
	/// kMax is 107, one above kMarker, not the number of members.
	/// </summary>
	kMax
}
#endregion

#region MapCommonDef
public enum MapQualityType{
	/// <summary>
	/// kMax is 3, the count of the three quality levels before it.
	/// </summary>
	kHigh,kMedium,kLow,kMax
}

public enum TexPriorityKind
{
	TEX_PRIORITY_CONNECT_PARTS = -7,	//	PartsもしくはConnectorのTEXUV
	/// <summary>
	/// Implicit values follow the -7 above: DEFAULT is -6 and DIVISION is -5, then BRIDGE jumps to
	/// -1, leaving -4 to -2 unused.
	/// </summary>
	TEX_PRIORITY_DEFAULT,				//	それ以外
	TEX_PRIORITY_DIVISION,				//	隣接プラットフォーム分の細切れ専用
	TEX_PRIORITY_BRIDGE= -1,			//	橋脚連絡Bridgeのみ
	TEX_PRIORITY_MAX=0,				// 内部計算用　設定値としては使用しない

}

public enum MotherBaseMapCommonData{
	MAP_PHASE_MYBASE_LIST_MODE
}
#endregion



#region map 部分 

/// <summary>AreaStatus.map_quality__name_footer の添字</summary>
public enum MapQualityKind
{
	QUALITY_HIGH,
	QUALITY_NORMAL,
	QUALITY_LOW
}

/// <summary>スケルトンUIのトグル番号 (SkeletonIcon の Icon_List_ の並び)</summary>
public enum skeletonIconKind
{
	takeMyTime,
	Player_Chase_Change,
	Map_Change,
	quiet
}

/// <summary>MapIconManage.icon_position_heli_and_quiet の添字</summary>
public enum ICON_ORDER
{
	HELI,
	QUIET
}

public enum MapAreaType
{
	kQubaBase,
	kAfgh,
	kMafr,
	kFlyk,
	kMyBase,
	/// <summary>
	/// kNon sits between areas as 5, so kAHDS becomes 6.
	/// </summary>
	kNon,
	kAHDS
}

public enum MapType
{
	kPhoto,
	kHeight,
	kPhotoMulti
}

public enum RadarMapType
{
	kNormal,
	kAreat,
	kDeath,
	kPhoto,
	kEnd,
	/// <summary>
	/// kMax aliases kEnd, so both are 4.
	/// </summary>
	kMax = kEnd
}

public enum HeatMapType
{
	alert,
	death
}

public enum CameraMaskType
{
	kSnipe = -4,
	kQuiet = -3,
	kLanding = -2,
	/// <summary>
	/// kDemo and kNon take -1 and 0 implicitly after kLanding's -2.
	/// </summary>
	kDemo,
	kNon
}

/// <summary>
/// Explicit thresholds of 3, 5 and 7, ascending from kLow to kHigh.
/// </summary>
public enum AnimalTrailRankBorder
{
	kLow = 3,
	kMedium = 5,
	kHigh = 7,
}

public enum AnimalTrailDepth
{
	kA,
	kB,
	kC,
}

#endregion
