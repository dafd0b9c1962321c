/*
 * Pulses a sonar sprite. After _Interval seconds the sprite grows by 0.02 and fades by 0.01 alpha
 * on every frame, and once its X scale passes 1.4 it snaps back to zero size and its starting
 * colour and the timer restarts.
 */
using UnityEngine;

public class Sonar : MonoBehaviour
{
  [SerializeField]
  tk2dSprite _SonarSprite;
  [SerializeField]
  float _Interval; // 生まれる感覚
  [SerializeField]
  float _AppeaTime; // 生まれる時間の速度
  float timer_ = 0.0f;
  Vector3 sonar_scale_ = Vector3.zero; // ソナーの大きさ
  Color init_color = Color.clear;
  Color alpha = new Color(0, 0, 0, 0.01f); // 透明化
  void Start()
  {
    init_color = _SonarSprite.color;
    sonar_scale_ = _SonarSprite.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f); // minサイズ
  }

  void Update()
  {
    timer_ += Time.deltaTime;

    // The timer keeps running during a pulse, so Production is called on every frame until the
    // reset sets timer_ back to 0.
    if (timer_ > _Interval)
    {
      Production();
    }
  }

  void Scale()
  {
    sonar_scale_.x += (0.01f * _AppeaTime);
    sonar_scale_.y += (0.01f * _AppeaTime);
  }

  void Production()
  {
    sonar_scale_ = _SonarSprite.transform.localScale;
    // The growth is per frame, not per second, so a pulse lasts about 70 frames whatever the frame
    // rate.
    sonar_scale_.x += (0.02f);
    sonar_scale_.y += (0.02f);

    if (_SonarSprite.color.a >= 0.0f)
    {
      _SonarSprite.color -= alpha;
    }

    // The check uses X only, because X and Y grow together.
    if (sonar_scale_.x > 1.4f)
    {
      _SonarSprite.transform.localScale = Vector3.zero;
      _SonarSprite.color = new Color(init_color.r, init_color.g, init_color.b, init_color.a);
      timer_ = 0.0f;
    }
    else
    {
      _SonarSprite.transform.localScale = sonar_scale_;
    }
  }
}
