using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class TitleSeaneManager : MonoBehaviour {

	// 各ボタン設定
	[SerializeField]
	tk2dUIItem _TitleButton;
	[SerializeField]
	tk2dUIItem _MenuButton;
	[SerializeField]
	tk2dUIItem _DesisionButton;
	[SerializeField]
	tk2dUIToggleButtonGroup		sideButton;														
	[SerializeField]
	List<tk2dUIItem> button_list = new List<tk2dUIItem>();

	[SerializeField]
	tk2dUIItem _AgreementButton;
	[SerializeField]
	tk2dUIItem _CreditButton;
	[SerializeField]
	tk2dUIItem _HowToButton;

	[SerializeField]
	TppIchioshiButton _IchioshiButton;
	[SerializeField]
	LocalizeTextMesh title_menu_text;

	//!< 画像グレーにする対象
	[SerializeField]
	List< FontColorLinker >	text_gray_list_ = new List<FontColorLinker>();
	
	//select_banner 
	tk2dUIToggleButtonGroup		toggle_ctrl_;

	public void CallBackWebview(bool agreement_)
	{
		switch(state_)
		{
		case TitleState.kAgreement:
			{
				TPPSetting setting =Common.Instance().setting;
				setting.agreed_ = agreement = agreement_;
				setting.Save();
				Common.Instance().gamedata.agreement = agreement;
				Common.Instance().GetManager<SaveManager>().DoSave();

				//ホーム画面から来た時の対策
				if(agreement == false)
				{
					SetTitleState = TitleState.kTitle;
				}
				else
				{
					ChangeMenuState();
				}
			}break;
		case TitleState.kDataPortal:
			{
				ChangeMenuState();
			}break;
		default:
			{

			}break;
		}
	}
	
	private enum TitleMenuState{
		kDroid,			//iDroid
		kMotherBase,		//マザーベース
		kCassetTapes,		//カセットテープ
		kDataPorttal,	//データポータル
		kSettings,		//設定
		kDownload,		//ダウンロード
		kGps,			//GPS
	};
	
	private enum TitleState{
		kLogo = -10,			//ロゴ
		kStateChange,		//切り替え中
		kSeaneChange,		//シーン遷移中
		kReturnSettinges,    //地形を見る
		kTitle = 0,				//タイトル画面
		kMenu,				//メニュー
		kDataPortal,		//データポータル
		kAgreement,			//ソーシャルサインインでの利用規約
	};

	TitleState SetTitleState
	{
		set 
		{
			state_ = value;
			toggle_ctrl_.SelectedIndex = (int)state_;
		}
	}
	
	TitleState state_;
	
	private enum SeaneName
	{
		SkeletonUI,		//スケルトンUI
		MyBases,		//マザーベース共有サイト
		CassetteTape,	//Cassette Tape
		Settings,		//設定
		DownLoadMap,	//マップダウンロード
		GPSMiniGame		//GPSミニゲーム
	};
	
	TitleMenuState select_state_ = TitleMenuState.kDroid;		//どちらが選ばれているか
	
	LoadLevelManager load_level_manager_ ;
	
	SoundEffectService se_service_;
	
	InputPauseService pause_service_;
	
	bool to_droid  = false;
	
	bool agreement = false;//利用規約に同意したか
	
	bool signed_in = false;//サインインしたか
	
	bool sp_int = false;
	
	void OnTitle()
	{
		switch(state_)
		{
		case TitleState.kTitle:
			{	
				if(agreement == false)
				{
					//利用規約呼び出し
					WebViewAgreementStart();
				}
				else
				{
					//利用規約が読まれた時の対策
					SetTitleState = TitleState.kAgreement;
					ChangeMenuState();
				}
			}break;
		default:
			{

			}break;
		}
	}
	
	void OniDroid()
	{
		if(select_state_ == TitleMenuState.kDroid)
		{
			OnDesision();
			return;
		}
		
		select_state_ = TitleMenuState.kDroid;
		title_menu_text.Key = "SSMSG_305";
	}
	
	void OnMotherBase()
	{
		if(select_state_ == TitleMenuState.kMotherBase)
		{
			OnDesision();
			return;
		}
		
		select_state_ = TitleMenuState.kMotherBase;
		title_menu_text.Key = "SSMSG_306";
	}
	
	void OnCassetTapes()
	{
		if(select_state_ == TitleMenuState.kCassetTapes)
		{
			OnDesision();
			return;
		}
		
		select_state_ = TitleMenuState.kCassetTapes;
		title_menu_text.Key = "SSMSG_307";
	}
	
	void OnDataPortal()
	{
		if(select_state_ == TitleMenuState.kDataPorttal)
		{
			OnDesision();
			return;
		}
		
		select_state_ = TitleMenuState.kDataPorttal;
		title_menu_text.Key = "SSMSG_308";
	}
	
	void OnSettings()
	{
		if(select_state_ == TitleMenuState.kSettings)
		{
			OnDesision();
			return;
		}
		select_state_ = TitleMenuState.kSettings;
		title_menu_text.Key = "SSMSG_309";
	}
	
	void OnDownload()
	{
		if(select_state_ == TitleMenuState.kDownload)
		{
			OnDesision();
			return;
		}
		select_state_ = TitleMenuState.kDownload;
		title_menu_text.Key = "SSMSG_310";
	}
	
	void OnGps()
	{
#if UNITY_EDITOR
		Common.Instance().GetManager<GPSMiniGameManager>().StubInitialize();
#endif
		
		if(select_state_ == TitleMenuState.kGps)
		{
			OnDesision();
			return;
		}
		select_state_ = TitleMenuState.kGps;
		title_menu_text.Key = "SSMSG_311";
	}
	
	void OnMenu()
	{
		OnDesision();
	}
	
	void OnDesision()
	{	
		se_service_.Play(SoundEffect.ENTER);
		switch( select_state_ )
		{
		case TitleMenuState.kDroid:
				to_droid = true;
				Common.Instance().setting.standalone_mode_ = false;	
				//ネットワークモードは最初必ず戻っていえほしいので戻す。
				SeaneChange((SeaneName.SkeletonUI).ToString());
				break;
		case TitleMenuState.kMotherBase:
				if( signed_in == true )
				{
					Application.OpenURL( "http://www.publisher.example/mgs5/mybase" );
				}
				break;
		case TitleMenuState.kCassetTapes:
				if( signed_in == true )
				{
					SeaneChange((SeaneName.CassetteTape).ToString());
				}
				break;
		case TitleMenuState.kDataPorttal:
				Application.OpenURL(TPPAPP.Config.GetCreditsURL());
				break;
		case TitleMenuState.kSettings:
				SeaneChange((SeaneName.Settings).ToString());
				break;
		case TitleMenuState.kDownload:
				SeaneChange((SeaneName.DownLoadMap).ToString());
				break;
		case TitleMenuState.kGps:
				SeaneChange((SeaneName.GPSMiniGame).ToString());
				break;		
		}
		
	}
	
	private void OnCloseSeane()
	{
		if(to_droid)
		{
			//出ていくとき英語
			Common.Instance().GetManager<TextManager>().UseSystemLanguage = false;
		}
		load_level_manager_.start_load_actions_ = null;
		return_button_obj_.SetActive(true);
	}	
	
	private void SeaneChange(string scene_name_)
	{
		if(state_ != TitleState.kMenu) return;
		
		SetTitleState = TitleState.kSeaneChange;
		
		load_level_manager_.start_load_actions_ = OnCloseSeane;
		
		if(to_droid == true && Common.Instance().setting.map_ == 0)
		{
			//Droidに行くとき
			DownLoadMapMenuControl.to_skelton_ui_ = true;	//シーン遷移後マプダウンロード終わったら切り替える
			load_level_manager_.CallLevel((SeaneName.DownLoadMap).ToString());
		}
		else
		{
			load_level_manager_.CallLevel(scene_name_);
		}
		
	}
	
	
	[SerializeField]
	private TitleWebUIManager web_ui_manager_;
	
	private void WebViewAgreementStart()
	{
		SetTitleState = TitleState.kAgreement;
		web_ui_manager_.AgreementStart();
	}
	
	private void WebViewCreditStart()
	{
		SetTitleState = TitleState.kDataPortal;
		web_ui_manager_.DataPortalStart(TPPAPP.Config.GetCreditsURL(), false);
	}
	private void WebViewHowToConnectStart()
	{
		SetTitleState = TitleState.kDataPortal;
		web_ui_manager_.DataPortalStart(TPPAPP.Config.GetHowToConnectURL(), false);
	}
	private void WebViewAgreementStartOptional()
	{
		SetTitleState = TitleState.kDataPortal;
		web_ui_manager_.DataPortalStart(TPPAPP.Config.GetAgreementsURL(), false);
	}

	private System.Collections.IEnumerator ChangeSkeltonSeane()
	{
		if (state_ != TitleState.kMenu)
		{
			yield break;
		}
		
		pause_service_.InputPause(true, InputPauseService.GesturePause.All);

		SetTitleState = TitleState.kSeaneChange;

		CommonAssetBundleLoadManager	mana_ = Common.Instance().GetManager<CommonAssetBundleLoadManager>();

		mana_.StartAdvanceLoadAssetsBundleNameList();

		while (mana_.GetEndLoading == false)
		{
			yield return null;
		}
		load_level_manager_.start_load_actions_ = OnCloseSeane;
		load_level_manager_.CallLevel((SeaneName.SkeletonUI).ToString());
	}


	//　ゲームを始めることができるようになったら
	private void ChangeMenuState()
	{
		pause_service_.InputPause(true, InputPauseService.GesturePause.All);

		SetTitleState = TitleState.kStateChange;
		StartCoroutine(ChangeMenuStateEndCoroutine());
	}

	private void ChangeMenuStateEnd(bool agree_)
	{
		StartCoroutine(ChangeMenuStateEndCoroutine());
	}

	private void CallBackDownLoad(bool down_load)
	{
		if(down_load == false)
		{
			if(state_ == TitleState.kReturnSettinges)
			{
				DialogManager dialog_manager = Common.Instance().GetManager<DialogManager>();
				dialog_manager.action_agree = ChangeMenuStateEnd;

				TPPSetting setting = Common.Instance().setting;
				setting.map_ = 1;
				setting.Save();

				dialog_manager.OpenTextKey("mapdwonload_error_check_buck", DialogMenuKind.kDialogCaution, DialogButtonKind.kDialogButtonOk);

			}
			else
			{
				SetTitleState = TitleState.kTitle;
				pause_service_.InputPause(false, InputPauseService.GesturePause.All);
			}				
			
		}
		else
		{
			StartCoroutine(ChangeMenuStateEndCoroutine());
		}
	}

	void OnChangeToggle( tk2dUIToggleButtonGroup toggle )
	{
		int index = toggle.SelectedIndex;

		switch( index )
		{
		case 0:
			_IchioshiButton.SetActive( false );
			break;
		default:
			_IchioshiButton.SetActive( true );
			break;
		}
	}

	void OnChangeToggleSeideButton( tk2dUIToggleButtonGroup toggle )
	{
		se_service_.Play( SoundEffect.CURSOL );
	}

	private IEnumerator ChangeMenuStateEndCoroutine()
	{
		yield return new WaitForSeconds(0.5f);

		SetTitleState = TitleState.kMenu;
		title_menu_text.gameObject.GetComponent<TextMesh>().color =  FontColor.FONT_COLOR;
		title_menu_text.Key = "SSMSG_305";

		yield return new WaitForSeconds(0.5f);
		
		pause_service_.InputPause(false, InputPauseService.GesturePause.All);
		
		// URLリストを取得
		StartCoroutine( Common.NetworkUserData.CMD_GET_URLLIST() );
		}

	void OnEnable()
	{
		int i = 0;
		button_list[i++].OnClick += OniDroid;				//iDroid
		button_list[i++].OnClick += OnMotherBase;			//マザーべース
		button_list[i++].OnClick += OnCassetTapes;			//カセットテープ
		button_list[i++].OnClick += OnDataPortal;			//データポータル
		button_list[i++].OnClick += OnSettings;				//設定
		button_list[i++].OnClick += OnDownload;				//ダウンロード
		button_list[i++].OnClick += OnGps;					//GPS
		_TitleButton.OnClick += OnTitle;
		_MenuButton.OnClick += OnMenu;
		_DesisionButton.OnClick += OnDesision;
		_AgreementButton.OnClick += WebViewAgreementStartOptional;
		_CreditButton.OnClick += WebViewCreditStart;
		_HowToButton.OnClick += WebViewHowToConnectStart;
	}
	
	void OnDisable()
	{
		int i = 0;
		button_list[i++].OnClick -= OniDroid;			//iDroid
		button_list[i++].OnClick -= OnMotherBase;		//マザーべース
		button_list[i++].OnClick -= OnCassetTapes;		//カセットテープ
		button_list[i++].OnClick -= OnDataPortal;		//データポータル
		button_list[i++].OnClick -= OnSettings;			//設定
		button_list[i++].OnClick -= OnDownload;			//ダウンロード
		button_list[i++].OnClick -= OnGps;				//GPS
		_TitleButton.OnClick -= OnTitle;
		_MenuButton.OnClick -= OnMenu;
		_DesisionButton.OnClick -= OnDesision;
		_AgreementButton.OnClick -= WebViewAgreementStartOptional;
		_CreditButton.OnClick -= WebViewCreditStart;
		_HowToButton.OnClick -= WebViewHowToConnectStart;
	}
	
	// Use this for initialization

	//戻るボタン
	UnityEngine.GameObject	return_button_obj_;

	void Start () 
	{	
		toggle_ctrl_ = gameObject.GetComponent<tk2dUIToggleButtonGroup>();		//トグルボタン取得
		_IchioshiButton.SetActive( false );	

		toggle_ctrl_.OnChange += OnChangeToggle;

		sideButton.OnChange += OnChangeToggleSeideButton;

		Common common = Common.Instance();
		
		//通信切断要求
		common.GetManager<CompanionManager>().GetCompanion.RequestDisconnect(true);
		
		se_service_ = common.GetManager< SoundEffectService >();
		common.HostName = null;
		
		agreement = common.setting.agreed_;//利用規約は同意したか
		signed_in = common.setting.IsSignedIn();//サインインしたか
		sp_int = common.setting.sp_int_mode_;

		// 未サインイン時はグレー表示にする
		
		foreach(FontColorLinker fcl in text_gray_list_)
		{
			fcl.SetBlackOut = !signed_in;
		}

		common.GetManager<CompanionManager>().Reset();
		load_level_manager_ = common.GetManager<LoadLevelManager>();
		if(common.GetManager<TextManager>().UseSystemLanguage == false)
		{
			common.GetManager<TextManager>().UseSystemLanguage = true;
		}
		pause_service_ = common.GetManager<CommonUIManager>().InputPauseService;//入力制限
		
		//全滅フラグ用の記述
		if(load_level_manager_.one_before_level_name != String.Empty)
		{
			OnTitle();
		}
		
		return_button_obj_ = GameObject.Find ("BackButton");
		return_button_obj_.SetActive(false);//戻るボタンの確認
		
	}
}
