/*
 * Places the sprites for one base part: a main sprite, up to four division sprites and the
 * connection-point sprites. Offsets are held in texture pixels and converted to metres with
 * PARTS_TEXTURE_METER_PER_PIX. Division offsets are also rotated and moved to their quadrant. An
 * empty sprite name hides the matching sprite, and the main sprite is hidden by deactivating its
 * GameObject, not its renderer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TPP.MB;

public class MbTexture : MonoBehaviour
{
	/// <summary>
	/// Metres per texture pixel; 256 pixels come to 18.75 m.
	/// </summary>
	public const float PARTS_TEXTURE_METER_PER_PIX = 0.07324219f; ///< テクスチャー座標系座標からゲームワールド座標系(m)座標へのスケール値
	[SerializeField]
	private tk2dSprite _Sprite;

	[SerializeField]
	private tk2dSprite[] _DivisionSprite;

	[SerializeField]
	private tk2dSprite[] _CPSprite;

  /// <summary>
  /// Centre of each of the four divisions relative to the plant, one per quadrant; the index passed
  /// to SetDivision must be 0 to 3.
  /// </summary>
  private static readonly Vector3[] DIVISION_POS_XZ = new Vector3[] {
    new Vector3( 12.5f,  12.5f, 0.0f ),
    new Vector3( 12.5f, -12.5f, 0.0f ),
    new Vector3(-12.5f, -12.5f, 0.0f ),
    new Vector3(-12.5f,  12.5f, 0.0f ),
  };

  // 優先度変換テーブル
  static Dictionary<string, int> bridge_priority_table_;

	// 優先度変換テーブル
  static Dictionary<string, int> division_priority_table_;

	// 優先度変換テーブル
  static Dictionary<string, int> cp_priority_table_;

  /// <summary>
  /// Textureセット
  /// </summary>
  /// <param name="sprite_name">スプライト名</param>
  /// <param name="num">優先度の種類</param>
  public void SetTexture(string sprite_name, TexPriorityKind num)
  {
    // Hiding goes through SetShowEnable, which deactivates the sprite's whole GameObject.
    if (String.IsNullOrEmpty(sprite_name))
    {
      SetShowEnable = false;
      return;
    }

    #region TPP_MB
		Vector3 pos = Vector3.zero;
      switch (sprite_name)
      {
        case "mb_brdg_plnt_alp":
          {
            // 0x0100 is 256 pixels, about 18.75 m after scaling; 0x0400 is 1024 pixels, about 75
            // m.
            pos.y = 0x0100;
          }
          break;

        case "mb_brdg_clst_alp":
          {
            pos.y = 0x0400;
          }
          break;

        default:
          {
          }
          break;
      }

			pos *= PARTS_TEXTURE_METER_PER_PIX;
			_Sprite.transform.localPosition = pos;

			_Sprite.SetSprite(sprite_name);
      // The draw order is the numeric value of the priority kind.
      _Sprite.SortingOrder = (int)num;
      #endregion

      // Every sprite in this class gets the same uniform scale, 2 × 0.07324219 × 1000 / 10, about
      // 14.65.
      _Sprite.scale = GetMeshScaleMeter();
      SetShowEnable = true;
  }

  /// <summary>
  /// Sprite.Scale値セット
  /// </summary>
  /// <param name="scale">スケール値</param>
  public void SetScale(Vector3 scale)
  {
    _Sprite.scale = scale;
  }

  /// <summary>
  /// テクスチャセット
  /// </summary>
  /// <param name="i">プラントの何番目の式典テクスチャか</param>
  /// <param name="sprite_name">スプライト名</param>
  public void SetDivision(int i, string sprite_name, float rot)
  {
    // Only the renderer is disabled here, so the sprite object stays active.
    if (String.IsNullOrEmpty(sprite_name))
    {
      _DivisionSprite[i].GetComponent<Renderer>().enabled = false;
      return;
    }
    // 式典の中心
    Vector3 pos = Vector3.zero;
      // Names without a case keep a zero offset and sit at the division centre.
      switch (sprite_name)
      {
        case "dv_0110_alp":
          {
            pos.y = 0x0100;
          }
          break;
        case "dv_0111_alp":
          {
            pos.y = -0x0100;
          }
          break;
        case "dv_0120_alp":
          {
            pos.y = 0x0100;
          }
          break;
        case "dv_0121_alp":
          {
            pos.y = -0x0100;
          }
          break;

        case "dv_0500_alp":
          {
            pos.x = 0x0080;
            pos.y = -0x0080;
          }
          break;
        case "dv_0510_alp":
          {
            pos.x = 0x0000;
            pos.y = -0x0100;
          }
          break;
        default:
          {
          }
          break;
      }

      pos *= PARTS_TEXTURE_METER_PER_PIX;

			// The offset is rotated by -rot degrees. For rot 90 the offset (0, 18.75) becomes
			// (18.75, 0); after the centre (12.5, 12.5) is added and y is negated, it ends at
			// (31.25, -12.5).
			float rad = rot * Mathf.Deg2Rad;
			float sin = Mathf.Sin(rad);
			float cos = Mathf.Cos(rad);
			Vector3 tmp = pos;
			pos.x = tmp.x * cos + tmp.y * sin;
			pos.y = -tmp.x * sin + tmp.y * cos;

			pos += DIVISION_POS_XZ[i];

      // The y axis is flipped after the quadrant centre is added, so the table centres are given
      // in the flipped space.
      pos.y *= -1;

			_DivisionSprite[i].transform.localPosition = pos;

			// テクスチャを回転する
			_DivisionSprite[i].transform.localRotation = Quaternion.Euler(0.0f, 0.0f, rot);

    #region TPP_MB
      _DivisionSprite[i].SetSprite(sprite_name);
      // Divisions 0 to 3 draw at orders -5 to -2, so later divisions appear over earlier ones.
      _DivisionSprite[i].SortingOrder = -5 + i;
      #endregion


      _DivisionSprite[i].scale = GetMeshScaleMeter();
      _DivisionSprite[i].GetComponent<Renderer>().enabled = true;
  }

  /// <summary>
  /// テクスチャセット
  /// </summary>
  /// <param name="i">プラントのC/P番目の式典テクスチャか</param>
  /// <param name="sprite_name">スプライト名</param>
  public void SetCP(int i, string sprite_name)
  {
    // The C/P index selects a slot in _CPSprite; the on and off variants of a sprite share one
    // offset.
    if (String.IsNullOrEmpty(sprite_name))
    {
      _CPSprite[i].GetComponent<Renderer>().enabled = false;
      return;
    }
    // 式典の中心
    Vector3 pos = Vector3.zero;

    // There is no default case, so an unlisted name keeps a zero offset.
    switch (sprite_name)
    {
			// CPは"mb_fndt_plant_cp0" + (数)と"mb_fndt_clst_cp0" + (数)を足して2つで1ペアの意味を成す
      case "mb_fndt_plnt_cp00_on_alp":
			case "mb_fndt_plnt_cp00_off_alp":
				{
					pos.x = -0x0080;
					pos.y = -0x0200;
				}
				break;
			case "mb_fndt_plnt_cp01_on_alp":
			case "mb_fndt_plnt_cp01_off_alp":
				{
					pos.x = 0x0180;
					pos.y = -0x01a0;
				}
				break;
			case "mb_fndt_plnt_cp02_on_alp":
			case "mb_fndt_plnt_cp02_off_alp":
				{
					pos.x = 0x01c0;
					pos.y = 0x00a0;
				}
				break;
			case "mb_fndt_plnt_cp03_on_alp":
			case "mb_fndt_plnt_cp03_off_alp":
				{
					pos.x = 0x0180;
					pos.y = 0x0140;
				}
				break;
			case "mb_fndt_plnt_cp04_on_alp":
			case "mb_fndt_plnt_cp04_off_alp":
				{
					pos.x = 0x0040;
					pos.y = 0x0220;
				}
				break;
			case "mb_fndt_plnt_cp05_on_alp":
			case "mb_fndt_plnt_cp05_off_alp":
				{
					pos.x = -0x01a0;
					pos.y = 0x0190;
				}
				break;
			case "mb_fndt_plnt_cp06_on_alp":
			case "mb_fndt_plnt_cp06_off_alp":
				{
					pos.x = -0x01b0;
					pos.y = 0x00c0;
				}
				break;
			case "mb_fndt_plnt_cp07_on_alp":
			case "mb_fndt_plnt_cp07_off_alp":
				{
					pos.x = -0x0160;
					pos.y = -0x0100;
				}
				break;
			case "mb_fndt_clst_cp00_on_alp":
			case "mb_fndt_clst_cp00_off_alp":
				{
					pos.x = 0x0000;
					pos.y = -0x0100;
				}
				break;
			case "mb_fndt_clst_cp01_on_alp":
			case "mb_fndt_clst_cp01_off_alp":
				{
					pos.x = 0x0080;
					pos.y = -0x0080;
				}
				break;
			case "mb_fndt_clst_cp07_on_alp":
			case "mb_fndt_clst_cp07_off_alp":
				{
					pos.x = -0x0080;
					pos.y = -0x0080;
				}
				break;
    }
    pos *= PARTS_TEXTURE_METER_PER_PIX;//メートルにして
    _CPSprite[i].transform.localPosition = pos;

			// CPは"on"と"off"でどちらも出来たら、例えif文入れてなくても、Renderer.materialのテクスチャ上書きするからまずい
			_CPSprite[i].GetComponent<Renderer>().enabled = true;

      _CPSprite[i].SetSprite(sprite_name);    
    #region TPP_MB
      // -7 is below the -5 to -2 range that SetDivision uses.
      _CPSprite[i].SortingOrder = -7;         // 式典の集まる層より下に見せたい。
      #endregion

      _CPSprite[i].scale = GetMeshScaleMeter();
      _CPSprite[i].GetComponent<Renderer>().enabled = true;
  }

  /// <summary>
  /// スケールをメートル単位で取得（Sprite.Scale合わせて調整）
  /// </summary>
  /// <returns>スケール値</returns>
  private Vector3 GetMeshScaleMeter()
  {
    return(Vector3.one * 2.0f * PARTS_TEXTURE_METER_PER_PIX * 1000 / 10.0f);
  }

  /// <summary>
  /// Write-only; toggling the GameObject also hides any child objects of the main sprite.
  /// </summary>
  public bool SetShowEnable
  {
	  set
	  {
      _Sprite.gameObject.SetActive(value);
	  }
  }
}
