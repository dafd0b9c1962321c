/*
 * Fills the shared header of the security windows: the base's name key, and the cluster's name and
 * icon from PlantData.
 */
using UnityEngine;
using TPP.MB;

/// <summary>
/// マザーベース：警備設定画面の表示項目を管理
/// </summary>
public class SecurityWindowCommonInfo : MonoBehaviour
{
	[SerializeField]
	LocalizeTextMesh _FOB;

	[SerializeField]
	LocalizeTextMesh _PFName;

	[SerializeField]
	tk2dSprite _PFIcon;

	public void Set(BaseId base_id, ClusterCategory cluster)
	{
		_FOB.Key = SceneMyBases.base_name_list_[ (byte)base_id ];
		PlantData.Data data = PlantData.GetData(cluster);
		_PFName.Key = data.name_;
		_PFIcon.SetSprite(data.icon_name_);
		Vector3 pos = _PFIcon.transform.localPosition;
		// The name's rendered width in local units. The icon is placed that far left of the name's
		// position, plus one more unit.
		float dis_x = _PFName.GetComponent<Renderer>().bounds.size.x / _PFName.transform.lossyScale.x;
		pos.x = _PFName.transform.localPosition.x - dis_x - 1f;
		_PFIcon.transform.localPosition = pos;
	}
}
