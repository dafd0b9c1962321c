/*
 * Shows a data list inside a tk2d scroll area, using a small pool of row objects that get new data
 * as the content scrolls, and can zoom the whole list into an enlarged view and back. Start caches
 * the transform, collider and camera and hooks click and scroll events, and Init then sizes the
 * collider, builds the pool and sets up the mask, bars and fixed column. Each scroll event goes to
 * OnScrollBar and OnScroll, and OnScroll moves rows that have left the visible band to the other
 * end with new data indices. SetScale starts two iTween value tweens of equal length:
 * OnUpdateScale sizes everything for each frame, and the content move ends in OnCompleteScale.
 * current_value_ is 0 for normal and 1 for enlarged, and is_scaling_ blocks overlapping zooms.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// <summary>
// リスト親クラス（軽量版わ）
// </summary>
public class BaseListLight<T1,T2,T3> : MonoBehaviour
	where T1 : BaseListLight<T1,T2,T3>
	where T2 : BaseListItemLight<T2,T3>
	where T3 : new()
{
	// <summary>
	// 描画するアイテムのリスト
	// </summary>
	protected List<T2>	item_list_ = new List<T2>();	// アイテムリスト

	// <summary>
	// データリスト
	// </summary>
	protected List<T3>	data_list_ = new List<T3>();	// データリスト

	// <summary>
	// 最後に選択したアイテム
	// </summary>
	protected T2 last_select_item_ = null;	// 最後に選択したアイテム

	[SerializeField]
	private tk2dUIScrollableAreaEx	_ScrollArea;
	[SerializeField]
	private AreaScroll				_Scroll;				// スクロールエリア
	[SerializeField]
	private T2						_ItemPrefab;			// Gridプレハブ
	[SerializeField]
	private float					_Margin;				// プレハブの余白
	[SerializeField]
	private ListMask				_ListMask;
	[SerializeField]
	private Transform				_RootContents;			// コンテンツの親
	[SerializeField]
	private Transform				_ContentTransform;		// スクロールエリア内コンテンツ
	[SerializeField]
	private Camera					_Camera;				// カメラ
	[SerializeField]
	private Transform				_TouchTransform;		// 右クリック位置
	[SerializeField]
	private tk2dSlicedSprite		_ScrollAreaLine;		// エリアライン

	// <summary>
	// マルチ選択可能かどうか
	// </summary>
	[SerializeField]
	private bool _MultiSelect = false;	// マルチ選択可能かどうか
	[SerializeField]
	private Vector2 _ItemSize	= Vector2.one;	// アイテム内のスプライトサイズ
	[SerializeField]
	private Vector2 _BoneSize	= Vector2.one;	// 骨のサイズ
	[SerializeField]
	private Vector2 _BoneOffset	= Vector2.one;	// 骨のオフセット
	[SerializeField]
	private int _DrawItemCount = 1;	// 画面に表示できる最大アイテム数
	[SerializeField]
	private int _LimitItemObjCount = 1;	// アイテム描画のリミット余裕
	[SerializeField]
	private Vector2 _AreaScale = Vector2.one;	// エリアの大きさ
	[SerializeField]
	private float _ListScale = 2.0f;		// リストの大きさ
	[SerializeField]
	private float _ScaleTime = 0.2f;		// リストが拡大する時間

	//================================
	// スクロールバー
	//================================
	[SerializeField]
	private ListBar	_ScrollBarX;
	[SerializeField]
	private ListBar	_ScrollBarY;

	//================================
	// 行固定
	//================================
	[SerializeField]
	private ListColumn	_ListColumn;

	//================================
	// 拡大後の背景画像
	//================================
	[SerializeField]
	private Transform	_ListBG;
	[SerializeField]
	private tk2dBaseSprite	_BGMask;	// リスト背景用マスク

	[SerializeField]
	private ChangeSortingLayer _ChangLayer;
	[SerializeField]
	private string	_DefaultLayerName		= "Default";
	[SerializeField]
	private string	_ScaleLayerName			= "ExList";
	[SerializeField]
	private float	_ScaleOffsetZ			= 0.005f;
	private tk2dUIItem scroll_ui_item_		= null;
	private Transform transform_			= null;
	private Transform content_transform_	= null;
	private BoxCollider box_collider_		= null;
	List<Transform> bone_list_				= new List<Transform>();
	private Vector2 content_length_			= Vector2.zero;
	private Vector2 area_length_			= Vector2.zero;
	private float	current_value_			= 0.0f;					// スケール
	public	event Action<float>	OnEndScale;
	private Vector3 ori_pos_				= Vector3.zero;
	private Vector3 target_pos_				= Vector3.zero;
	private bool	is_scaling_				= false;

	protected BoxCollider box_collider
	{
		get{ return box_collider_; }
	}

	public bool allow_scrolling
	{
		// SetScale sets this to false and OnCompleteScale sets it back to true, so a value written
		// here during a zoom is overwritten.
		get{ return _Scroll.allow_scrolling; }
		set{ _Scroll.allow_scrolling = value; }
	}

	public bool is_scaling{
		// True from SetScale until OnCompleteScale runs at the end of the move tween.
		get{ return is_scaling_; } }

	// <summary>
	// 初期化
	// </summary>
	public virtual void Init( List<T3> data_list )
	{
		// Start must have run first, because box_collider_ and transform_ used below are only
		// assigned there.
		content_transform_ = _ScrollArea.contentContainer.transform;
		// Does nothing in this class; an override can reset its own state before the new data is
		// taken.
		Clear();

		// データを受け取る
		data_list_ = data_list;
		
		// ドロップ判定の大きさ
		var col_size = box_collider_.size;
		col_size.x = _ItemSize.x;
		// Height covers _DrawItemCount rows with no margin after the last one: size 100, margin
		// 10, five rows gives 110*5-10 = 540.
		col_size.y = ( _ItemSize.y + _Margin ) * _DrawItemCount - _Margin;
		box_collider_.size = col_size;

		var col_center = box_collider_.center;
		col_center.x = ( box_collider_.size.x - 80 ) / 2.0f;
		// A negative half-height center makes the box extend downward from the origin, the same
		// direction AddItem places rows.
		col_center.y = box_collider_.size.y / 2.0f * -1.0f;
		box_collider_.center = col_center;

		// 画面上に表示できる以上にアイテムがあったら生成しない (軽量かのため)
		for (int i = 0; i < data_list.Count && i < ( _DrawItemCount + _LimitItemObjCount ) ; i++)
		{
			// アイテム生成
			AddItem( data_list, i, true );
		}
		// 足りない分を生成する。
		for (int i = data_list.Count; i < _DrawItemCount; i++)
		{
			// アイテム生成
			AddItem( data_list, i, false );
		}

		// コンテントのサイズを設定
		int contentCount	= Mathf.Max( data_list_.Count, item_list_.Count );
		// contentCount is at least the pool size, so short data lists still scroll as one full
		// screen: 3 data rows with _DrawItemCount 5 gives 3 real rows plus 2 blank ones, and 5
		// rows of 100 plus margin 10 give 540.
		float contentHeight	= (_ItemSize.y + _Margin) * contentCount - _Margin;// 最後の下マージンは不要
		content_length_.x	= _ItemSize.x;
		content_length_.y	= contentHeight;
		_ScrollArea.ContentLength = content_length_;
		_ScrollArea.VisibleAreaLength = box_collider_.size;
		// area_length_ keeps the unscaled visible size, and OnUpdateScale lerps from it toward the
		// enlarged size.
		area_length_ = _ScrollArea.VisibleAreaLength;

		// The mask, area line and bars read the content and visible lengths, so they are set up
		// only after those are assigned above.
		_ListMask.Init( _ScrollArea.VisibleAreaLength );
		SetScrollAreaLine();
		InitScrollBar();

		_ListColumn.Init();

		// マスク情報設定
		var mask_offset = Vector3.zero;
		var mask_size = _BoneSize;

		// マスク位置補正 (仮)
		mask_offset.x = ( -_BoneSize.x / 2.0f );
		// マスク高さ補正 (仮)
		mask_size.y = _ScrollArea.VisibleAreaLength.y;

		// The bone mask is shifted left by half a bone width and is as tall as the visible area.
		_ListMask.SetBoneMask( mask_offset, mask_size );

		// Puts the content at the top and runs one pass of row placement and column update.
		OnUpdateMoveScrollList( Vector3.zero );

		// Enlarged position of _RootContents: the world origin in this object's local space, moved
		// left by half the enlarged area width and up by half its height, keeping the original
		// depth.
		target_pos_		= transform_.InverseTransformPoint( Vector3.zero );
		target_pos_.z	= ori_pos_.z;
		target_pos_.x	-= area_length_.x * _AreaScale.x / 2.0f;
		target_pos_.y	+= area_length_.y * _AreaScale.y / 2.0f;
	}

	// <summary>
	// リストのクリア
	// </summary>
	public virtual void Clear()
	{
	}

	public void SetScale( float value, Vector3 touch_pos )
	{
		// A zoom request during a running zoom is dropped, not queued.
		if( is_scaling_ ) 	return;
		is_scaling_ = true;
		iTween.Stop( _ScrollArea.gameObject );
		// スクロールを禁止
		_Scroll.allow_scrolling	= false;
		//	慣性でのスクロールを強制的に止める
		_Scroll.StopScroll();

		// is_change is true only for a shrink (value 0) and tells OnCompleteScale to restore the
		// layer and depth. Callers only enlarge when current_value_ is not 1 and only shrink when
		// it is not 0, so each z push here is paired with one pull there.
		bool is_change = true;
		if( value != 0.0f ){
			is_change = false;
			this.ChangeSortingLayer( _ScaleLayerName );
			var pos = transform_.localPosition;
			pos.z += _ScaleOffsetZ; // チラつき防止
			transform_.localPosition = pos;
		}

		// なめらかにスケールを変更。
		var ht = new Hashtable();
		// Tweens from the current zoom to the requested one and calls OnUpdateScale each frame;
		// current_value_ takes the target at once, so it already holds the end value during the
		// tween.
		ht["from"]				= current_value_;
		ht["to"]				= value;
		ht["time"]				= _ScaleTime;
		ht["onupdate"]			= "OnUpdateScale";
		ht["onupdatetarget"]	= gameObject;
		iTween.ValueTo( gameObject, ht );
		current_value_ = value;

		// コンテント座標修正
		float scale = Mathf.Lerp(1.0f, _ListScale, value);
		var view_scale = Vector2.one;
		view_scale.x = Mathf.Lerp(1.0f, _AreaScale.x, value);
		view_scale.y = Mathf.Lerp(1.0f, _AreaScale.y, value);

		var target = Vector3.zero;
		// On shrink, or when the enlarged area height equals the list scale and the data exactly
		// fills one screen, the content keeps its scroll fraction: content 10990, visible 540,
		// fraction 0.5 gives y = 10450*0.5 = 5225.
		if( scale == 1.0f || (_AreaScale.y == _ListScale && _DrawItemCount == data_list_.Count )) {
			target = content_transform_.localPosition;
			target.x = 0.0f;
			target.y = ((content_length_.y - _ScrollArea.VisibleAreaLength.y) * _ScrollArea.Value.y);
		}
		else{
			// Converts the touch to world space at _TouchTransform's depth from the camera, then
			// reads it back in local space.
			target = touch_pos;
			target.z = _TouchTransform.position.z - 
						_Camera.transform.position.z;	// ズレ
			_TouchTransform.position = _Camera.ScreenToWorldPoint( target );
			target = _TouchTransform.localPosition;
			// Works out to scale*old - (scale-1)*p, the zoom about point p; x is pinned to 0, so
			// only vertical position follows the touch.
			target = -target * (scale - 1.0f);
			target.x = 0;
			target.y += content_transform_.localPosition.y * scale;
			target.z = 0;
		}

		// Background mask and icon collider changes happen at the start of an enlarge, and
		// OnCompleteScale undoes them at the end of a shrink.
		if( scale != 1.0f ) {
			_BGMask.GetComponent<Renderer>().enabled = true;
			Common.Instance().GetManager<CommonUIManager>().ReturnIconColActive(false);
		}

		// Moves the content over the same _ScaleTime as the scale tween, so both finish together;
		// completion calls OnCompleteScale with is_change.
		ht = new Hashtable();
		ht.Add( "name", "ScrollListMove2" );
		ht.Add( "from", content_transform_.localPosition );
		ht.Add( "to", target );
		ht.Add( "time", _ScaleTime );
		ht.Add( "onupdate", "OnUpdateMoveScrollList" );
		ht.Add( "onupdatetarget", gameObject );
		ht.Add( "oncomplete", "OnCompleteScale" );
		ht.Add( "oncompletetarget", gameObject );
		ht.Add( "oncompleteparams", is_change );
		iTween.ValueTo( gameObject, ht );

		// バー更新
		var max = area_length_;
		max.x *= view_scale.x;
		max.y *= view_scale.y;
		// Bar target is |target| over the overflow of scaled content past the enlarged view, and 0
		// when there is none: content 10990 at scale 2 is 21980, view 540*1.5 = 810, and target
		// 5000 gives 5000/21170 ≈ 0.236.
		Vector2 temp = content_length_*scale - max;
		Vector2 ret = temp;
		ret.x = temp.x == 0.0f ? 0.0f : Mathf.Abs( target.x / temp.x );
		ret.y = temp.y == 0.0f ? 0.0f : Mathf.Abs( target.y / temp.y );
		SetBarValue( ret );

		// Bars fade in while zooming in and fade out when the scale goes back to 1.
		FadeScrollBar( _ScaleTime, _ScrollArea.Value, 1.0f != scale );
	}

	public List<T2> GetSelectItem()
	{
		// Builds a new list on each call, in pool order, and returns it empty when nothing is
		// selected.
		return item_list_.FindAll( _s => {
			bool IS_SELECT = true;
			return IS_SELECT == _s.IsSelect();	// 選択していたらtrueを返す
		});
	}

	public void TouchList( bool touch )
	{
		// Affects every pooled row, blank rows included.
		for( int i = 0; i < item_list_.Count; i++ )
		{
			item_list_[i].TouchEnabled( touch );
		}
	}



	//==========================================
	// プライベート関数
	//==========================================


	// <summary>
	// アイテムの追加
	// </summary>
	private void AddItem( List<T3> data_list, int i,bool touchable = true )
	{
		// アイテム生成
		var g = Instantiate( _ItemPrefab ) as T2;
		// The row is added to the pool before its data is set, and i is both its data index and
		// its row.
		item_list_.Add( g );
		
		// Real rows get data at index i and a subscription to OnEndScale; blank rows get a fresh
		// T3 and no subscription. Both start with touch off until EndSelectAnimation or
		// OnCompleteScale turns it on.
		if( touchable ) {
			// Gridデータ設定
			g._DataIndex = i;
			g.SetData( data_list[ g._DataIndex ],touchable  );
			g.SetOnSelect( Select );
			OnEndScale = ( Action<float> )System.Delegate.Combine( OnEndScale, new Action<float>( g.OnEndScale ) );
		}
		else{
			g.SetData( new T3(), touchable );
			g.SetOnSelect( Select );
		}
		g.SetOnEndSelectAnim( EndSelectAnimation );
		g.TouchEnabled(false);

		// D4 zero-pads the index: row 7 is named with the suffix 0007.
		g.gameObject.name = _ItemPrefab.name + i.ToString( "D4" );

		// 位置調整
		var pos = Vector3.zero;
		// Center of row i: size 100, margin 10, i = 2 gives -220 - 50 = -270.
		pos.y = -i * ( _ItemSize.y + _Margin ) - _ItemSize.y / 2.0f;// アイテムの大きさを半分足す

		// アイテム情報設定
		var item_tra = g.transform;
		// Parent is set before localPosition, so the position is relative to _ContentTransform.
		item_tra.parent			= _ContentTransform;
		item_tra.localPosition	= pos;
		item_tra.localRotation	= Quaternion.identity;
		item_tra.localScale		= Vector3.one;

		// 骨情報整理
		var bone_tra = g.bone;
		var bone_pos = bone_tra.localPosition;
		bone_pos.x = _BoneOffset.x;
		bone_pos.y = _BoneOffset.y;
		// Only x and y come from _BoneOffset, and the bone keeps its z; the list lets SetBoneScale
		// counter-scale it later.
		bone_tra.localPosition = bone_pos;
		bone_list_.Add( bone_tra );

	}

	// <summary>
	// 決定後の話たまでの処理
	// </summary>
	virtual protected void Select( T2 list_item )
	{
		// All rows stop taking touches while the selection animation runs; the row's end callback,
		// EndSelectAnimation, turns them back on.
		foreach( T2 item in item_list_ ) {
			item.TouchEnabled( false );
		}
	
		if( _MultiSelect ) {
			// 押していたら選択解除
			if( GetSelectItem().Contains( list_item ) ){
				last_select_item_ = list_item;
				last_select_item_.Select( false );
				EndSelectAnimation();
			}
			else{
				last_select_item_ = list_item;
				last_select_item_.Select( true );
			}
		}
		else{
			// Single select deselects the previous row first, so picking the same row again
			// deselects and then reselects it; an enlarged list also zooms back out.
			if( null != last_select_item_ ) {
				last_select_item_.Select( false );
			}
			
			last_select_item_ = list_item;
			last_select_item_.Select( true );

			if(current_value_ != 0.0f ) {
				SetScale( 0.0f, Vector3.zero );
			}
		}
	}

	virtual protected void EndSelectAnimation()
	{
		// Turns touch on for every pooled row, blank rows included.
		foreach( T2 item in item_list_ ) {
			item.TouchEnabled( true );
		}
	}

	// <summary>
	// 拡大後又は縮小後の処理
	// </summary>
	virtual protected void OnCompleteScale( bool is_change )
	{
		is_scaling_ = false;

		// スクロール許可
		_Scroll.allow_scrolling = true;

		// グリッド
		foreach( T2 grid in item_list_ )
		{
			// Rows take touches only after an enlarge; after a shrink they stay off.
			grid.TouchEnabled( !is_change );
		}

		// スクロールバー更新
		Vector2 max = _ScrollArea.ContentLength - _ScrollArea.VisibleAreaLength;
		Vector2 pos = content_transform_.localPosition;
		
		var ret = max;
		ret.x = max.x == 0.0f ? 0.0f : Mathf.Abs( pos.x / max.x );
		ret.y = max.y == 0.0f ? 0.0f : Mathf.Abs( pos.y / max.y );
		_ScrollArea.Value = ret;


		// 完了したら変更した値をスクリプトで渡す
		if( null != OnEndScale ){
			// Listeners get the final scale factor: 1 after a shrink, _ListScale after an enlarge.
			OnEndScale( Mathf.Lerp(1.0f, _ListScale, current_value_) );
		}

		// レイヤーを戻す
		if( is_change ) {
			// After a shrink, goes back to the default layer and takes away the z push added in
			// SetScale.
			this.ChangeSortingLayer( _DefaultLayerName );
			var pos_tra		= transform_.localPosition;
			pos_tra.z		-= _ScaleOffsetZ;	// チラつき防止
			transform_.localPosition = pos_tra;
			// マスク設定
			_ListMask.TouchEnable( false );

			_BGMask.GetComponent<Renderer>().enabled = false;
			Common.Instance().GetManager<CommonUIManager>().ReturnIconColActive(true);
		}
		else {
			// マスク設定
			_ListMask.TouchEnable( true );
		}
	}

	//==========================================
	// ライフサイクル
	//==========================================

	// <summary>
	// 開始
	// </summary>
	virtual protected void Start()
	{
		// アタッチ情報を保持しておく
		transform_ = transform;
		// Enlarging lerps _RootContents between this and target_pos_, and Init copies its z into
		// target_pos_.
		ori_pos_ = _RootContents.localPosition;// タッチ位置を補正する用

		// const 一番後ろに背景画像出すので。
		scroll_ui_item_ = _ScrollArea.backgroundUIItem;
		// くりっくしたときに拡大
		scroll_ui_item_.OnClickUIItem += OnClickScrollArea;

		// `as` yields null when the collider is not a BoxCollider.
		box_collider_ = scroll_ui_item_.GetComponent<Collider>() as BoxCollider;

		// スクロール検知追加
		_Scroll.OnScroll	+= OnScrollBar;	// 上下左右を検知する関数
		// Each scroll event updates the bars first and then the column and rows.
		_Scroll.OnScroll	+= OnScroll;

		// カメラ情報が未設定だったら
		if( null == _Camera ) {
			// Uses the main camera when none is assigned.
			_Camera = Camera.main;
		}
	}


	//=================================================
	// 関数
	//=================================================

	// <summary>
	// IT_Gesture用
	// </summary>
	private void OnMouse1( Vector2 pos )
	{
		// Every touch-down anywhere on screen comes here and may shrink an enlarged list.
		DownScrollAreaOutOfRange(pos);
	}

	// <summary>
	// IT_Gesture用
	// </summary>
	private void OnTouch( Touch touch )
	{
		// The Vector2 touch position widens to a Vector3 with z 0.
		OnMouse1( touch.position );
	}

	// <summary>
	// 有効化
	// </summary>
	private void OnEnable()
	{
		// イベント登録
		IT_Gesture.onTouchDownE		+= OnTouch;
	}

	// <summary>
	// 無効化
	// </summary>
	private void OnDisable()
	{
		// イベント解除
		IT_Gesture.onTouchDownE	-= OnTouch;
	}

	// <summary>
	// 破棄
	// </summary>
	private void Destroy()
	{
		// const 一番後ろに背景画像出すので。
		scroll_ui_item_.OnClickUIItem -= OnClickScrollArea;

		// スクロール検知解除
		_Scroll.OnScroll	-= OnScrollBar;	// 上下左右を検知する関数
		_Scroll.OnScroll	-= OnScroll;
	}



	// <summary>
	// エリアライン設定
	// </summary>
	private void SetScrollAreaLine()
	{
		// リストエリアラインのサイズ設定
		float TexelSize = _ScrollAreaLine.Collection.halfTargetHeight*2.0f;
		// Sizes the area line to the visible area times twice the sprite collection's
		// halfTargetHeight.
		_ScrollAreaLine.dimensions = _ScrollArea.VisibleAreaLength * TexelSize;

		// 完全に隠す。
		var color = _ScrollAreaLine.color;
		// The line starts fully transparent, and OnUpdateScale sets its alpha to the zoom value,
		// so it shows only as the list enlarges.
		color.a = 0.0f;
		UpdateScrollAreaLineColor( color );
	}


	// <summary>
	// エリアをクリックしたときにスケール
	// </summary>
	private void OnClickScrollArea( tk2dUIItem ui_item )
	{
		// Ignored during a zoom or when already enlarged, and also while scrolling or dragging, so
		// ending a drag does not zoom.
		if( is_scaling_ || current_value_ == 1.0f ) 
		{
			return;
		}

		// スクロール中はクリック無効
		if( _Scroll.is_scrolling ) {
			return;
		}

		// スクロール中はクリック無効
		if( _Scroll.drag_state != AreaScroll.DragState.None ) {
			return;
		}
		
		// 右クリックの場所でスケールさせる
		SetScale( 1.0f, ui_item.Touch.position );
	}

	// <summary>
	// エリアがダウンしたとき
	// </summary>
	private void DownScrollAreaOutOfRange( Vector3 touch_pos )
	{
		// スクロール中はクリック無効
		if( _Scroll.is_scrolling ) {
			return;
		}

		// Acts only when not tweening and the list is enlarged.
		if( is_scaling_ || current_value_ == 0.0f ) {
			return;
		}

		// エリア外ならスケール元に戻す
		Ray ray = _Camera.ScreenPointToRay(touch_pos);
		// Shrinks only when something was hit and none of the hits is this object; a touch that
		// hits no collider at all leaves the list enlarged.
		RaycastHit[] hit = Physics.RaycastAll(ray);
		if (hit != null && 0 < hit.Length)
		{
			int index = Array.FindIndex(hit, _s => _s.transform == transform_);
			if (index == -1)
			{
				SetScale( 0.0f, touch_pos );
			}
		}
	}



	//==================================================
	// 移動アニメ用関数
	//==================================================
 
	// <summary>
	// スケールのみの値更新
	// </summary>
	private void OnUpdateScaleScrollList( Vector3 scale )
	{
		// 中身
		_ContentTransform.localScale = scale;
		// The fixed column and the bones follow only the x scale.
		_ListColumn.SetScale( scale.x );

		// 骨
		SetBoneScale( scale.x );
	}

	// <summary>
		// スケールのみの値更新
		// </summary>
		private void OnUpdateMoveScrollList( Vector3 pos )
		{
			// ぽじしょんすろ
			content_transform_.localPosition = pos;

			// Each frame of the move tween also updates the column and moves rows.
			OnScroll( content_transform_.localPosition );
		}



	// <summary>
	// 値変更
	// </summary>
	private void OnUpdateScale( float value )
	{
		// Maps the 0..1 tween value to a scale: _ListScale 2 and value 0.5 give 1.5.
		float scale = Mathf.Lerp(1.0f, _ListScale, value);

		//=========================
		// ScrollAreaをscaleに合わせて設定
		//=========================
		_ScrollArea.ContentLength = content_length_ * scale;

		// スケール
		var scaleVec = Vector3.one * scale;
		// Depth is not scaled.
		scaleVec.z = 1.0f;

		// 中身
		OnUpdateScaleScrollList( scaleVec );

		Vector2 view_scale = Vector2.zero;
		// The visible area grows from area_length_ to area_length_ times _AreaScale.
		view_scale.x = Mathf.Lerp(area_length_.x, area_length_.x*_AreaScale.x, value);
		view_scale.y = Mathf.Lerp(area_length_.y, area_length_.y*_AreaScale.y, value);
		_ScrollArea.VisibleAreaLength = view_scale;


		// エリアラインの大きさ再設定
		float TexelSize = _ScrollAreaLine.Collection.halfTargetHeight*2.0f;
		_ScrollAreaLine.dimensions = _ScrollArea.VisibleAreaLength * TexelSize;

		// 物理判定変更
		var collider_size = box_collider_.size;
		collider_size.x = _ScrollArea.VisibleAreaLength.x;
		collider_size.y = _ScrollArea.VisibleAreaLength.y;
		box_collider_.size = collider_size;

		var collider_pos = box_collider_.center;
		// The collider center follows its size and moves by the same fraction of the root's path
		// from ori_pos_ to target_pos_, so the hit area stays over the moved list.
		collider_pos.x = ( box_collider_.size.x - 80 ) / 2.0f + (target_pos_.x - ori_pos_.x)*value;
		collider_pos.y = box_collider_.size.y / 2.0f * -1.0f + (target_pos_.y - ori_pos_.y)*value;
		box_collider_.center = collider_pos;

		// マスクエリアサイズの変更
		_ListMask.UpdateMask( box_collider_.size );

		var mask_offset = _BoneOffset;
		var mask_size	= _BoneSize;

		// マスク位置補正 (仮)
		mask_offset.y = 0;
		// マスク高さ補正 (仮)
		mask_size.y = _ScrollArea.VisibleAreaLength.y;

		// Unlike Init, the bone mask here uses the bone offset with y set to 0.
		_ListMask.UpdateBoneMask(mask_offset, mask_size);

		var scroll_size = content_length_ * Mathf.Lerp(1.0f, _ListScale, value); 

		if( null != _ScrollBarX ) {
			_ScrollBarX.UpdateBar( scroll_size, _ScrollArea.VisibleAreaLength, value );
		}
		if( null != _ScrollBarY ) {
			_ScrollBarY.UpdateBar( scroll_size, _ScrollArea.VisibleAreaLength, value );
		}

		// エリアマスク
		var color = _ScrollAreaLine.color;
		// The area line fades in with the zoom, and the background mask reaches 0.75 alpha when
		// fully enlarged.
		color.a = value;
		UpdateScrollAreaLineColor( color );

		_RootContents.localPosition = Vector3.Lerp( ori_pos_, target_pos_, value );
		var color2 = _BGMask.color;
		color2.a = value * 0.75f;
		_BGMask.color = color2;

		var bg_scale = Vector3.one;
		// The enlarged background scales with the area, not with the list scale.
		bg_scale.x = Mathf.Lerp( 1.0f, _AreaScale.x, value );
		bg_scale.y = Mathf.Lerp( 1.0f, _AreaScale.y, value );
		_ListBG.localScale = bg_scale;
	}

	// <summary>
	// エリアラインの色更新
	// </summary>
	private void UpdateScrollAreaLineColor( Color new_color )
	{
		_ScrollAreaLine.color = new_color;
	}


	// <summary>
	// スクロールバーの初期化
	// </summary>
	private void InitScrollBar()
	{
		if( null != _ScrollBarX ) {
			_ScrollBarX.Init( _ScrollArea.ContentLength, _ScrollArea.VisibleAreaLength );
		}
		if( null != _ScrollBarY ) {
			_ScrollBarY.Init( _ScrollArea.ContentLength, _ScrollArea.VisibleAreaLength );
		}
	}

	// <summary>
	// スクロールバーのフェイド切り替え
	// </summary>
	private void FadeScrollBar( float fade_time, Vector2 value, bool is_fadein )
	{
		if( null != _ScrollBarX ) {
			_ScrollBarX.Fade( fade_time, is_fadein );
		}
	}

	// <summary>
	// 骨のスケール調整
	// </summary>
	private void SetBoneScale( float scale )
	{
		// Bones are counter-scaled by 1/scale so they keep their size inside scaled content: scale
		// 2 gives 0.5, and offset (10, 20) becomes (5, 10).
		var bone_scale = Vector3.one / scale;
		for( int i = 0; i < bone_list_.Count; i++ )
		{
			bone_list_[i].localScale = bone_scale;
			bone_list_[i].localPosition	= Vector3.Scale(_BoneOffset, bone_scale);
		}
	}

	// <summary>
	// スクロールバー更新
	// </summary>
	private void SetBarValue( Vector2 value )
	{
		if( null != _ScrollBarX ) {
			_ScrollBarX.SetTargetValue( value.x );
		}
		if( null != _ScrollBarY ) {
			_ScrollBarY.SetTargetValue( value.y );
		}
	}

	// <summary>
	// スクロール中
	// </summary>
	private void OnScroll( Vector3 pos )
	{
		_ListColumn.OnScroll( pos );
		OnUpdateItemPosition( pos );
	}

	// <summary>
	// スクロールバー移動時スクロールする
	// </summary>
	private void OnScrollBar( Vector3 pos )
	{
		// Content moves to negative x as it scrolls right and to positive y as it scrolls down, so
		// x is negated; clamping keeps overscroll within 0..1.
		Vector2 scroll_size = _ScrollArea.ContentLength - _ScrollArea.VisibleAreaLength;
		Vector2 cont_pos	= content_transform_.localPosition;	// マイナスで反転する必要がある
		Vector2 ret			= Vector2.zero;

		// 横
		if( null != _ScrollBarX ) {
			cont_pos.x = Mathf.Clamp( -cont_pos.x, 0.0f, scroll_size.x );
			ret.x = scroll_size.x == 0.0f ? 0.0f : cont_pos.x / scroll_size.x;

			// バーを動かす
			_ScrollBarX.OnScroll( ret.x );
		}
		// 縦
		if( null != _ScrollBarY ) {
			cont_pos.y = Mathf.Clamp( cont_pos.y, 0.0f, scroll_size.y );
			ret.y = scroll_size.y == 0.0f ? 0.0f : cont_pos.y / scroll_size.y;

			// バーを動かす
			_ScrollBarY.OnScroll( ret.y );
		}
	}

	// <summary>
	// Sprite描画の優先順位変更
	// </summary>
	private void ChangeSortingLayer( string sort_name )
	{
		// With no _ChangLayer the rows are not changed either.
		if( null == _ChangLayer ) {
			return;
		}
		_ChangLayer.SetSortingLayer( sort_name );
		foreach( T2 item in item_list_ ) {
			item.ChangeSortingLayer( sort_name );
		}
	}

	// <summary>
	// リストアイテム座標更新
	// </summary>
	private void OnUpdateItemPosition( Vector3 pos )
	{
		float list_min	= _ItemSize.y / 2.0f * -1;
		// Turns the content offset into unscaled row space measured from the first row center.
		float contents_y = pos.y / _ContentTransform.localScale.y * -1 + list_min;
		int area_range	= (_LimitItemObjCount/2);
		int limit_height = Mathf.FloorToInt( area_range );// 表示領域の数半分
		// range_y is the slack past the view before a row is moved: size 100 and
		// _LimitItemObjCount 2 give 100*1 + 50 = 150.
		float range_y	= ( _ItemSize.y * limit_height + list_min*-1 );

		var data_indexs = item_list_.ConvertAll( a => a._DataIndex ).ToArray();
		int min_data_index = Mathf.Min( data_indexs );
		int max_data_index = Mathf.Max( data_indexs );

		// マイナス
		var edge_top_items = item_list_.FindAll( item => {
			float y = item.transform.localPosition.y;
			// Rows more than range_y above the view; at contents_y -550, row 0 at y -50 gives -500
			// < -150, so it is moved.
			return contents_y - y < range_y * -1.0f;
		});
		var edge_end_items = item_list_.FindAll( item => {
			float y = item.transform.localPosition.y;
			// Rows more than range_y below the bottom of the _DrawItemCount visible rows.
			return contents_y + _ItemSize.y*_DrawItemCount * -1.0f - y > range_y;
		});

		// 上に手綱写る際はマイナス値、下に写る際はプラスの値で差分を取る
		edge_top_items.Sort( ( a, b ) => {
			// Sorted top row first; multiplying by 100 before truncating makes rows less than 0.01
			// apart compare equal.
			return (int)((b.transform.localPosition.y - a.transform.localPosition.y) * 100 );
		});
		foreach( T2 item in edge_top_items ) {
			// Each moved row takes the next index past the largest one in use, and moving stops at
			// the end of the data, leaving the rest in place.
			if( ++max_data_index >= data_list_.Count ) {
				break;
			}
			item._DataIndex = max_data_index;
			item.SetData( data_list_[ item._DataIndex ], item.is_exist );
			var item_pos = item.transform.localPosition;
			// Rows are repositioned with size plus _Margin, the same as AddItem.
			item_pos.y = list_min + ((_ItemSize.y + _Margin) * item._DataIndex) * -1.0f;
			item.transform.localPosition = item_pos;
		}
		// 上から画像落としていくのでプラスの値で差分を取る
		edge_end_items.Sort( ( a, b ) => {
			// Sorted lowest row first, and each row takes the next index below the smallest one in
			// use, stopping before index 0 would be passed.
			return (int)((a.transform.localPosition.y - b.transform.localPosition.y) * 100 );
		});
		foreach( T2 item in edge_end_items ) {
			if( --min_data_index < 0 ) {
				break;
			}
			item._DataIndex = min_data_index;
			item.SetData( data_list_[ item._DataIndex ], item.is_exist );
			var item_pos = item.transform.localPosition;
			item_pos.y = list_min + ((_ItemSize.y + _Margin) * item._DataIndex) * -1.0f;
			item.transform.localPosition = item_pos;
		}
	}
}
