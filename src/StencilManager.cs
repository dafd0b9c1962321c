/*
 * Holds the stencil and hidden shaders that Entry_Stencil requests: one default pair, plus two
 * lists selected by a priority number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステンシルマネージャ.
/// </summary>
public class StencilManager : BaseManager
{
	[SerializeField]
	Shader	Stencil_Shader_;
	[SerializeField]
	Shader	Hidden_Shader_;
	
	[SerializeField]
	List<Shader> Stencil_List_ = new List<Shader>();
	[SerializeField]
	List<Shader> Hidden_List_ = new List<Shader>();
	
	public Shader GetStencilShader()
	{
		return( Stencil_Shader_ );
	}
	
	public Shader GetStencilShader( int num )
	{
		int	arr_num = Stencil_List_.Count;
		// Numbers out of range, negatives included, return null instead of throwing.
		if( arr_num <= num || num < 0 ){
			return null;
		}
		return( Stencil_List_[num] );
	}
	
	public Shader GetHiddenShader()
	{
		return( Hidden_Shader_ );
	}
	
	public Shader GetHiddenShader( int num )
	{
		int	arr_num = Hidden_List_.Count;
		if( arr_num <= num || num < 0 ){
			return null;
		}
		return( Hidden_List_[num] );
	}
}
