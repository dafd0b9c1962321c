using UnityEngine;

/// <summary>
/// デバッグ用途以外では使わないクラスです.
/// タイトル以外のシーンに引っ掛けておけば、本番(?)のように
/// Commonを引っ掛けておいたシーンを後から立ち上げた場合でも
/// Commonが居ない場合はCommonを生成するコンポーネント.
/// </summary>
public class CommonCaller : MonoBehaviour
{

	//このクラスの唯一の仕事
	//Commonの参照が落ち込んでた場合のみCommonを作り直す
	void Awake ()
	{
		// Creates the hub only if none exists yet. Otherwise this does nothing.
		Common.Instance ();
		// Removes only this component, not its GameObject.
		Destroy (this);
	}	
}
