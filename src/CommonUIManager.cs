/*
 * Declares plain data holders for map menu flags, special-kill counters, block flags and mission
 * text and images, plus CommonUIManager, a manager that switches the shared tk2d UI root, UI
 * camera and return icon on and off. SceneUIInit turns all three on and resets the icon's touch
 * state. OnStart builds an InputPauseService on the camera's tk2dUICamera, so that service stays
 * null until Common has started its managers.
 */
using UnityEngine ;
using System.Collections ;
using System.Collections.Generic ;

/// <summary>
/// MapActionMenuInfo.
/// </summary>
public class MapActionMenuInfo
{
	/// <summary>
	/// Six flags in a fixed-size array; only indexes 0 to 5 are valid.
	/// </summary>
	public bool[]	action_menu_active_ = new bool[6] ;
}

/// <summary>
/// RevengeInfo.
/// 敵を暗闇で倒すなどの特殊な倒し方を行った場合に
/// 特殊行動したか？のフラグ
/// </summary>
public class RevengeInfo
{
	public int		fulton_ ;
	public int		headshot_ ;
	public int		stealth_ ;
	public int		combat_ ;
	public int		night_ ;
	public int		long_range_ ;
}

//過去の仕様の遺産　ブロック情報
//今はあまり使用していない
public class TabBlockInfo
{
	public bool		parasite_ ;
	public bool		nuclear_ ;
	public bool		walker_ ;
}

//クエスト情報
public class MissionTaskInfo
{

	public string	text_ ;

	public int 		flag_ ;
	public int		no_ = -1 ;
}

/// <summary>
/// MissionImageInfo.
/// クエストのミッションを完了しているかどうかでどんな情報が見れるか
/// が変わるので、画像のIDとそれを見たかどうかのフラグを保持する.
/// </summary>
public class MissionImageInfo
{
	/// <summary>flag_ のビット: 左下/右上の顔写真と, それが基地スタッフ (staff_image) のものか</summary>
	public enum MissionImageKind
	{
		kStaff0 = 1,
		kStaff1 = 2,
		kStaff0Mb = 4,
		kStaff1Mb = 8,
	}

	/// <summary>
	/// Holds an OR of MissionImageKind bits; a value of 5 sets both kStaff0 and kStaff0Mb.
	/// </summary>
	public int 		flag_ ;
	
	public ulong	stf1_ ;
	public ulong	stf2_ ;
	
	public string	txt0_ ;
	public string	txt1_ ;
	
	public int		id_ = -1 ;
}

/// <summary>
/// MissionInfo.
/// クエストの詳細情報
/// </summary>
public class MissionInfo
{
	public int		langage_ ;
	public int		game_flag_ ;

	public int		mission_ ;
	public string	main_ ;
	public string	sub_ ;
	public string	info_ ;
	public string	ext_ ;
	public string	herd_info_ ;

	public int		location_ = -1 ;

	public string 	recommend_weapon_ ;
}


/// <summary>
/// CommonUIManager.
/// 画面みぎうえにあるＵＩタイプの処理
/// スキーマ等を選択した時に動作させたい処理やリターンなどをここではＵＩマネージャーが持っているのでその処理
/// </summary>
public class CommonUIManager : BaseManager
{
	[SerializeField]
	private GameObject				tk2duimanager_ ;

	[SerializeField]
	private GameObject				camera_ ;
	
	[SerializeField]
	private GameObject				_ReturnIconObj;
	[SerializeField]
	private ReturnIcon				_ReturnIcon;
	private InputPauseService		input_service ;
	
	public InputPauseService		InputPauseService	{ get { return input_service ;} }
	
	public GameObject tk2duimanager			{ get { return tk2duimanager_; } }
	public GameObject camera_obj			{ get { return camera_; } }
	public GameObject returnicon			{ get { return _ReturnIconObj ;}}
	//シーン初期化時の処理
	public void SceneUIInit()
	{
		TK2dUIMangerActive(true) ;
		CameraActive(true);
		ReturnIconActive(true) ;
		ReturnIconColActive(true);
		// SetIconTouch runs last and resets the icon's reversal to false after its touch has been
		// enabled.
		SetIconTouch() ;
		
	}

	//表示非表示
	public void TK2dUIMangerActive(bool set)
	{
		tk2duimanager_.SetActive(set);
	}
	
	public void CameraActive(bool set)
	{
		camera_.SetActive(set);
	}

	//戻るボタンの表示非表示
	public void ReturnIconActive(bool set)
	{
		_ReturnIconObj.SetActive(set);
	}
	
	public void ReturnIconColActive(bool enable)
	{
		// Turns touch on the icon off while the icon stays visible; ReturnIconActive hides the
		// whole object instead.
		_ReturnIcon.TouchEnable (enable);
	}

	//特殊な遷移などの行う場合にカットアウトで戻るアイコンをコールされた時
	//本来の処理をスキップさせるためのメソッド
	public void SetReturnFunc(IEnumerator func)
	{
		// Only stores the coroutine on the icon; when and how it runs is left to ReturnIcon.
		_ReturnIcon.on_return_before_ = func ;
	}
	
	
	//アイコンの初期タッチの指定
	public void SetIconTouch()
	{
		_ReturnIcon.SetReversal(false);
	}
	
	public override void OnStart ()
	{
		// Needs a tk2dUICamera on camera_; the InputPauseService property returns null until this
		// has run.
		input_service = new InputPauseService(camera_.GetComponent<tk2dUICamera>());	

	}
	
	private IEnumerator SetInputPause()
	{
		// Waits one frame and does nothing else.
		yield return null ;
	}
	
}
