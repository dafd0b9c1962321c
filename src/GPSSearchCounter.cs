/*
 * Shows a count as a row of tk2d icons: Setup makes the first count icons opaque and the rest
 * translucent. With 3 and five icons, icons 0–2 are opaque and 3–4 are dim.
 */
using UnityEngine;
using System.Collections.Generic;

public class GPSSearchCounter : MonoBehaviour 
{

	[SerializeField] List<tk2dSprite> _IconList = new List<tk2dSprite>();

	private int _count = 0;
	[SerializeField] private int translucent = 192;
	
	public int value { get { return _count; } }

	public void Setup(int new_count)
	{
		Debug.Log("GPSSearchCounter Setup : " + new_count);
		_count = new_count;
		float alpha = translucent / 255.0f;
		foreach (var target in _IconList)
		{
			Color get_color = target.color;
			get_color.a = (new_count-- > 0) ? 1f : alpha;
			target.color = get_color;
		}
	}
}
