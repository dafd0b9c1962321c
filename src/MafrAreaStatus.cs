/// <summary>
/// Map settings for the kMafr area. It mirrors the kAfgh layout: the height bundle prefix is chosen
/// by animal_trail and given a quality footer, and the photo bundle gets a footer only at high
/// quality. Everything else comes from DefaultAreaStatus.
/// </summary>
public class MafrAreaStatus : DefaultAreaStatus
{
	// 制御用に決めてるもの
	private const MapAreaType area_type = MapAreaType.kMafr;

	public const string MafrPhotoNameHigh = "map_mafr_photo_HIGH-";
	public const string MafrHeightNameHigh = "map_mafr_height_HIGH-";
	public const string MafrPhotoNameMediam = "map_mafr_photo_medium-";
	public const string MafrHeightNameMediam = "map_mafr_height_medium-";
	public const string MafrPhotoNameLow = "map_mafr_photo_low-";
	public const string MafrHeightNameLow = "map_mafr_height_low-";

	// 写真ののアセットバンドル名
	public const string AssetBundleNamePhoto = "map_mafr_photo";

	// 高さ画像のアセットバンドル名
	public const string AssetBundleNameHeight = "map_mafr_height";
	public const string AssetBundleNameHeight_b = "map_mafr_height_b";
	public const string AssetBundleNameHeight_c = "map_mafr_height_c";

	public override MapAreaType GetAreaType()
	{
		return area_type;
	}

	/// <summary>
	/// Both arguments feed a name. quality must be 0 to 2 because it indexes the footer table. For
	/// example, quality 0 with animal_trail 2 gives "map_mafr_height_c_high".
	/// </summary>
	public override string GetAssetBundleNameHeight( int quality, int animal_trail)
	{
		switch( animal_trail )
		{
		case 0:
			return AssetBundleNameHeight + map_quality__name_footer[ quality ];
		case 1:
			return AssetBundleNameHeight_b + map_quality__name_footer[ quality ];
		case 2:
			return AssetBundleNameHeight_c + map_quality__name_footer[ quality ];
		}
		// Unknown animal_trail values return null.
		return null;
	}

	/// <summary>
	/// Only QUALITY_HIGH gets the footer entry for its numeric value. Normal and low return
	/// "map_mafr_photo", and other values return null.
	/// </summary>
	public override string GetAssetBundleNamePhoto( int quality )
	{
		switch( quality )
		{
		case (int)MapQualityKind.QUALITY_HIGH:
			return AssetBundleNamePhoto + map_quality__name_footer[ quality ];
		case (int)MapQualityKind.QUALITY_NORMAL:
		case (int)MapQualityKind.QUALITY_LOW:
			return AssetBundleNamePhoto;
		default:
			return null;
		}
	}
}
