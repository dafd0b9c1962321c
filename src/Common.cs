/*
 * Keeps one persistent Common object that builds the shared service managers from Resources
 * prefabs, starts them, forwards its own Update and quit callbacks to each, and hands them out by
 * exact type. The first Common to wake registers itself, survives scene loads and runs Initialize;
 * later copies destroy themselves. Instance() spawns the _Common prefab when none exists yet.
 * Managers are parented under this object, so they persist with it, and they receive OnStart,
 * OnUpdate and OnExit in the order they were added.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 全部引っ掛ける管理クラスの立ち上げと管理.
/// </summary>
//各マネージャーの生成、保持、開放(シーン移動の度に行う)
public class Common : MonoBehaviour
{
	//各マネージャー
	private SaveManager				save_manager_;
	/// <summary>
	/// Filled by TPPSetting.Load() at the start of Initialize, before any manager is created.
	/// </summary>
	private TPPSetting				setting_ ;

	private NetworkUserData			network_user_data_ ;
	//サーバーとの名目的なこと
	private string					host_name_ ;
	
	//ぶっちゃけ、COMMONを多用しなきゃならない事態は回避し給え
	private List<BaseManager>		manager_list_ = new List<BaseManager>();

	/// <summary>
	/// Set by the first Awake and never cleared here; Instance() and the duplicate check in Awake
	/// both read it.
	/// </summary>
	private static Common instance_ = null;

	//セーブ系のデータ
	public GamesData gamedata			{ get { return save_manager_.gamedata; } }

	public TPPSetting setting			{ get { return setting_; } }

	/// <summary>
	/// プレイヤーのTPPで使用するサーバー上の名前
	/// </summary>
	public string HostName
	{
		get{ return host_name_ ; }
		set{ host_name_ = value ; }
	}
	
	public static NetworkUserData NetworkUserData
	{
		// Goes through Instance(), so reading it can spawn Common; the value stays null until
		// Initialize has run every manager's OnStart.
		get{ return Common.Instance().network_user_data_ ; }
	}

	//画面をフェードアウトしてないときやローディング中のロード以外のフラグ
	public bool is_ready
	{
		get
		{
			// Both managers are looked up on every read; the result is true only when neither a
			// fade nor a level load is in progress.
			FadeManager fad_m = GetManager<FadeManager>();
			
			if(fad_m.is_busy)
			{
				return false;
			}
			
			LoadLevelManager ld_m = GetManager<LoadLevelManager>();
	
			if(ld_m.is_level_loading)
			{
				return false;
			}
			return true;
		}
	}
	
	//画面遷移などでマネージャーを引いて使用する為の処理
	public T GetManager<T>() where T : BaseManager
	{
		// Compares exact runtime types, so a subclass is not found through its base type and
		// GetManager<BaseManager>() returns null; the first match in creation order wins and an
		// absent type gives null.
		System.Type t = typeof(T);
	
		for (int i = 0; i < manager_list_.Count; i++)
		{
			if (t == manager_list_[i].GetType())
			{
				return (manager_list_[i] as T);
			}
		}
	
		return null;
	}
	//共通して使用するクラスの初期化

	private void Initialize()
	{
		//自分のtransformを取得しておく
		Transform common_transform = this.transform;
		
		//設定データをロード
		setting_ = TPPSetting.Load();
		
		//ロードレベル管理クラス
		manager_list_.Add(CreateManager("Prefabs/Service/LoadLevelManager", common_transform).GetComponent<LoadLevelManager>());
		
		//セーブマネージャ
		manager_list_.Add(CreateManager("Prefabs/Service/SaveManager", common_transform).GetComponent<SaveManager>());
		// Must follow the SaveManager Add above, since GetManager only sees managers already in
		// the list; gamedata reads through this field.
		save_manager_ = GetManager<SaveManager>();

		//フェード管理クラス
		manager_list_.Add(CreateManager("Prefabs/Service/FadeManager", common_transform).GetComponent<FadeManager>());

		//ジャイロ管理
		manager_list_.Add(CreateManager("Prefabs/Service/GyroManager", common_transform).GetComponent<GyroManager>());

		//文字列管理
		manager_list_.Add(CreateManager("Prefabs/Service/TextManager", common_transform).GetComponent<TextManager>());

		//UI管理
		manager_list_.Add(CreateManager("Prefabs/Service/CommonUIManager", common_transform).GetComponent<CommonUIManager>());

		//ダイアログマネージャ
		manager_list_.Add(CreateManager("Prefabs/Service/DialogManager", common_transform).GetComponent<DialogManager>());
		
		//スキームのマネージャ
		manager_list_.Add(CreateManager("Prefabs/Service/SchemeManager", common_transform).GetComponent<SchemeManager>());

		//アセットバンドルマネージャ
		manager_list_.Add(CreateManager("Prefabs/Service/AssetBundleLoadManager", common_transform).GetComponent<CommonAssetBundleLoadManager>());
		
		manager_list_.Add(CreateManager("Prefabs/Service/SoundEffectService", common_transform).GetComponent<SoundEffectService>());

		manager_list_.Add(CreateManager("Prefabs/Service/StencilManager", common_transform).GetComponent<StencilManager>());	

		//motherbaseManager
		manager_list_.Add(CreateManager("Prefabs/MotherBaseSystemManager", common_transform).GetComponent<MotherBaseSystemManager>());

		//インジケーターマネージャ
		manager_list_.Add(CreateManager("Prefabs/Service/IndicatorManager", common_transform).GetComponent<IndicatorManager>());
	
		//WebView
		manager_list_.Add(CreateManager("Prefabs/Service/WebViewManager", common_transform).GetComponent<WebViewManager>());

		manager_list_.Add(CreateManager("Prefabs/Service/CompanionManager", common_transform).GetComponent<CompanionManager>());

		//ロード画面の開始、終了時の処理
		GetManager<LoadLevelManager>().start_load_actions_ += OnBeforeLevelLoad ;
		// The same two handlers are removed again in OnApplicationQuit.
		GetManager<LoadLevelManager>().success_loaded_actions_ += OnAfterLevelLoad ;

		//メモリ管理部分
		System.GC.Collect();
		// Collects garbage and unloads unreferenced assets once all manager prefabs are
		// instantiated, before any manager starts.
		Resources.UnloadUnusedAssets();

		//マネージャ開始処理をここで行う
		foreach(BaseManager manager in manager_list_)
		{
			// OnStart runs only after every manager exists, so a manager can look up any other
			// through GetManager during its start.
			manager.OnStart();
		}

		//ネットワークユーザーのインスタンスを作成する
		network_user_data_ = new NetworkUserData() ;
	}

	//マネージャーを生成
	private GameObject CreateManager(string path, Transform parent)
	{
		// Loads the prefab from a Resources path, renames the instance to the prefab name so it
		// loses Unity's (Clone) suffix, and parents it to Common so it shares Common's
		// DontDestroyOnLoad lifetime.
		GameObject obj = Resources.Load(path, typeof(GameObject)) as GameObject;

		GameObject inst_obj = Instantiate(obj) as GameObject;
        inst_obj.name = obj.name;

        //引数の親化
        inst_obj.transform.parent = parent;

        return inst_obj;
	}

	//レベルをロードする時ややロードしてきた時などのイベント（登録解除必要）
	private void OnBeforeLevelLoad()
	{
	}

	private void OnAfterLevelLoad()
	{
	}

	//アタッチされたら実行される
	//重複した時に削除している
	void Awake()
	{
		//まだインスタンスが無ければ自身を登録
		if (instance_ == null)
		{
			// Registration happens before Initialize, so Instance() called from a manager's
			// OnStart returns this object instead of spawning another.
			instance_ = this;

			//自身を開放されないオブジェクトにする。
			DontDestroyOnLoad(this.gameObject);

			//クラス初期化
			Initialize();
		}
		//登録した物と違った時。
		//もう一個生成してしまった時。
		else if (instance_ != this)
		{
			// A second Common, such as one placed in a later scene, is destroyed with its whole
			// GameObject so only the first set of managers remains.
			Destroy(this.gameObject);
		}
	}

	//終了する時に実行される
	//終了時の呼び出しに失敗すると結構色々なとこに影響が大きいので気を付ける
	void OnApplicationQuit()
	{
		// Unsubscribes first, then calls OnExit in the same creation order used for OnStart.
		GetManager<LoadLevelManager>().start_load_actions_ -= OnBeforeLevelLoad ;
		GetManager<LoadLevelManager>().success_loaded_actions_ -= OnAfterLevelLoad ;
		
		foreach(BaseManager manager in manager_list_)
		{
			manager.OnExit();
		}
	}

	void Start()
	{

	}

	void Update()
	{
		// This single Update drives every manager's OnUpdate, in creation order.
		for(int i = 0 ; i<manager_list_.Count ; i++ )
		{
			manager_list_[i].OnUpdate() ;	
		}
	}

	//インスタンスの取得
	public static Common Instance()
	{
		// Instantiate runs the new object's Awake, and a Common on it registers itself there; the
		// return below reads that value.
		if (instance_ == null)
		{
			//commonのロード
			var o = Resources.Load("Prefabs/_Common") as GameObject;

			GameObject cobj = Instantiate(o) as GameObject;
			cobj.name = o.name;
			
			o = null;
			cobj = null;
		}

		return instance_;
	}
}
