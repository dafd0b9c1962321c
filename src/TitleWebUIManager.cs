/*
 * Drives the title screen's web view for the terms and data-portal pages. A start method sets
 * state_, registers OnLoadBeginDelegate and Close with the WebViewManager, and loads a URL. The
 * delegate checks each URL being loaded for return keywords and closes the view when one matches.
 * Close then reports the agreement flag to the TitleSeaneManager found in Start and resets state_
 * to kNon, so Start must run before either start method.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;

//webview表示
public class TitleWebUIManager : MonoBehaviour {

	//誰が入っているか
	private enum WebState{
		kNon,
		kAgreement,				//利用規約
		kDataPortal,			//データポータル
		kCompanion,				//コンパニオン
	};

	private WebViewManager	web_view_manager_;

	//親の TitleSeaneManager
	private TitleSeaneManager seane_manager_;

	//利用規約に同意したか
	private bool agreement = false;

	/// <summary>
	/// Selects which keywords OnLoadBeginDelegate looks for, so it must be set before the URL
	/// loads.
	/// </summary>
	private WebState state_;

	protected const string ZenerServerBFKey	 = "YOUR_PORTAL_BLOWFISH_KEY";	// ゼナサーバ復号キー

	private const string DATAPORTAL_URL
		= "http://www.publisher.example/mgs5/tpp/portal/";

	private const string AGREEMENT_URL
		= "http://www.publisher.example/mgs5/tpp/portal/terms.php?";

	//利用規約 - 終了キーワード
	private const string AGREE_EXIT_KEYWORD = "returntoapplication=mgsvgz";
	
	//利用規約 - 同意完了キーワード
	private const string AGREE_KEYWORD = "returntoapplication=agree_mgsvgz";
	
	// データポータル - 終了キーワード
	private const string DATA_PORTAL_EXIT_KEYWORD = "returntoapplication=mgsvgz";
	
	public void 	DataPortalStart(string server_url , bool return_button_set)
	{		
		Common.Instance().GetManager< SoundEffectService >().Play( SoundEffect.ENTER );
		// Close is handed over here; it is what reports back to TitleSeaneManager.CallBackWebview.
		web_view_manager_.WebViewSetActive( Close );
		web_view_manager_.OnLoadBeginEvent = OnLoadBeginDelegate;
		state_ = WebState.kDataPortal;
			
		web_view_manager_.ReturnButtonSet(return_button_set);
		web_view_manager_.WebViewUrlLoad( server_url );
	}
	
	public void AgreementStart()
	{
		web_view_manager_.WebViewSetActive( Close );
		web_view_manager_.OnLoadBeginEvent = OnLoadBeginDelegate;
		state_ = WebState.kAgreement;
		
		web_view_manager_.ReturnButtonSet(false);

		StartCoroutine(AgreementStartCoroutine());
	}
	
	private IEnumerator AgreementStartCoroutine()
	{
		string signin_url = AGREEMENT_URL;
		
		// ToString("D") writes the language enum as its decimal number; the "?" is already part of
		// AGREEMENT_URL.
		signin_url += "language=" + Companion.SystemLanguageToMGGZ_LANG().ToString("D");
		signin_url += "&app_platform=2";
		signin_url += "&needagree=" + 1;
		
		web_view_manager_.WebViewUrlLoad( signin_url );
		yield return null;
	}
	
	private IEnumerator DataPortalStartCoroutine()
	{
		string server_url = DATAPORTAL_URL;
		server_url += "?";

		TPPSetting setting = Common.Instance().setting;
		int userId = setting.user_id_;				
		// The data parameter appears only for a nonzero user id. Its decimal text is Blowfish ECB
		// encrypted with PKCS5 padding and then Base64 encoded, so 1234 becomes one 8-byte block
		// and 12 Base64 characters.
		if (userId != 0)
		{
			BlowFishCS.BlowFishPKCS5 blowfish = new BlowFishCS.BlowFishPKCS5( System.Text.Encoding.ASCII.GetBytes( ZenerServerBFKey ) );
			
			server_url += "data=";
			// ユーザーデータ
			byte[] send_userid_bytes =  System.Text.Encoding.UTF8.GetBytes(userId.ToString());
			byte[] send_encrypted = blowfish.Encrypt_ECBPad( send_userid_bytes );
			server_url += System.Convert.ToBase64String( send_encrypted, Base64FormattingOptions.None ) + "&";
		}
		
		server_url += "language=" + Companion.SystemLanguageToMGGZ_LANG().ToString("D");
		server_url += "&platform=" + 1;
		server_url += "&app_platform=2";
		
		server_url += "&host=http://mgsgz-web.publisher.example/mgsgz/";
		
		web_view_manager_.WebViewUrlLoad( server_url );	
		yield return null;
	}
	
	//アドレスを指定するともらえる
	//重要な情報
	void OnLoadBeginDelegate(string loadingUrl)
	{
		switch(state_)
		{
		case WebState.kAgreement:
			{
				// Both keywords are tested on each URL, and neither contains the other. The agree
				// keyword sets agreement to true and the exit keyword sets it to false, and each
				// closes the view.
				if(Regex.IsMatch(loadingUrl, AGREE_KEYWORD, RegexOptions.IgnoreCase))
				{
					agreement = true;
					web_view_manager_.Close();
				}
				
				if(Regex.IsMatch(loadingUrl, AGREE_EXIT_KEYWORD, RegexOptions.IgnoreCase))
				{
					agreement =false;
					web_view_manager_.Close();
				}
			}break;
		case WebState.kDataPortal:
			{
				// The portal exits on the same keyword as the terms page.
				if(Regex.IsMatch(loadingUrl, DATA_PORTAL_EXIT_KEYWORD, RegexOptions.IgnoreCase))
				{
					web_view_manager_.Close();
				}
			}break;
		default:
			{

			}break;
		}
	}

	private void Close()
	{
		// agreement is reported and then reset, so the next session starts as not agreed.
		seane_manager_.CallBackWebview(agreement);
		agreement = false;
		state_ = WebState.kNon;
	}

	// Use this for initialization
	void Start () 
	{	
		web_view_manager_ = Common.Instance().GetManager<WebViewManager>();
		// The manager is found by object name, so an object named TitleSeaneManager must exist in
		// the scene.
		seane_manager_ = GameObject.Find("TitleSeaneManager").GetComponent< TitleSeaneManager >();
	}
}
