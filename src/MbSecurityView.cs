/*
 * Shows one platform's security settings on screen: cluster icon and name, level, kill mode, staff
 * rank and count, equipment, and device counts. Setup pushes a whole MbSecurityParam through the
 * individual setters, which can also be called on their own. Open and Close use is_open_ so
 * repeated calls are ignored. The fade runs through _Anim, and UpdateAlpha is handed to it only
 * after the opening fade ends.
 */
using UnityEngine;

//----------------------------------------------------------+
/// <summary>
/// マザーベース：警備パラメータ表示用
/// </summary>
//----------------------------------------------------------+
public class MbSecurityView : MonoBehaviour
{
	[SerializeField]
	tk2dSprite _ClusterIcon;

	[SerializeField]
	LocalizeTextMesh _ClusterName;

	[SerializeField]
	TextMesh _SecLevel;

	[SerializeField]
	LocalizeTextMesh _NonKillMode;

	[SerializeField]
	tk2dBaseSprite _NonKillBG;

	[SerializeField]
	Color _NonKillColor = Color.white;

	[SerializeField]
	Color _KillColor = Color.white;

	[SerializeField]
	TextMesh _StaffRankUp;

	[SerializeField]
	TextMesh _StaffCount;

	[SerializeField]
	tk2dSprite _EquipRange;

	[SerializeField]
	TextMesh _EquipGrade;

	[SerializeField]
	TextMesh _IrSensorCount;

	[SerializeField]
	TextMesh _AntitheftCount;

	[SerializeField]
	TextMesh _CameraCount;

	[SerializeField]
	TextMesh _MineCount;

	[SerializeField]
	TextMesh _PlacementCount;

	[SerializeField]
	TextMesh _UAVCount;

	[SerializeField]
	ExListAnimation _Anim;

	[SerializeField]
	System.Collections.Generic.List<tk2dBaseSprite> _SpriteList = new System.Collections.Generic.List<tk2dBaseSprite>();

	[SerializeField]
	System.Collections.Generic.List<TextMesh> _TextList = new System.Collections.Generic.List<TextMesh>();

	/// <summary>
	/// Indexed by equip range in SetEquipRange: 0 close, 1 normal, 2 long.
	/// </summary>
	static readonly string[] RANGE_SPRITE_NAME = new string[]
	{
		"MyBases_PF_select_window_icon02",
		"MyBases_PF_select_window_icon02",
		"MyBases_PF_select_window_icon02",
	};

	/// <summary>
	/// Index 0 is the no-kill text key and index 1 the kill key.
	/// </summary>
	static readonly string[] NON_KILL_MODE_KEY = new string[]
	{
		"mb_fob_sec_nokill",
		"mb_fob_sec_kill",
	};

	/// <summary>
	/// Set by Open and cleared by Close, so each call only acts when the state actually changes.
	/// </summary>
	bool is_open_ = false;

	//----------------------------------------------------------+
	// public
	//----------------------------------------------------------+
	public void Init()
	{
		this.SetActive(false);
	}

	/// <summary>
	/// Starts fully transparent and fills the fields from an empty param, so every count shows 0
	/// and the level shows "Lv.0".
	/// </summary>
	public void Start()
	{
		this.UpdateAlpha( 0f );
		this.Setup(new MbSecurityParam(),TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND);
	}

	public void Setup(MbSecurityParam param, TPP.MB.ClusterCategory cluster)
	{
		this.SetCluster(cluster);
		this.SetLevel( param.level_ );
		this.SetNonKillMode( param.is_no_kill_mode_ );
		this.SetStaffRank( param.soldier_rank_ );
		// The staff figure counts decoys with soldiers, so 10 soldiers and 2 decoys display "12".
		this.SetStaffCount( param.soldier_ + param.decoy_ );
		this.SetEquipRange( param.equip_range_ );
		this.SetEquipGrade( param.equip_grade_ );
		this.SetIrSensorCount( param.ir_sensor_ );
		this.SetAntitheftCount( param.antitheft_ );
		this.SetCameraCount( param.camera_ );
		this.SetMineCount( param.mine_ );
		this.SetPlacementCount( param.placement_ );
		this.SetUAVCount( param.uav_ );
	}

	public void SetCluster(TPP.MB.ClusterCategory cluster)
	{
		// Icon and name both come from PlantData for the cluster; each is set only if its field is
		// assigned.
		PlantData.Data data = PlantData.GetData(cluster);
		if (null != _ClusterIcon)
		{
			_ClusterIcon.SetSprite(data.icon_name_);
		}
		if (null != _ClusterName)
		{
			_ClusterName.Key = data.name_;
		}
	}

	public void SetLevel(int level)
	{
		if( null != _SecLevel )
		{
			// Level 3 is shown as "Lv.3".
			_SecLevel.text = "Lv."+level.ToString();
		}
	}

	/// <summary>
	/// True picks NON_KILL_MODE_KEY[0] (no-kill) and false [1] (kill).
	/// </summary>
	public void SetNonKillMode( bool is_non_kill )
	{
		if( is_non_kill )
		{
			if( null != _NonKillMode )
			{
				_NonKillMode.Key = NON_KILL_MODE_KEY[0];
			}
			if( null != _NonKillBG )
			{
				// Only the RGB changes; the background's current alpha is kept, so a fade in
				// progress is not overwritten.
				Color col = _NonKillColor;
				col.a = _NonKillBG.color.a;
				_NonKillBG.color = col;
			}
		}
		else
		{
			if( null != _NonKillMode )
			{
				_NonKillMode.Key = NON_KILL_MODE_KEY[1];
			}
			if( null != _NonKillBG )
			{
				Color col = _KillColor;
				col.a = _NonKillBG.color.a;
				_NonKillBG.color = col;
			}
		}
	}

	public void SetStaffRank( TPP.MB.StaffSectionRank staff_rank )
	{
		_StaffRankUp.text = TPP.MB.Unity.StaffData.GetStaffRankNameText(staff_rank);
	}

	public void SetStaffCount( int count )
	{
		_StaffCount.text = count.ToString();
	}

	public void SetEquipRange( TPP.MB.SecuritySoldierEquipRange equip_range)
	{
		if( null == _EquipRange )
		{
			return;
		}
		string sprite_name = string.Empty;
		// Any range outside the three named cases falls to default and uses the normal-range
		// sprite at index 1.
		switch( equip_range )
		{
		case TPP.MB.SecuritySoldierEquipRange.SECURITY_SOLDIER_EQUIP_CLOSE_RANGE:
			sprite_name = RANGE_SPRITE_NAME[0];
			break;
		default:
		case TPP.MB.SecuritySoldierEquipRange.SECURITY_SOLDIER_EQUIP_NORMAL_RANGE:
			sprite_name = RANGE_SPRITE_NAME[1];
			break;
		case TPP.MB.SecuritySoldierEquipRange.SECURITY_SOLDIER_EQUIP_LONG_RANGE:
			sprite_name = RANGE_SPRITE_NAME[2];
			break;
		}
		_EquipRange.SetSprite(sprite_name);
	}

	public void SetEquipGrade( byte equip_grade )
	{
		if( null != _EquipGrade )
		{
			_EquipGrade.text = equip_grade.ToString();
		}
	}

	public void SetIrSensorCount( int count )
	{
		_IrSensorCount.text = count.ToString();
	}

	public void SetAntitheftCount( int count )
	{
		_AntitheftCount.text = count.ToString();
	}

	public void SetCameraCount( int count )
	{
		_CameraCount.text = count.ToString();
	}

	public void SetMineCount( int count )
	{
		_MineCount.text = count.ToString();
	}

	public void SetPlacementCount( int count )
	{
		_PlacementCount.text = count.ToString();
	}

	public void SetUAVCount( int count )
	{
		_UAVCount.text = count.ToString();
	}

	/// <summary>
	/// A second Open while already open does nothing. Setup(null) runs before the fade starts;
	/// OnEndFirstFade then installs UpdateAlpha.
	/// </summary>
	public void Open()
	{
		if (is_open_)
		{
			return;
		}
		is_open_ = true;
		_Anim.Setup( null );
		_Anim.Open( OnEndFirstFade, null );
	}

	/// <summary>
	/// Does nothing unless Open ran first; OnEndSecondFade passes null back to _Anim.Setup after
	/// the closing fade.
	/// </summary>
	public void Close()
	{
		if ( !is_open_ )
		{
			return;
		}
		is_open_ = false;
		_Anim.Close( OnEndSecondFade, null );
	}

	public void SetActive(bool is_active)
	{
		this.gameObject.SetActive(is_active);
	}

	void OnEndFirstFade()
	{
		_Anim.Setup( UpdateAlpha );
	}

	void OnEndSecondFade()
	{
		_Anim.Setup( null );
	}

	/// <summary>
	/// Only alpha changes, so each sprite and text keeps its own color; the two lists decide which
	/// elements fade.
	/// </summary>
	void UpdateAlpha( float val )
	{
		foreach( tk2dBaseSprite sprite in _SpriteList )
		{
			Color col = sprite.color;
			col.a = val;
			sprite.color = col;
		}
		foreach( TextMesh text in _TextList )
		{
			Color col = text.color;
			col.a = val;
			text.color = col;
		}
	}
}
