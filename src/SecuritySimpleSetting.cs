/*
 * Simple security menu for one cluster. It shows the cluster's current total cost and one row per
 * SimpleSecurityType level, with that level's previewed cost. Open computes both costs, then fades
 * in and enables touch. Choosing a row or tapping outside closes the menu, and close_event_
 * receives whether it was cancelled. select reports which row was chosen. SetData should come
 * before Open, since the preview uses is_nonkill_.
 */
using UnityEngine;
using System.Collections.Generic;
using TPP.MB;
/// <summary>
/// マザーベース：鎮圧警備設定UI
/// </summary>
public class SecuritySimpleSetting : MonoBehaviour
{
	[SerializeField]
	MbSecurityTouchWindow _TouchWindow;

	[SerializeField]
	SecurityWindowCommonInfo _CommonInfo;

	[SerializeField]
	List<SecuritySimpleLevel> _SimpleLevel = new List<SecuritySimpleLevel>();

	[SerializeField]
	ExListAnimation _AnimManager;

	[SerializeField]
	List<tk2dBaseSprite> _SpriteList;

	[SerializeField]
	List<TextMesh> _TextList;

	[SerializeField]
	TextMesh _Cost;

	/// <summary>
	/// Open sets this to true and only OnClick clears it, so a close from a screen tap reports a
	/// cancel.
	/// </summary>
	bool is_cancel_ = false;
	System.Action<bool> close_event_;

	/// <summary>
	/// -1 until a row is clicked; Open does not reset it, so an earlier choice remains after a
	/// cancel.
	/// </summary>
	int select_ = -1;
	public int select { get { return select_; } }

	byte equip_;
	bool is_nonkill_;

	public void SetData( byte equip, bool is_nonkill )
	{
		equip_ = equip;
		is_nonkill_ = is_nonkill;
	}

	public void Open( BaseId base_id, ClusterCategory cluster, System.Action<bool> close_event )
	{
		is_cancel_ = true;
		close_event_ = close_event;
		_TouchWindow.SetEnable( true );
		this.gameObject.SetActive( true );
		// Current cost is the sum of CalcSecurityCost over every stored platform, using each one's
		// own grade and kill mode.
		int cluster_cost = 0;
		TPP.MB.Unity.ClusterParam cluster_param = TPP.MB.Unity.SecurityParam.Get( (byte)base_id-1 ).cluster_param[ (byte)cluster ];
		for( int i = 0; i < cluster_param.sec_param.Count; ++i )
		{
			MbSecurityParam param = new MbSecurityParam()
			{
				antitheft_ = cluster_param.sec_param[ i ].antitheft,
				camera_ = cluster_param.sec_param[ i ].camera,
				decoy_ = cluster_param.sec_param[ i ].decoy,
				ir_sensor_ = cluster_param.sec_param[ i ].ir_sensor,
				mine_ = cluster_param.sec_param[ i ].mine,
				soldier_ = cluster_param.sec_param[ i ].soldier,
				uav_ = cluster_param.sec_param[ i ].uav
			};
			cluster_cost += BaseFobController.CalcSecurityCost( cluster_param.sec_param[ i ].soldier_equip_grade, cluster_param.sec_param[ i ].is_no_kill_mode, param );
		}
		_Cost.text = cluster_cost.ToString();
		_CommonInfo.Set( base_id, cluster );
		ReflectSecurity reflect_security = new ReflectSecurity();
		for( int i = 0; i < _SimpleLevel.Count; ++i )
		{
			int tmp_cost = 0;
			// Cost preview for level i: 4 platforms get limits, with true passed for platform 0,
			// and the level is applied to them.
			for( int j = 0; j < 4; ++j )
			{
				MbSecurityParam param = new MbSecurityParam()
				{
					antitheft_max_ = BaseFobController.GetSecurityPlatformAntitheftCountLimit( 0 == j, cluster ),
					camera_max_ = BaseFobController.GetSecurityPlatformCameraCountLimit( 0 == j ),
					decoy_max_ = BaseFobController.GetSecurityPlatformDecoyCountLimit( 0 == j ),
					ir_sensor_max_ = BaseFobController.GetSecurityPlatformIrSensorCountLimit( 0 == j ),
					mine_max_ = BaseFobController.GetSecurityPlatformMineCountLimit( 0 == j ),
					soldier_max_ = BaseFobController.GetSecurityPlatformSoldierCountLimit( 0 == j ),
					uav_max_ = BaseFobController.GetSecurityPlatformUavCountLimit( 0 == j )
				};

				// The row index is cast directly to SimpleSecurityType, so _SimpleLevel must
				// follow the enum order.
				reflect_security.SetSimpleParam( param, (SimpleSecurityType)i );

				// The grade comes from SetSimpleParam and the kill mode from SetData; the four
				// platform costs are summed into one figure for the row.
				tmp_cost += BaseFobController.CalcSecurityCost( param.equip_grade_, is_nonkill_, param );
			}
			_SimpleLevel[ i ].Init( tmp_cost );
			_SimpleLevel[ i ].SetActiveBG( false );

		}

		_AnimManager.Setup( null );
		// Touch on the rows stays off until OnCompleteOpen runs; OnCompleteOpenFade then hands
		// OnUpdateAlpha to the animation.
		_AnimManager.Open( OnCompleteOpenFade, OnCompleteOpen );
	}

	public void Close()
	{
		foreach( SecuritySimpleLevel touch in _SimpleLevel )
		{
			touch.TouchEnable( false );
		}
		_TouchWindow.SetEnable( false );
		_AnimManager.Close( OnCompleteCloseFade, OnCompleteClose );
	}

	/// <summary>
	/// FindIndex matches the clicked item against each row's UIItem. Clearing is_cancel_ before
	/// Close makes the callback report a choice.
	/// </summary>
	void OnClick( tk2dUIItem item )
	{
		item.GetComponent<SecuritySimpleLevel>().SetActiveBG( true );
		select_ = _SimpleLevel.FindIndex( ( SecuritySimpleLevel _s ) => { return _s.UIItem == item; } );
		is_cancel_ = false;
		this.Close();
	}

	void OnTapScreen()
	{
		// A tap outside plays the cancel sound and closes the menu, with is_cancel_ still true.
		Common.Instance().GetManager<SoundEffectService>().Play( SoundEffect.CANCEL );
		this.Close();
	}

	void OnCompleteOpen()
	{
		foreach( SecuritySimpleLevel touch in _SimpleLevel )
		{
			touch.TouchEnable( true );
		}
	}

	/// <summary>
	/// The object is deactivated first, which runs OnDisable and removes the handlers before
	/// close_event_ is called.
	/// </summary>
	void OnCompleteClose()
	{
		this.gameObject.SetActive( false );
		if( null != close_event_ )
		{
			close_event_( is_cancel_ );
		}
	}

	void OnUpdateAlpha( float a )
	{
		Color col;
		foreach( tk2dBaseSprite sprite in _SpriteList )
		{
			col = sprite.color;
			col.a = a;
			sprite.color = col;
		}
		foreach( TextMesh text in _TextList )
		{
			col = text.color;
			col.a = a;
			text.color = col;
		}
		foreach( SecuritySimpleLevel level in _SimpleLevel )
		{
			level.OnUpdateAlpha( a );
		}
	}

	void OnCompleteOpenFade()
	{
		_AnimManager.Setup( OnUpdateAlpha );
	}

	void OnCompleteCloseFade()
	{
		_AnimManager.Setup( null );
	}

	void Awake()
	{
		// Starts invisible so nothing shows before the opening fade.
		OnUpdateAlpha( 0f );
	}

	/// <summary>
	/// Handlers are added on enable and removed in OnDisable, so each activation leaves exactly one
	/// subscription per row.
	/// </summary>
	void OnEnable()
	{
		_TouchWindow.OnTapScreen = OnTapScreen;
		foreach( SecuritySimpleLevel level in _SimpleLevel )
		{
			level.SetOnClick( OnClick );
		}
	}

	void OnDisable()
	{
		_TouchWindow.OnTapScreen = null;
		foreach( SecuritySimpleLevel level in _SimpleLevel )
		{
			level.ResetOnClick( OnClick );
		}
	}
}
