using UnityEngine;

/// <summary>
/// @brief Unityのレイヤー管理
/// </summary>
public class MapLayerName
{
	// unityの上から３２番目までの定義

	/// @brief 地図用main camera のマスクで使用
	public const string LayerMaskIcon = "MapIcon";			/// 通常のアイコンの表示
	/// <summary>
	/// Marker layer is shown only below a certain map scale, with overlap taken into account.
	/// </summary>
	public const string LayerMaskMarker = "MapIconMarker";		/// Marker用の処理(地図の一定Scale以下では表示かつ重なりを考慮されたレイヤー)
	/// <summary>
	/// Always shown, whatever the map scale.
	/// </summary>
	public const string LayerMaskFullTimeActive = "MapIconFullTimeActive";		/// 通常のアイコンの表示
	public const string LayerMaskMap = "MapBuckScreen";		/// 写真用の表示
	public const string LayerMaskSoner = "Soner";			/// ソーナー

	/// <summary>
	/// Drawn on the screen in front of the height image so it keeps a fixed look.
	/// </summary>
	public const string LayerMaskHighOnly = "MapIconHighOnly";		/// 高さ画像用正面にScreenの描画して固定の見た目での表示のため

	/// @brief Icon上のBuildの見た目でBuild用のマスクで使用
	///	@note MapIconBuildは上空からと通常Scaleのスクリーンで描画させないための細工（LayerMaskIconで描画させていない、match_cull_mask_icon_build_with_cameraで制御）
	public const string LayerMaskMapIconBuild = "MapIconBuild";

	public const string LayerMaskMapIconBuildName = "MapIconBuildName";
}
