/*
 * On Start, instantiates the map prefab from _prefab_list, takes the RadarSystem inside it and
 * passes it to the map icon manager. Each Update counts _map_load_wait down by frame time. Once
 * the wait reaches zero, StartRadarSystem is called on every frame after that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CreateComponent : MonoBehaviour
{
	public CreateComponent()
	{
	}

	private void Start()
	{
		this._component = CreateComponent.eComponentState.eState_None;
		this._obj = null;
		this.ChangeRequest(CreateComponent.eComponentState.eState_Map);
		// GetComponentInChildren searches the new instance and its children, so the RadarSystem
		// may sit anywhere in the prefab.
		this._map = this._obj.GetComponentInChildren<RadarSystem>();
		if (this._map != null && this._map_icon_manage_)
		{
			this._map_icon_manage_.Init(this._map);
		}
	}

	private void Update()
	{
		this.MapLoading();
	}

	private void MapLoading()
	{
		if (this._map_load_wait > 0f)
		{
			this._map_load_wait -= Time.deltaTime;
			return;
		}
		if (this._map)
		{
			this._map.StartRadarSystem();
		}
	}

	private void ChangeRequest(CreateComponent.eComponentState change)
	{
		if (this._component == change)
		{
			return;
		}
		// The enum value is the list index, so eState_Map reads element 0. A null entry leaves the
		// current object and state unchanged.
		int index = (int)change;
		if (this._prefab_list[index] == null)
		{
			return;
		}
		if (this._obj)
		{
			UnityEngine.Object.Destroy(this._obj);
		}
		this._obj = (UnityEngine.Object.Instantiate(this._prefab_list[index]) as GameObject);
		this._component = change;
	}

	private GameObject _obj;

	private RadarSystem _map;

	[SerializeField]
	private MapIconManage _map_icon_manage_;

	private CreateComponent.eComponentState _component = CreateComponent.eComponentState.eState_None;

	[SerializeField]
	private List<GameObject> _prefab_list = new List<GameObject>();

	[SerializeField]
	private float _map_load_wait = 1.5f;

	public enum eComponentState
	{
		eState_None = -1,
		eState_Map,
		eState_Max
	}
}
