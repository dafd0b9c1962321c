using UnityEngine;

/// <summary>
/// 効果音用のComponent.
/// </summary>
[RequireComponent( typeof( AudioSource ) ) ]
public class SoundEffectObject : MonoBehaviour 
{
	[SerializeField]
	private AudioSource _Audio ;

	/// <summary>
	/// 再生関数.
	/// </summary>
	/// <param name="clip">Clip.</param>
	/// <param name="is_loop">If set to <c>true</c> is loop.</param>
	public void Play( AudioClip clip, bool is_loop )
	{
		// Loop and clip are set before Play so this playback uses them.
		_Audio.loop = is_loop ;
		_Audio.clip = clip ;
		_Audio.Play() ;
	}

	/// <summary>
	/// 停止.
	/// </summary>
	public void Stop()
	{
		_Audio.Stop() ;
	}

	/// <summary>
	/// 再生中か.
	/// </summary>
	/// <value><c>true</c> if is_playing; otherwise, <c>false</c>.</value>
	public bool is_playing
	{
		// The service treats a player that is not playing as free to reuse.
		get{ return _Audio.isPlaying ; }
	}

	/// <summary>
	/// AudioSourceのボリュームへの参照アクセス
	/// </summary>
	/// <value>The volume.</value>
	public float volume
	{
	    // Write-only; the service sets it when pooling players and before each playback.
	    set{ _Audio.volume = value ; }
	}
}
