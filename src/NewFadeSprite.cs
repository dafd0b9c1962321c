/*
 * Blinks a new-icon mark. Start puts it at a fixed offset and records the sprite's alpha. Each
 * Update then lowers alpha by one unit per second until it drops below 0.25, and raises it ten
 * times faster until it passes the starting alpha.
 */
using UnityEngine;


//新規のアイコン装飾（アルファ値変更）
public class NewFadeSprite : MonoBehaviour {
	[SerializeField] private tk2dSprite sprite_;

	private bool fade_ = false;
	private float time_delta = 0.0f;
	private float init_state_alpha;

	private Vector3 i_positon = new Vector3( -0.12f, 0.08f, 0.2f );
	private Color state_col = Color.clear;

	private void FadeStateColor()
	{
		time_delta = Time.deltaTime;
		
		if ( fade_ )
		{
			// Rising at 10 per second, going from 0.25 back to 1.0 takes about 0.075 s. The fall
			// at 1 per second from 1.0 to 0.25 takes 0.75 s.
			state_col.a += time_delta / 0.1f;
			if ( state_col.a  > init_state_alpha )
			{
				fade_ = false;
			}
		}
		else
		{
			state_col.a -= time_delta;
			if ( state_col.a < 0.25f )
			{
				fade_ = true;
			}
		}
		sprite_.color = state_col;
	}

	void Start () 
	{
		transform.localPosition = i_positon;
		state_col = sprite_.color;
		init_state_alpha = sprite_.color.a;
	}
	
	void Update () 
	{
		FadeStateColor();
	}

}
