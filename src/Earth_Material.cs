/*
 * On Awake, replaces the shader of this object's material with the one chosen by earth_shader_
 * from five inspector slots, then sets its _TintColor to color_. If the chosen slot is unassigned,
 * the existing shader stays in place, but the tint is still applied.
 */
using UnityEngine;

public class Earth_Material : MonoBehaviour {
  public enum EARTH_SHADER
  {
    TPP_Add_vertexcolor,
    TPP_Transparent_vertexcolor,

    TPP_Shader_Other_01,
    TPP_Shader_Other_02,
    TPP_Shader_Other_03,
  }

	[SerializeField]
  EARTH_SHADER earth_shader_=EARTH_SHADER.TPP_Add_vertexcolor;
	[SerializeField]
  Shader add_vertex_;
	[SerializeField]
	Shader transparent_vertext;

	[SerializeField]
	Shader other_01_;
	[SerializeField]
	Shader other_02_;
	[SerializeField]
	Shader other_03_;

	[SerializeField]
  Color color_ = Color.white;

  void Awake() {
    //地球のマテリアルを変更する
    Renderer Earth_meshrenderer = GetComponent<Renderer>();
		// Reading Renderer.material gives this renderer its own material instance, so these
		// changes don't affect the shared material asset.
		if ( Earth_meshrenderer && Earth_meshrenderer.material) {
			
			//マテリアルを変更する
      //地球用のシェーダーにリソースで設定したやつ
			switch(earth_shader_)
			{
			case EARTH_SHADER.TPP_Add_vertexcolor:
        if ( add_vertex_ ) {
          Earth_meshrenderer.material.shader = add_vertex_;
        }
        break;
			case EARTH_SHADER.TPP_Transparent_vertexcolor:
				if ( transparent_vertext )
				{
					Earth_meshrenderer.material.shader = transparent_vertext;
				}break;

			case EARTH_SHADER.TPP_Shader_Other_01:
				if(other_01_)
				{
					Earth_meshrenderer.material.shader=other_01_;
				}break;
			case EARTH_SHADER.TPP_Shader_Other_02:
				if(other_02_)
				{
					Earth_meshrenderer.material.shader=other_02_;
				}break;
			case EARTH_SHADER.TPP_Shader_Other_03:
				if(other_03_)
				{
					Earth_meshrenderer.material.shader=other_03_;
				}break;
			}
			
			//地球の色を変更します
			Earth_meshrenderer.material.SetColor("_TintColor",color_);
		}
	}
}
