/*
 * Shows a rank sprite and a point value, getting the sprite index for a rank from the scene's
 * RankSpriteIndex. Start fills both with a random rank from 0 to 28, since integer Random.Range
 * excludes its maximum, and a fixed 99999 points.
 */
using UnityEngine;
using Tpp;

public class RatingWindow : MonoBehaviour {

  [SerializeField]
  private SceneDeployment SceneManage_;

  [SerializeField]
  private tk2dSprite SpriteRank_;

  [SerializeField]
  private LocalizeTextMesh TextPoint_;

	void Start () {
    // ランクスプライトのインデックスはSceneManage_.RankSpriteIndex( rank )で取得する
    // Randomに回ってるのはテスト用
    SetRateRank( Random.Range( 0, 29 ) );
    SetPoint( 99999 );
	}

  public void SetRateRank( int rank ) {
    SpriteRank_.SetSprite( SceneManage_.RankSpriteIndex( rank ) );
  }

  public void SetPoint( int point ) {
    TextPoint_.SetText( point.ToString() );
  }
}
