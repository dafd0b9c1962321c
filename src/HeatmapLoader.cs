/*
 * Downloads a mission's heat map image from a configured server and shows it on a child renderer.
 * If there is nothing to show, it hides its own object. A coroutine reuses the cached alert or
 * death texture for the active mission and otherwise downloads one. isLoading stays true until
 * SetTexture or OnDisable clears it.
 */
using UnityEngine;
using System.Collections;

public class HeatmapLoader : MonoBehaviour
{
	[SerializeField] GameObject heat_map_obj;
	int active_mission = 0;
	bool isloading = false;
	public int Mission
	{
		get { return active_mission;}
	}
	
	Texture2D texture_alert_ = null;
	Texture2D texture_death_ = null;

	int try_count = 0;
	bool [] load_texture = new bool[2];
	
	public bool isLoading
	{
		get { return isloading;}
	}


	public void SetHeatMapAreaSize(float size)
	{
		transform.localScale = new Vector3(size, size, 1);
	}
	
	public void StartHeatMapTextureLoad(MissionInfo mission_info, HeatMapType heat_)
	{
		// Only missions 10000 to 11999 at location 10 or 20 load a map. All others hide the
		// object.
		if (10000 <= mission_info.mission_ && mission_info.mission_ < 12000)
		{
			gameObject.SetActive(true);
			if(mission_info.location_ == 10 || mission_info.location_== 20)
			{
				StartCoroutine(HeatmapLoadTextureCoroutine(mission_info.mission_, heat_));
			}
			else
			{
				SetTexture(null);
			}
		}
		else
		{
			SetTexture(null);
		}
	}

	IEnumerator HeatmapLoadTextureCoroutine(int mission_id, HeatMapType heat_)
	{
		isloading = true;
		// Switching missions destroys both cached textures and resets the flags and the attempt
		// count.
		if(mission_id != active_mission)
		{
			try_count = 0;
			if(texture_alert_ != null)
			{
				Destroy(texture_alert_);
			}
			if(texture_death_ != null)
			{
				Destroy(texture_death_);
			}
			texture_alert_ = null;
			texture_death_ = null;
			load_texture[0] = false;
			load_texture[1] = false;
		}
		else if((int)heat_ == 0)
		{
			if(load_texture[0])
			{
				SetTexture(texture_alert_);
				yield break;
			}
		}
		else if(load_texture[1])
		{
			SetTexture(texture_death_);
			yield break;
		}

		var url = Common.Instance().setting.heatmap_server_;
		// The count spans both heat types of one mission. From the third attempt on, the flag is
		// set before downloading. Later calls therefore take the cached branch, which hides the
		// map if that texture is still null.
		try_count++;
		if(try_count > 2)
		{
			load_texture[(int)heat_] = true;
		}
		active_mission = mission_id;
		if(url == null || url == string.Empty)
		{
			SetTexture(null);
			yield break;
		}
		// For mission 10010, this gives server/10010/ followed by the enum name and .png.
		url = url + "/" + mission_id + "/" + heat_.ToString() + ".png";
		var www_ = new WWW(url);
		while (!www_.isDone)
		{
			yield return null;
		}
		
		if (www_.error == null || www_.error == string.Empty)
		{
			var tex = new Texture2D(1024,1024);
			tex.LoadImage(www_.bytes);
			load_texture[(int)heat_] = true;
			if((int)heat_ == 0)
			{
				texture_alert_ = tex;
				SetTexture(texture_alert_);
			}
			else
			{
				texture_death_ = tex;
				SetTexture(texture_death_);
			}
		}
		else
		{
			SetTexture(null);
		}
		www_.Dispose();
	}

	void SetTexture(Texture2D tex)
	{
		if(tex == null)
		{
			// Deactivating this object also runs OnDisable, which clears the renderer's texture.
			gameObject.SetActive(false);
		}
		else
		{
			heat_map_obj.GetComponent<Renderer>().material.mainTexture = tex;
			heat_map_obj.SetActive(true);
		}
		isloading = false;
	}

	void OnDisable()
	{
		heat_map_obj.GetComponent<Renderer>().material.mainTexture = null;
		heat_map_obj.SetActive(false);
		isloading = false;
	}
}
