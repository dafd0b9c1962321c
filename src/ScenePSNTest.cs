using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public class ScenePSNTest : SceneBase
{
	/**
	 * Start
	 */
	override protected void Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
	override protected void Update()
	{
		base.Update();
	}
	
	private IEnumerator WWWTest()
	{
		var url = "127.0.0.1/test.php";
		
		var headers = new Dictionary<string, string>();
		headers.Add( "Authorization", "Basic " + Convert.ToBase64String( Encoding.ASCII.GetBytes( "CLIENT_ID_PLACEHOLDER:CLIENT_SECRET_PLACEHOLDER" ) ) );
		
		var data = Encoding.ASCII.GetBytes( "grant_type=authorization_code&redirect_uri=https://login-web.example/app/login&code=" );
		
		var www = new WWW( url, data, headers );
		
		yield return www;
		
		// A null or empty error string means the request completed, so the response text is logged
		// instead.
		if(!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("WWW.error:" + www.error);
			yield break;
		}
		
		Debug.Log("WWW.text:" + www.text);
	}
	
	private void OnGUI()
	{
		if (GUI.Button( new Rect( 64, 64, 256, 64 ), "？？？？" ))
		{
			StartCoroutine( WWWTest() );
		}
	}
}
