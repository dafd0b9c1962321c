/*
 * Applies one sorting layer, by name or by ID, to every Renderer assigned in the inspector, so
 * script code can reorder these renderers against canvas UI.
 */
using UnityEngine;

/// <summary>
/// UI階層と汎用Canvas階層で表示順がずれてしまう問題があるので、スクリプトでも変更できるようにいじっておきます.
/// </summary>
public class ChangeSortingLayer : MonoBehaviour
{

	[SerializeField]
	private Renderer[] _RendererList ;
	
	public void SetSortingLayer( string sort_name )
	{
		for(int i = 0 ; i < _RendererList.Length ; i++ )
		{
			_RendererList[i].sortingLayerName = sort_name ;
		}
	}
	public void SetSortingLayer( int sort_id )
	{
		for(int i = 0 ; i < _RendererList.Length ; i++ )
		{
			_RendererList[i].sortingLayerID = sort_id ;
		}
	}
}
