/*
 * Mission info scene that shows black_ on start and then runs a coroutine. The coroutine waits a
 * frame and calls connect_.Connect(). It yields each frame while connect_.IsConnect() returns
 * true, then after one more frame hides black_ and plays the entry transition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneMissionInfo : SceneBase
{
	[TooltipAttribute("遷移アニメーションを 登録するオブジェクト")]
    [SerializeField]
    Transition transition_;
	
	[TooltipAttribute("TPP本編のデータを受け取るオブジェクト")]
	[SerializeField]
	MissionInfoConnect	connect_;

	[SerializeField]
	[TooltipAttribute("インジケーター表示時の背景 現在はソース上でコメントアウト")]
	GameObject			black_;

    IEnumerator ColoutineWaitConnection()
    {
		yield return 0;
		connect_.Connect();

		// A do-while always yields at least once before IsConnect is first checked.
		do
		{
			yield return 0;
		} while(connect_.IsConnect());
		yield return 0;

		// 黒を非表示
		black_.SetActive(false);

		transition_.EntryAnimation();
    }

    /**
    * Start
    */
    override protected void Start()
    {
        base.Start();		
		black_.SetActive(true);
		StartCoroutine(ColoutineWaitConnection());
    }
    
    // Update is called once per frame
    override protected void Update()
    {
        base.Update();
    }
}
