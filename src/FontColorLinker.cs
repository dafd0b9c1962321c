/*
 * Sets a TextMesh colour from the FontColor palette: the normal or disabled colour depending on
 * whether the component is enabled, using the halved colour when black_out_ is true.
 */
using UnityEngine;
// 渡されたフラグによってテキストの色を強制的に変更する

public class FontColorLinker : MonoBehaviour
{
	//変数
	[SerializeField]
	TextMesh text_;
	
	private bool				black_out_;		// 明るさを１／２にするならtrue
	
	//プロパティ
	public bool  SetBlackOut
	{
		set
		{
			black_out_ = value;
			// Reapplies the colour at once, since OnEnable and OnDisable otherwise run only when
			// Unity toggles the component.
			if(this.gameObject.activeSelf == true){
				OnEnable();
			} else {
				OnDisable();
			}
		}
	}
	
	//関数
	
	//有効になったとき
	void OnEnable()
	{
		if( black_out_ )
		{
			text_.color = FontColor.BLACK_FONT_COLOR;
		}
		else
		{
			text_.color = FontColor.FONT_COLOR;
		}
	}
	
	//無効になったとき
	void OnDisable()
	{
		if( black_out_ )
		{
			text_.color = FontColor.BLACK_DISABLE_FONT_COLOR;
		}
		else
		{
			text_.color = FontColor.DISABLE_FONT_COLOR;
		}
	}
	
}
