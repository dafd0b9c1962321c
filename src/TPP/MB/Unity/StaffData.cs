/*
 * Wraps one staff slot, identified by a StaffIndex, as an object whose properties forward to
 * StaffController. Only the seed parameters are cached, filled by Set; the other properties,
 * including the checkbox, section and contract setters, read or write controller state on each
 * access. Instances come only from Get, which returns null for slots that fail the genuine check,
 * and the static list helpers build on Get by scanning indices from zero up to the staff count.
 * Set can re-point an existing instance, which the staff list uses to reorder rows after sorting.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TPP.MB.Unity {
	/// <summary>
	/// スタッフデータ
	/// </summary>
	public class StaffData {

		/// <summary>
		/// スタッフインデックス
		/// </summary>
		private StaffIndex staff_index_;
		/// <summary>
		/// スタッフ情報
		/// </summary>
		private StaffSeedParam seed_param_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private StaffData( StaffIndex index ) {
			// Goes through Set so the seed cache is filled the same way as when an instance is
			// re-pointed.
			Set( index );	// データ更新
		}

		/// <summary>
		/// スタッフインデックス
		/// </summary>
		public StaffIndex staff_index {
			get { return staff_index_; }
		}

		/// <summary>
		///スタッフビュータイプ
		/// </summary>
		public StaffViewLangParam[] lang_params {
			get { return TPP.MB.StaffController.GetStaffViewLangParams( staff_index_ ); }
		}

		/// <summary>
		/// スタッフのタイプ
		/// </summary>
		public StaffType staff_type {
			get { return TPP.MB.StaffController.GetStaffStaffType( staff_index_ ); }
		}

		public bool IsUpperSectionRank( Section section ) {
			return TPP.MB.StaffController.IsUpperSectionRank( staff_index_, section );
		}

		/// <summary>
		/// 言語タイプから言語名を取得
		/// </summary>
		/// <param name="lang">言語タイプ</param>
		/// <returns>言語名</returns>
		public static string GetLangNameID( StaffLanguage lang ) {
			return TPP.MB.StaffController.GetLangNameID( lang );
		}

		/// <summary>
		/// 本物スタッフ？
		/// </summary>
		public bool is_genuine {
			get { return TPP.MB.StaffController.CheckGenuineStaff( staff_index_ ); }
		}

		/// <summary>
		/// スタッフの顔画像リソース名
		/// </summary>
		public string face_filename {
			// Resolves through staff_id, so it first converts the index to an id and then looks up
			// the file name.
			get { return StaffController.GetStaffIdToFaceFileName( staff_id ); }
		}
		/// <summary>
		/// スキル名
		/// </summary>
		public string skill_nameId {
			// Reads the cached seed data, so it reflects the staff member at the last Set.
			get { return StaffController.GetSkillNameID( this.seed_param.skill_id ); }
		}

		/// <summary>
		/// 女性？
		/// </summary>
		public bool is_female {
			get { return StaffController.IsFemaleStaff( this.staff_index_ ); }
		}

		/// <summary>
		/// ロックされている？
		/// </summary>
		public bool is_locked {
			get { return StaffController.IsLockedStaff( this.staff_index_ ); }
		}
		/// <summary>
		/// スタッフ情報
		/// </summary>
		public StaffSeedParam seed_param {
			// Returns the value cached by the last Set; it is not re-queried here.
			get { return seed_param_; }
		}
		/// <summary>
		/// セクション
		/// </summary>
		public TPP.MB.Section section {
			get { return TPP.MB.StaffController.GetStaffCurrentSection( staff_index_ ); }
			// The setter writes the assignment straight to the controller, and
			// GetListByOnlySection filters on this getter.
			set { TPP.MB.StaffController.SetStaffCurrentSection( staff_index_, value ); }
		}
		/// <summary>
		/// セクションポイント
		/// </summary>
		public StaffSectionPoint section_point {
			get { return TPP.MB.StaffController.GetStaffSectionPoint( staff_index_ ); }
		}
		/// <summary>
		/// 十字束章
		/// </summary>
		public bool have_cross_medal {
			get { return TPP.MB.StaffController.GetStaffCrossMedal( staff_index_ ); }
		}
		/// <summary>
		/// 名誉勲章
		/// </summary>
		public bool have_honor_medal {
			get { return TPP.MB.StaffController.GetStaffHonorMedal( staff_index_ ); }
		}
		/// <summary>
		/// 褒章
		/// </summary>
		public bool have_merit_medal {
			get { return TPP.MB.StaffController.GetStaffMeritMedal( staff_index_ ); }
		}
		/// <summary>
		/// 特別契約フラグ
		/// </summary>
		public bool special_contract {
			get { return TPP.MB.StaffController.GetStaffSpecialContract( staff_index_ ); }
			set { TPP.MB.StaffController.SetStaffSpecialContract( staff_index_, value ); }
		}
		/// <summary>
		/// 特別契約可能フラグ
		/// </summary>
		public bool changeble_special_contract {
			get { return TPP.MB.StaffController.CanSpecialContract( staff_index_ ); }
		}
		/// <summary>
		/// 配置チェックボックス表示状態
		/// </summary>
		public bool checkbox_visible {
			get { return StaffController.GetStaffCheckBox( staff_index_ ); }
			// NewStaffListItem.Select writes this, and it stores true only when checkable is also
			// true.
			set { StaffController.SetStaffCheckBox( staff_index_, value ); }
		}
		/// <summary>
		/// 配置チェックボックス選択可能状態
		/// </summary>
		public bool checkable {
			get { return StaffController.IsCheckableStaffCheckBox( staff_index_ ); }
		}
		/// <summary>
		/// 首切り可能フラグ
		/// </summary>
		public bool remove_flag {
			get { return StaffController.GetStaffRemoveFlag( staff_index_ ); }
			// GetListWithOutRemover drops staff whose flag is set.
			set { StaffController.SetStaffRemoveFlag( staff_index_, value ); }
		}
		/// <summary>
		/// 首切り可能か
		/// </summary>
		public bool removable {
			get { return StaffController.CanFireStaff( this.staff_index_ ); }
		}
		/// <summary>
		/// クワイエット判定
		/// </summary>
		public bool is_unique_quiet {
			get { return TPP.MB.StaffController.IsQuiet( this.staff_index_ ); }
		}
		/// <summary>
		/// アクティブオセロット判定
		/// </summary>
		public bool is_unique_active_ocelot {
			get { return TPP.MB.StaffController.IsActiveOcelot( this.staff_index_ ); }
		}
		/// <summary>
		/// ノンアクティブオセロット判定
		/// </summary>
		public bool is_unique_deactive_ocelot {
			get { return TPP.MB.StaffController.IsDeactiveOcelot( this.staff_index_ ); }
		}
		/// <summary>
		/// アクティブミラー判定
		/// </summary>
		public bool is_unique_active_miller {
			get { return TPP.MB.StaffController.IsActiveMiller( this.staff_index_ ); }
		}
		/// <summary>
		/// ノンアクティブミラー判定
		/// </summary>
		public bool is_unique_deactive_miller {
			get { return TPP.MB.StaffController.IsDeactiveMiller( this.staff_index_ ); }
		}
		/// <summary>
		/// KANTOKU判定
		/// </summary>
		public bool is_unique_kantoku {
			get { return TPP.MB.StaffController.IsKantoku( this.staff_index_ ); }
		}
		/// <summary>
		/// ヘッダー情報を取得
		/// </summary>
		public StaffSvarsHeader header {
			get { return TPP.MB.StaffController.GetHeader( staff_index_ ); }
		}
		/// <summary>
		/// シード情報を取得
		/// </summary>
		public StaffSvarsSeed seed {
			get { return TPP.MB.StaffController.GetSeed( staff_index_ ); }
		}
		/// <summary>
		/// ステータス情報(同期)を取得
		/// </summary>
		public StaffSvarsStatusSync status_s {
			get { return TPP.MB.StaffController.GetStatusSync( staff_index_ ); }
		}
		/// <summary>
		/// ステータス情報(非同期)を取得
		/// </summary>
		public StaffSvarsStatusNoSync status_n {
			get { return TPP.MB.StaffController.GetStatusNoSync( staff_index_ ); }
		}
		/// <summary>
		/// スタッフIDを取得
		/// </summary>
		public TPP.MB.StaffId staff_id {
			get { return TPP.MB.StaffController.StaffIndexToStaffId( staff_index_ ); }
		}

		/// <summary>
		/// スタッフをセクションに配属させる（引数指定）
		/// </summary>
		public static uint AssignSection( TPP.MB.Section toSection ) {
			// Acts on the checked staff as a group rather than on this instance, and passes the
			// controller's return value through.
			return TPP.MB.StaffController.AssignSectionCheckBoxStaff( toSection );
		}

		public void Set( StaffIndex index ) {
			staff_index_ = index;
			// Both fields change together, so the cached seed data always matches the current
			// index.
			seed_param_ = StaffController.GetStaffSeedParam( this.staff_index_ );
		}

		/// <summary>
		/// インスタンス生成仕切り直しメソッド
		/// 
		/// スタッフ追加に成功したら、StaffDataのインスタンス生成
		/// nullが帰ってきたら、追加失敗。
		/// </summary>
		public static StaffData Add() {
			StaffIndex index;
			bool flag;
			// On failure the returned index is ignored and null is returned. On success the result
			// still goes through Get, so it is also null if the new slot fails the genuine check.
			index = StaffController.AddDefaultStaff( out flag );
			if ( flag == true ) {
				return StaffData.Get( index );
			} else {
				return null;
			}
		}

		/// <summary>
		/// スタッフデータ応答用メソッド
		/// </summary>
		public static bool SetData( int i, TPP.MB.Regist.StaffParams param ) {
			bool ret_flag;
			// Casts each raw field of the received params to its staff record type and writes them
			// to slot i; the controller's success flag is returned unchanged.
			ret_flag = StaffController.DataToSetStaff( (StaffIndex) i, (StaffSvarsHeader) param.m_header, (StaffSvarsSeed) param.m_seed, (StaffSvarsStatusSync) param.m_stsync, (StaffSvarsStatusNoSync) param.m_stnsync );
			return ret_flag;
		}

		/// <summary>
		/// 開発スタッフ数を上書き(サーバーから)
		/// </summary>
		public static void SetStaffCount( int count ) {
			TPP.MB.StaffController.SetStaffCount( count );
		}

		/// <summary>
		/// 開発スタッフ数を取得
		/// </summary>
		public static int GetStaffCount() {
			return TPP.MB.StaffController.GetStaffCount();
		}

		/// <summary>
		/// 雇用スタッフ上限数を取得
		/// </summary>
		public static int GetStaffCountLimit() {
			return TPP.MB.StaffController.GetStaffCountLimit();
		}

		/// <summary>
		/// スタッフ全てを消去する
		/// </summary>
		public static void RemoveAll() {
			TPP.MB.StaffController.RemoveStaffAll();
		}

		public static StaffData Get( StaffIndex index ) {
			// Slots that fail the genuine check yield null, so callers must check the result
			// before use.
			if ( StaffController.CheckGenuineStaff( index ) ) {
				return new StaffData( index );
			} else {
				return null;
			}
		}

		public static List<StaffData> GetList() {
			List<StaffData> list = new List<StaffData>();
			// Indices run from 0 to the current count minus one, and the count is re-read on each
			// pass. Slots that fail the genuine check are skipped, so the list can be shorter than
			// the count; e.g. count 3 with slot 1 failing returns staff 0 and 2.
			for ( int i = 0; i < TPP.MB.StaffController.GetStaffCount(); i++ ) {
				StaffData data = Get( (StaffIndex) i );

				if ( data != null ) {
					list.Add( data );
				}
			}

			return list;
		}

		public static List<StaffData> GetListWithOutRemover() {
			// Filters the full list, dropping staff whose remove flag is set.
			return
			GetList()
				.FindAll( data => { return !data.remove_flag; } );
		}

		public static List<StaffData> GetListByOnlySection( TPP.MB.Section section ) {
			// Filters the full list on each staff member's current section; the result is a new
			// list that NewStaffList reorders by re-pointing its elements.
			var list =
			GetList()
				.FindAll( data => { return data.section == section; } );
			return list;
		}

		public static TPP.MB.StaffSectionRank SectionPointToSectionRank( ushort sectionPoint ) {
			// This helper and the next forward unchanged to SectionController.
			return TPP.MB.SectionController.SectionPointToSectionRank( sectionPoint );
		}

		public static string GetStaffRankNameText( TPP.MB.StaffSectionRank sectionRank ) {
			return TPP.MB.SectionController.GetStaffRankNameText( sectionRank );
		}

		/// <summary>
		/// 任務発令可能なセクション員数をカウント
		/// </summary>
		public static int GetCountByCheckBoxStaffInSection( TPP.MB.Section section ) {
			return StaffController.GetCountByCheckBoxStaffInSection( section );
		}

		/// <summary>
		/// 任務発令可能なセクション員数をカウント
		/// </summary>
		public static int GetCountByCheckBoxStaff() {
			return StaffController.GetCountByCheckBoxStaff();
		}
	}
}
