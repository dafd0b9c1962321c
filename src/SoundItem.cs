/*
 * Plays the sound effects named in its fields when the tk2dUIItem on the same object raises down,
 * up, click or release. Each name is turned into a SoundEffect at play time, so an empty or
 * unknown name becomes MAX, which has no clip and plays nothing.
 */
using UnityEngine;

/// <summary>
/// 効果音を押すやつ.
/// </summary>
public class SoundItem : MonoBehaviour
{
	/// <summary>
	/// The _UIItem.
	/// </summary>
	private tk2dUIItem _UIItem;
	
	
	/// <summary>
	/// The _down sound.
	/// </summary>
	[SoundEffect]	//	SE指定のアトリビュート
	[SerializeField]
	private string _DownSound;

	/// <summary>
	/// The _up sound.
	/// </summary>
	[SerializeField]
	[SoundEffect]	//	SE指定のアトリビュート
	private string _UpSound;

	/// <summary>
	/// The _click sound.
	/// </summary>
	[SerializeField]
	[SoundEffect]	//	SE指定のアトリビュート
	private string _ClickSound;

	[SoundEffect]	//	SE指定のアトリビュート
	[SerializeField]
	private string _ReleaseSound;

	//	SEサービス
	private SoundEffectService se_service_ ;

	private void Start()
	{
		// Fetched in Start, which runs after the first OnEnable has already subscribed the
		// handlers.
		se_service_ = Common.Instance().GetManager<SoundEffectService>() ;
	}

	void OnEnable()
	{
		// The item is looked up once and cached; handlers are added on every enable and removed on
		// disable so they never stack.
		if( null == _UIItem )
		{
			_UIItem = GetComponent<tk2dUIItem>() ;
		}

		if( null != _UIItem )
		{
			_UIItem.OnDown += PlayDownSE ;
			_UIItem.OnUp += PlayUpSE ;
			_UIItem.OnClick += PlayClickSE ;
			_UIItem.OnRelease += PlayReleaseSE ;
		}
	}

	void OnDisable()
	{
		if( null != _UIItem )
		{
			_UIItem.OnDown -= PlayDownSE ;
			_UIItem.OnUp -= PlayUpSE ;
			_UIItem.OnClick -= PlayClickSE ;
			_UIItem.OnRelease -= PlayReleaseSE ;
		}
	}
	
	private void PlayDownSE()
	{
		se_service_.Play( SoundEffectExtentions.GetSoundEffect( _DownSound ) ) ;
	}
	
	private void PlayUpSE()
	{
		se_service_.Play( SoundEffectExtentions.GetSoundEffect( _UpSound ) ) ;
	}
	
	private void PlayClickSE()
	{
		se_service_.Play( SoundEffectExtentions.GetSoundEffect( _ClickSound ) ) ;
	}
	
	private void PlayReleaseSE()
	{
		se_service_.Play( SoundEffectExtentions.GetSoundEffect( _ReleaseSound ) ) ;
	}
}
