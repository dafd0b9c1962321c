/*
 * Shows a vertical column of skill or design entries built from one prefab. Init destroys any
 * previous entries and creates create_count_ hidden MissionSkill objects, each skill_space_ lower
 * than the one before. SetSkill and SetDesign fill an entry by index with a texture number and a
 * localisation key, then show it. SetActive only toggles visibility.
 */
using UnityEngine;
using System.Collections.Generic;

// ミッション スキル ウィンドウ管理
public class SkillWindow : MonoBehaviour {
	/// <summary>SkillItem.SetTexture に渡すテクスチャ番号</summary>
	enum SkillTexture {
		eSkillCombat,
		eSkillDevelop,
		eSkillBaseDev,
		eSkillSupport,
		eSkillMedical,
		eSkillSpy,
		eDevelopPart,
	}

	[SerializeField,Tooltip("スキル表示をするためのpurefabを設定してください")]
	GameObject prefab_ = null;
	[SerializeField, Tooltip("スキルオブジェクトを配置するためのオブジェクトを設定してください")]
	GameObject skill_parent_ = null;
	[SerializeField,Tooltip("スキルオブジェクトを生成する数を設定してください")]
	int create_count_ = 4;
	[SerializeField, Tooltip("配置の間隔")]
	float skill_space_ = 1.0f;

	List<MissionSkill> list_ = new List<MissionSkill>();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int create_count
	{
		get {
			return create_count_;
		}
	}

	// 初期化
	public void Init()
	{
		// 再度初期化で作成しないように、一度削除
		Delete();
		Create();
	}
	
	// スキルの設定
	public void SetSkill(int index,TPP.MB.StaffSkillId skill)
	{
		// 範囲外なら終了
		if(index < 0 || index >= list_.Count){
			return;
		}
		// スキルが設定されていない場合は、終了
		if(skill == (TPP.MB.StaffSkillId)(TPP.MB.StaffSkillId.STAFF_SKILL_ID_NONE)){
			return;
		}

		//スキルの種類からテクスチャ番号を決める
		int texture_id = 0;
		// A skill that matches none of these checks keeps texture 0, the combat icon.
		if(TPP.MB.StaffController.IsCombatSkill(skill)){
			texture_id = (int)SkillTexture.eSkillCombat;
		}
		else if(TPP.MB.StaffController.IsDevelopSkill(skill)){
			texture_id = (int)SkillTexture.eSkillDevelop;
		}
		else if(TPP.MB.StaffController.IsBaseDevSkill(skill)){
			texture_id = (int)SkillTexture.eSkillBaseDev;
		}
		else if(TPP.MB.StaffController.IsSupportSkill(skill)){
			texture_id = (int)SkillTexture.eSkillSupport;
		}
		else if(TPP.MB.StaffController.IsMedicalSkill(skill)){
			texture_id = (int)SkillTexture.eSkillMedical;
		}
		else if(TPP.MB.StaffController.IsSpySkill(skill)){
			texture_id = (int)SkillTexture.eSkillSpy;
		}

		list_[index].SetTexture(texture_id);
		list_[index].SetKey( TPP.MB.StaffController.GetSkillNameID(skill) );
		list_[index].gameObject.SetActive(true);
	}
	
	// デザインの設定
	public void SetDesign(int index,int missionId)
	{
		// 範囲外なら終了
		if(index < 0 || index >= list_.Count){
			return;
		}

		//デザインIdを下ろす
		ushort DesignId = TPP.MB.DatabaseController.GetMissionGettableDesign((ushort)missionId);
		// MaxValue means the mission has no gettable design, so the entry is left as it was.
		if(DesignId == ushort.MaxValue){
			return;
		}

		//アイコン設定情報を下ろす
		string textureName = TPP.MB.DatabaseController.GetDataBaseIconTexturePathId(DesignId);
		// An empty icon path leaves the entry unchanged. Otherwise every design uses the
		// development-part texture.
		int texture_id = (textureName == string.Empty) ? -1 : (int)SkillTexture.eDevelopPart;
		//設定がないものは終了
		if(texture_id == -1){
			return;
		}

		//名前を下ろす
		string parts_nameId = TPP.MB.DatabaseController.GetDataBaseNameLangMessageId(DesignId);
		list_[index].SetTexture(texture_id);
		list_[index].SetKey( parts_nameId );
		list_[index].gameObject.SetActive(true);
	}
	
	// 指定のインデックスを非表示に
	public void SetActive(int index,bool active) {
		// 範囲外なら終了
		if(index < 0 || index >= list_.Count){
			return;
		}

		list_[index].gameObject.SetActive(active);
	}

	// 生成
	void Create()
	{
		// Without a prefab nothing is created, and every index-checked setter then returns early.
		if (prefab_ == null) {
			return;
		}
		
		for(int i = 0;i < create_count_; i++){
			GameObject item = Instantiate(prefab_) as GameObject;
			item.name = prefab_.name + i.ToString("D2");
			item.transform.position = Vector3.zero;
			
			Vector3 pos = Vector3.zero;
			if (skill_parent_ == null) {
				item.transform.parent = transform;
				pos = transform.position;
			}
			else {
				item.transform.parent = skill_parent_.transform;
				pos = skill_parent_.transform.position;
			}
			// Positions are set in world space after parenting. For example, with spacing 1.0 the
			// third entry (i = 2) sits 2 units below the parent.
			pos.y -= ( i * skill_space_ );
			item.transform.position = pos;
			// Entries start hidden and appear only when SetSkill, SetDesign or SetActive shows
			// them.
			item.SetActive(false);
			
			MissionSkill skill = item.GetComponent<MissionSkill>();
			// MissionSkill.Init caches its SpriteAppoint and sets alpha 0.5; until it runs,
			// SetTexture does nothing.
			skill.Init();
			list_.Add(skill);
		}
	}
	
	// 削除
	void Delete()
	{
		foreach(MissionSkill item in list_){
			Destroy(item.gameObject);
		}
		list_.Clear();
	}
}
