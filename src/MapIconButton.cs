/*
 * A base for map buttons. On Awake it finds the nearest MapIconManage on its own object or any
 * ancestor and keeps it for subclasses; the field stays null when none exists.
 */
using UnityEngine;

public class MapIconButton : ITouchIcon
{
	public MapIconButton()
	{
	}

	private void Awake()
	{
		this._map_icon_manage_ = this.GetMapIconManageParent(base.transform);
	}

	private MapIconManage GetMapIconManageParent(Transform tf)
	{
		MapIconManage component = tf.GetComponent<MapIconManage>();
		if (component != null)
		{
			return component;
		}
		if (tf.parent != null)
		{
			return this.GetMapIconManageParent(tf.parent);
		}
		return null;
	}

	protected MapIconManage _map_icon_manage_;
}
