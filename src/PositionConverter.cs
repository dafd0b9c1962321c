/*
 * Converts between a server position record and a rotated, scaled local map position. Reading
 * takes the "p" list of three integers. The first becomes x, the third negated becomes y, and the
 * second is returned through position_y. Both are then divided by IconManager.Reduced_Scale and
 * rotated by rotate_, which defaults to icon_adjust_rotate.
 */
using UnityEngine;
using System.Collections;

public class PositionConverter : MonoBehaviour {
	float dummy;
	float Reduced_Scale = IconManager.Reduced_Scale;
	float icon_adjust_rotate = -45f;
	
	public float IconAdjustRotate
	{
		set
		{
			icon_adjust_rotate = value;
		}
		get
		{
			return icon_adjust_rotate;
		}
	}
	
	public Vector3 PositionConvert(System.Collections.IDictionary data)
	{
		return PositionConvert(data, icon_adjust_rotate, ref dummy);
	}
	public Vector3 PositionConvert(System.Collections.IDictionary data, ref float position_y)
	{
		return PositionConvert(data, icon_adjust_rotate, ref position_y);
	}
	public Vector3 PositionConvert(System.Collections.IDictionary data, float rotate_)
	{
		return PositionConvert(data, rotate_, ref dummy);
	}
	public Vector3 PositionConvert(System.Collections.IDictionary data, float rotate_, ref float position_y)
	{
		//long 型でポジションを取ってきているのでfloatに変換して演算する
		Vector3 position = Vector3.zero;
		// Each element must be a boxed long or the cast throws. If a short list throws
		// ArgumentOutOfRangeException, the values already read are kept and the rest stay 0.
		var Array = ((System.Collections.IList)data["p"]);
		try
		{
			for (int i = 0; i < 3; i++)
			{
				float buf_vec = (long)Array[i];
				if (i == 0)
				{
					position.x = buf_vec;
				}
				else if (i == 1)
				{
					position_y = buf_vec;
				}
				else if (i == 2)
				{
					position.y = -buf_vec;
				}
			}
		}
		catch (System.ArgumentOutOfRangeException)
		{
		}

		position.x /= Reduced_Scale;
		position.y /= Reduced_Scale;
		float buf_x = position.x;
		float buf_y = position.y;
		//回転
		position.x = buf_x * Mathf.Cos(Mathf.Deg2Rad * rotate_) - buf_y * Mathf.Sin(Mathf.Deg2Rad * rotate_);
		position.y = buf_x * Mathf.Sin(Mathf.Deg2Rad * rotate_) + buf_y * Mathf.Cos(Mathf.Deg2Rad * rotate_);
		
		return position;
	}
	
	public string PositionConvert(Vector3 position)
	{
		//回転
		Vector3 buf = position;
		// Rotates by the negated icon_adjust_rotate, so this only undoes reads made at the default
		// angle, not at a custom rotate_.
		position.x = buf.x * Mathf.Cos(Mathf.Deg2Rad * - icon_adjust_rotate) - buf.y * Mathf.Sin(Mathf.Deg2Rad * - icon_adjust_rotate);
		position.y = buf.x * Mathf.Sin(Mathf.Deg2Rad * - icon_adjust_rotate) + buf.y * Mathf.Cos(Mathf.Deg2Rad * - icon_adjust_rotate);
		
		var send_position = "\"p\":[";
		send_position +=  Mathf.RoundToInt(position.x * Reduced_Scale).ToString() + ",";
		// The middle value is written from position.z, unrounded, while x and y are scaled back
		// and rounded.
		send_position +=  position.z.ToString() + ",";
		send_position +=  Mathf.RoundToInt(-position.y * Reduced_Scale).ToString() + "]";
		return send_position;
	}
}
