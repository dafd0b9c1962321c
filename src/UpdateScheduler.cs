/*
 * Combines four localized parts (section, span, last update and next update) into one line on this
 * object's own LocalizeTextMesh. Each Set method passes its numbers as format arguments to its own
 * part. Refresh reads each part's current text and joins the four with single spaces, so Start
 * must have run first for SchedulerText_ to be assigned.
 */
using UnityEngine;
using Tpp;

public class UpdateScheduler : MonoBehaviour {

  // 節-期間-更新(実施)等締切日時-更新予定日時
  // 節、キャンペーン期間、次回更新予定等々のデータ用
  // 3つともテキストはそれぞれのLocalize_id_を利用します
  // 4つとも表示データを生成する処理は持ってるので、Refreshで文字列結合継いで表示データ作りましょう
  // ( 複数に分けてるのはおなじ文字列見たらループさせなきゃいけないからここで分けてます )
  // 最後に、Refreshよぶときにs、Class使ってsetしてください
  // ( そのままString使いましょうとか、変数呼んでるとかやめてください )


  [SerializeField]
  private LocalizeTextMesh Section_;

  [SerializeField]
  private LocalizeTextMesh Span_;

  [SerializeField]
  private LocalizeTextMesh LastUpdate_;

  [SerializeField]
  private LocalizeTextMesh NextUpdate_;

  // {0} : 節
  // {1} : 期間
  // {2} : 最終更新
  // {3} : 次回更新
  private const string base_fomat_ = "{0} {1} {2} {3}";

  private LocalizeTextMesh SchedulerText_;


  // 基本文字列作成
  // 基になるデータを更新したらRefreshすること
  public void Refresh() {
    // For example, parts reading A, B, C and D produce "A B C D"; a part with empty text still
    // leaves its separating spaces.
    string s = string.Format( base_fomat_, Section_.GetText(), Span_.GetText(), LastUpdate_.GetText(), NextUpdate_.GetText() );

    SchedulerText_.SetText( s );
  }

  #region 個別文字データ用

  // Localizeidには{0}を利用可能に設定すること
  // 複数用いる場合はそれに合わせて{1}のように順に設定すること
  // 各Localizeid番号に設定されてる文字列中の{0}部分はここで受け取ってる引数に置き換わる
  public void SetSection( int section ) {
    Section_.SetFormat( new object[]{ section } );
  }

  public void SetSpan( int start_m, int start_d, int end_m, int end_d ) {
    // Arguments map in order to {0} through {3}: start month, start day, end month, end day.
    Span_.SetFormat( new object[]{ start_m, start_d, end_m, end_d } );
  }

  public void SetLastUpdate( int y, int m, int d, int t ) {
    // Arguments map in order to {0} through {3}: year, month, day, then t.
    LastUpdate_.SetFormat( new object[]{ y, m, d, t } );
  }

  public void SetNextUpdate( int y, int m, int d, int t ) {
    NextUpdate_.SetFormat( new object[]{ y, m, d, t } );
  }

  #endregion 個別文字データ用

  void Start () {
    // The combined text goes to a LocalizeTextMesh on this same object, and Refresh depends on it
    // being present.
    SchedulerText_ = GetComponent< LocalizeTextMesh >();
    SetSection( 9 );
    SetSpan( 2, 21, 2, 28 );
    SetLastUpdate( 2015, 2, 21, 15 );
    SetNextUpdate( 2015, 2, 21, 18 );

    Refresh(); // とりあえずInitで全体を更新かなと
  }
}
