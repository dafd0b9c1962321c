/*
 * Renders one row of the rival table from a RivalListItemData: the rank from the row index, each
 * stat as text, and the record as won/lost. A row without data keeps its rank number, shows a
 * single space in every other field, uses the rival colour and hides the highlight. Select updates
 * both the stored data's selected_ flag and the highlight sprite. SetColor tints every text field
 * and both icons with either the self or the rival colour.
 */
using UnityEngine;

public class RivalListItem : NewBaseListItem< RivalListItem, RivalListItemData > {
  [SerializeField]
  private LocalizeTextMesh TextRank_;

  [SerializeField]
  private LocalizeTextMesh TextOnlineId_;

  [SerializeField]
  private LocalizeTextMesh TextFobPoint_;

  [SerializeField]
  private LocalizeTextMesh TextPfPoint_;

  [SerializeField]
  private LocalizeTextMesh TextStaffCount_;

  [SerializeField]
  private LocalizeTextMesh TexMbCount_;

  [SerializeField]
  private LocalizeTextMesh TexBattlePoint_;

  [SerializeField]
  private LocalizeTextMesh TextWinLose_;

  [SerializeField]
  private LocalizeTextMesh TextWinRate_;

  [SerializeField]
  private tk2dSprite SpriteFobIcon_;

  [SerializeField]
  private tk2dSprite SpriteRankIcon_;

  [SerializeField]
  private tk2dSprite SpriteSelect_;

  /// <summary>
  /// Both colours default to opaque white, so self and rival rows look the same until the colours
  /// are set in the inspector.
  /// </summary>
  [SerializeField]
  private Color ColorSelf_ = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

  [SerializeField]
  private Color ColorRival_ = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

  public override void SetData( RivalListItemData data, bool is_exist ) {
    base.SetData( data, is_exist );

    if ( is_exist ) {
      // The displayed rank is the row index plus one rather than a stored value.
      TextRank_.SetText( ( index + 1 ).ToString() );
      TextOnlineId_.SetText( data.online_id_ );
      TextFobPoint_.SetText( data.fob_point_.ToString() );
      TextPfPoint_.SetText( data.pf_point_.ToString() );
      TextStaffCount_.SetText( data.staff_.ToString() );
      TexMbCount_.SetText( data.mb_.ToString() );
      TexBattlePoint_.SetText( data.battle_.ToString() );
      TextWinLose_.SetText( data.won_.ToString() + "/" + data.lost_.ToString() );
      TextWinRate_.SetText( data.win_rate_to_s );

      // Highlight visibility comes from the data, so a row bound to already selected data shows it
      // without another Select call.
      SetColor( data.is_self_ );
      (SpriteSelect_.GetComponent< Renderer >()).enabled = data.selected_;
    }
    else {
      TextRank_.SetText( ( index + 1 ).ToString() );
      TextOnlineId_.SetText( " " );
      TextFobPoint_.SetText( " " );
      TextPfPoint_.SetText( " " );
      TextStaffCount_.SetText( " " );
      TexMbCount_.SetText( " " );
      TexBattlePoint_.SetText( " " );
      TextWinLose_.SetText( " " );
      TextWinRate_.SetText( " " );

      SetColor( false );
      (SpriteSelect_.GetComponent< Renderer >()).enabled = false;
    }
  }

  public override void Select( bool is_select ) {
    base.Select( is_select );

    // Writing the flag into data_ keeps the stored row data in step with the visible highlight.
    data_.selected_ = is_select;
    ( SpriteSelect_.GetComponent< Renderer >()).enabled = is_select;
  }

  private void SetColor( bool is_self ) {
    Color c = is_self ? ColorSelf_ : ColorRival_;
    // SpriteSelect_ is not tinted, so the highlight keeps its own colour on both self and rival
    // rows.
    TextRank_.color = c;
    TextOnlineId_.color = c;
    TextFobPoint_.color = c;
    TextPfPoint_.color = c;
    TextStaffCount_.color = c;
    TexMbCount_.color = c;
    TexBattlePoint_.color = c;
    TextWinLose_.color = c;
    TextWinRate_.color = c;
    SpriteFobIcon_.color = c;
    SpriteRankIcon_.color = c;
  }
}
