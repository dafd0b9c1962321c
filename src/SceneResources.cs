/*
 * Resources screen. On Start it clears the resource list and shows a loading screen and progress
 * indicator. It then chains auth, set-current-player and get-resource requests through nested
 * callbacks. A failure at any step, or the final result, reaches OnEndNetwork, which on success
 * sets the tabs from the companion's tab-block info and shows the list, and always hides the
 * indicator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneResources : SceneBase
{
    [SerializeField]
    Transition transition_;

	[SerializeField]
	ResourcesList res_list_;
	
	[SerializeField]
	SaleIcon sale_icon_;
	
	[SerializeField]
	UnitTabManage tab_manage_;
	
	[SerializeField]
	GameObject	LoadingBackScreen;

	IndicatorManager indicator_;
	CommonUIManager ui_manager_;
	
	public SceneResources()
	{
	}
	
	public void Refresh()
	{
	}

	//=========================================================================
	/**
	  チェーン終了時の処理
	 */
	//=========================================================================

	void OnEndNetwork(System.Boolean result)
	{
		//	成功したら画面を表示
		if (result)
		{
			if(tab_manage_)	{
				TabBlockInfo tab_block = common_.GetManager<CompanionManager>().GetTabBlockInfo;
				// Each tab flag is the inverse of its block flag, so a tab is enabled when it is
				// not blocked; Init runs only after all three are set.
				tab_manage_.Parasite = !tab_block.parasite_;
				tab_manage_.Nucleus = !tab_block.nuclear_;
				tab_manage_.WalkerGire = !tab_block.walker_;
				tab_manage_.Init();
			}

			//	ロード画面
			LoadingBackScreen.SetActive(false);
			res_list_.gameObject.SetActive(true);

			if (transition_)
			{
				transition_.EntryAnimation();
			}
		}

		//	同期待機演出を外す
		indicator_.IndicatorActive(false);
		ui_manager_.ReturnIconColActive(true);
	}
	
	 /**
     * Start
     */
    override protected void Start()
    {
        base.Start();
		
		// Cached once here because OnEndNetwork uses both managers later from the request
		// callbacks.
		indicator_ = common_.GetManager<IndicatorManager>();
		ui_manager_ = common_.GetManager<CommonUIManager>();
		
		// リソースリストの初期化
		res_list_.Init(new List<ResourcesItemData>());
		res_list_.Refresh();
		sale_icon_.TouchActive(false);
		
		// ロード画面
		LoadingBackScreen.SetActive(true);
		res_list_.gameObject.SetActive(false);
		
		//	インジケータ表示
		indicator_.SetStateText("sys_download_ingame");
		indicator_.SetProgress = 0;
		indicator_.IndicatorActive(true);
		ui_manager_.ReturnIconColActive(false);
		
		NetworkUserData	network = Common.NetworkUserData;
		
		StartCoroutine(
			network.CMD_REQAUTH_HTTPS_APR(
				(bool b1 ) => {
					if(!b1)
					{
						OnEndNetwork(false);
						return;
					}
					
					StartCoroutine(
						network.CMD_SET_CURRENTPLAYER(
							(bool b2 ) => {
								if(!b2)
								{
									OnEndNetwork(false);
									return;
								}
								
								StartCoroutine(
									network.CMD_GET_RESOURCE(
										(bool b4) => {
											OnEndNetwork(b4);
											return;
										},
										(float f) => {
											{
												// The resource request's progress callback drives
												// the indicator bar directly.
												indicator_.SetProgress = 0.0f + f;
											}
											return;
										}));
								return;
							}));
					
					return;
				}));
    }
    
    // Update is called once per frame
    override protected void Update()
    {
        base.Update();
    }

	/** 破棄処理 */
	void OnDestroy()
	{
		// Stops the request coroutines started from this component, so their callbacks do not run
		// after it is destroyed.
		base.StopAllCoroutines();
	}
}
