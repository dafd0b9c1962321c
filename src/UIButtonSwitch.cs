/*
 * A tk2d UI button that can be switched off. Setting Switch turns its collider on or off, so it
 * stops taking presses. It also recolors the listed sprites and texts: white sprites and light
 * text when on, one grey color for both when off.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIButtonSwitch : tk2dUIItem {

	[SerializeField] List<tk2dSprite> switch_sprite_list = new List<tk2dSprite>();
	[SerializeField] List<TextMesh> switch_text_list = new List<TextMesh>();
	private Color32 active_color = Color.white;
	private Color32 active_text_color = new Color32(230, 255, 255, 166);
	private Color32 deactive_color = new Color32(170, 170, 170, 166);
	
	
	private bool switch_;
		public bool Switch
		{
			set
			{
				switch_ = value;
				// Needs a Collider on this object.
				GetComponent<Collider>().enabled = switch_;
				Color buf = active_color;
				Color buf_2 = active_text_color;
				if(!switch_)
				{
					buf = deactive_color;
					buf_2 = deactive_color;
				}
				foreach(var sp in switch_sprite_list)
				{
					sp.color = buf;
				}
				
				foreach(var text in switch_text_list)
				{
					text.color = buf_2;
				}
			}
			get
			{
				return switch_;
			}
		}
}
