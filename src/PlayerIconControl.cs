/*
 * Shows the player on the map from dictionary updates and eases the icon toward each newly
 * reported pose. Reset is the entry point: its first call runs Init, which caches the sprite and
 * the MoveCameraSystem on the CameraSystem object. SetLastPlayerPosition and Update therefore
 * depend on Reset having run. Each Update moves the drawn position toward the last reported one,
 * has the camera follow it, and turns the icon toward the reported heading.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// プレイヤーのアイコン管理
/// </summary>
public class PlayerIconControl : MonoBehaviour
{
	private const float Player_Move_Speed = 0.2f;
	private const float Player_Rotate_Speed = 0.1f;
	public Transform tf_;

	private MoveCameraSystem		camera_;
	private Vector3	last_player_pos = Vector3.zero;
	private Vector3	move_to_pos = Vector3.zero;
	private Vector3	rot_to_angles = Vector3.zero;
	private float	last_player_rot = 0.0f;
	private float	move_speed = 0.0f;
	private tk2dSprite	sprite_;

	public Vector3	PlayerLastPosition
	{
		get{ return last_player_pos;}
	}

	public void	SetLastPlayerPosition( IDictionary data, PositionConverter position_converter)
	{
		// "r" and "camera" must hold boxed longs. The short cast keeps only the low 16 bits.
		short	rot = (short)(long)data["r"];
		Vector3 last_player_pos_temp = position_converter.PositionConvert(data);

		float dis = Vector3.Distance(this.last_player_pos, last_player_pos_temp) ;
		// RealToLocal(10) is 2.5 local units. If a report lands more than 2.5 from the previous
		// one, the drawn position jumps straight to it instead of easing.
		if( dis > RealToLocal(10.0f) )
		{
			move_to_pos = last_player_pos_temp ;
		}

		this.last_player_pos = last_player_pos_temp ;
		// The icon heading is the negated rotation plus the converter's adjustment, and the camera
		// gets "camera" minus that same adjustment.
		last_player_rot = -rot + position_converter.IconAdjustRotate ;
		camera_.SetPlayerRotation = (short)(long)data["camera"] - (short)position_converter.IconAdjustRotate ;
	}

	public void	PlayerDead()
	{
		sprite_.color = MapIconColor.ENEMY_COLOR;
	}

	public void	SetScale( Vector3	scale )
	{
    	tf_.localScale = scale ;
	}

	public string player_ID;
	public long name_Num;

	public void	Reset( IDictionary data, PositionConverter position_converter )
	{
		player_ID = (string)data["id"];
		if ( !init_ )
		{
			init_ = true;
			Init();
		}
		SetLastPlayerPosition( data, position_converter );
		int number = 0;
		// "t" of 1 or 2 selects kMe and 4 selects kNavigation. Any other value, or a missing "t",
		// leaves number at 0. The object is then named, for example, "kMe:" followed by the id.
		if ( data["t"] != null )
		{
			name_Num = (long)data["t"];
			switch ( name_Num )
			{
			case 1:			/* 志願兵 			(1) */
			case 2:			/* フリーランス 	(2) */
				number = (int)PlayerIconKeyName.kMe;
				break;
			case 4:			/* 便乗者 			(4) */
				number = (int)PlayerIconKeyName.kNavigation;
				break;
			}
		}
		gameObject.name =  ((PlayerIconKeyName)number).ToString() + ":" + player_ID;
		sprite_.color = MapIconColor.PLAYER_COLOR;

		// Reset snaps the icon to the reported pose with no easing and sizes it to the current
		// camera zoom.
		tf_.localPosition = move_to_pos = last_player_pos;
		rot_to_angles.z = last_player_rot;
		tf_.localEulerAngles = rot_to_angles;

		float camera_zoom_scale = camera_.GetZoomScale;
		SetScale( new Vector3( camera_zoom_scale, camera_zoom_scale, camera_zoom_scale ) );
	}

	/// <summary>
	/// アイコンの現在値を取得する
	/// </summary>
	public Vector3 GetPos()
	{
		return tf_.localPosition;
	}

	private float RealToLocal(float x)
	{
		return x * 0.25f;
	}

	private bool init_ = false;
	private void Init()
	{
		sprite_ = gameObject.GetComponent<tk2dSprite>();
		sprite_.SortingOrder =	(int)IconDrowOrder.kPlayer;
		sprite_.spriteId = sprite_.GetSpriteIdByName(MapIconSpriteName.RadarMapIcon_Player.ToString());
		camera_ = GameObject.Find( "CameraSystem" ).GetComponent<MoveCameraSystem>();
	}

	private void	Update()
	{
		MoveIcon();
		RotateIcon();
	}

	private void MoveIcon()
	{
		// Each axis steps by 0.2 × 0.3 = 6 percent of the remaining distance per frame, so the
		// motion slows as it closes in and depends on frame rate. At a distance of 2, the step is
		// 0.12.
		move_speed = Vector3.Distance ( move_to_pos, last_player_pos ) * 0.3f ;
		move_to_pos.x = Mathf.MoveTowards ( move_to_pos.x, last_player_pos.x, Player_Move_Speed * move_speed );
		move_to_pos.y = Mathf.MoveTowards ( move_to_pos.y, last_player_pos.y, Player_Move_Speed * move_speed );
		move_to_pos.z = Mathf.MoveTowards ( move_to_pos.z, last_player_pos.z, Player_Move_Speed * move_speed );

		tf_.localPosition = move_to_pos;

		camera_.MoveCameraPosition( move_to_pos ) ;
	}

	private void RotateIcon()
	{
		// Turns 10 percent of the shortest angular gap each frame, so an icon 90 degrees off turns
		// 9 degrees this frame.
		rot_to_angles.z = Mathf.MoveTowardsAngle ( tf_.localEulerAngles.z, last_player_rot, Mathf.Abs( Mathf.DeltaAngle( tf_.localEulerAngles.z, last_player_rot ) * Player_Rotate_Speed) );
		tf_.localEulerAngles = rot_to_angles;
	}

	void Awake ()
	{
		// tf_ is public and may be assigned in the inspector. Otherwise it falls back to this
		// object's own transform.
		if ( tf_ == null )
		{
			tf_ = gameObject.transform;
		}
	}
}
