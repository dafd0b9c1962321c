/*
 * Holds the data for one rival row. win_rate_to_f gives the win ratio truncated to three decimals,
 * and win_rate_to_s formats it with exactly three.
 */
using UnityEngine;

public struct RivalListItemData {
  public bool   is_self_;
  public bool   selected_;
  public string online_id_;
  public int    fob_point_;
  public int    pf_point_;
  public int    staff_;
  public int    mb_;
  public int    battle_;
  public int    won_;
  public int    lost_;

  public float win_rate_to_f {
    get {
      int tmp = 0 == ( won_ + lost_ ) ? 1 : ( won_ + lost_ );
      float rate = (float)won_ / (float)tmp; // 0 割り避け

      // 少数第三位までを出したい
      float digit = 10.0f * 100.0f;
      // For example, 2 won and 1 lost gives 0.6666, which becomes 666/1000 = 0.666, truncated
      // rather than rounded; 0 won and 0 lost gives 0 because the divisor falls back to 1.
      return (int)( rate * digit ) / digit;
    }
  }

  public string win_rate_to_s {
    get {
      return win_rate_to_f.ToString( "0.000" );
    }
  }
}
