/*
 * Polls the device location service and reports positions to one callback as whole metres from the
 * equator and prime meridian, plus a timestamp and a success flag. StartGPS starts the service and
 * a coroutine that waits for initialisation and then enables the component. Update then reports
 * the latest reading every _Interval seconds and disables itself on failure. Every failure path
 * calls the callback with zeros and false.
 */
using UnityEngine;
using System.Collections;

public class GPSService : MonoBehaviour 
{
	[SerializeField] private int _WaitInit = 20;
	[SerializeField] private float _Interval = 5f;
	[SerializeField] private double _Radius = 6378150.0;	// 赤道上の半径(m)
	[SerializeField] private float _PI = 3.141592f;				// 円周率

	private double latitude_per_meter_;							// 緯度1°当たりのメートル数
	private System.Action<int, int, double, bool> on_update_gps_;	// 更新時のイベント

	private float timer_;

	public bool isEnabledByUser()
	{
		return Input.location.isEnabledByUser;
	}

	public void StartGPS(System.Action<int, int, double, bool> on_update_gps)
	{
		this.on_update_gps_ = on_update_gps;

		if (!Input.location.isEnabledByUser)
		{
			// 位置情報が使えないためヌル返し
			this.on_update_gps_(0, 0, 0, false);
			return;
		}

		// GPS 起動
		Input.location.Start(1f, 1f);
		StartCoroutine("InitGPS");
	}

	public void StopGPS()
	{
		Input.location.Stop();
	}

	private IEnumerator InitGPS()
	{	
		// GPS初期化を待機する
		int max_wait = _WaitInit;
		while(Input.location.status == LocationServiceStatus.Initializing && max_wait > 0)
		{
			yield return new WaitForSeconds(1);
			--max_wait;
		}
		
 		// GPS初期化タイムアウト（GPS初期化不能、機内モードオン等）
		if (max_wait < 1)
		{
			on_update_gps_(0, 0, 0, false);
			yield break;
		}

		// 初期化時は強制的に値をいれる
		timer_ = _Interval;

		// 更新開始
		enabled = true;
		yield break;
	}

	void Awake()
	{
		// 地球の半径を元に計算した、緯度1°当たりのメートル数
		latitude_per_meter_ = (2 * _PI * _Radius) / 360;
		enabled = false;
	}

	void Update()
	{
		timer_ += Time.deltaTime;
		if (timer_ < _Interval)
			return;
		timer_ = 0f;
		
		// 更新状態の確認
		if (Input.location.status == LocationServiceStatus.Failed)
		{
			// 終了時
			enabled = false;
			on_update_gps_(0, 0, 0, false);
			return;
		}

		// 最新の情報を取得
		Set(Input.location.lastData);
	}

	void Set(LocationInfo l_info)
	{
		// 緯度の1メートルごとの座標
		int lat = (int)(l_info.latitude * latitude_per_meter_);
		
		// 経度の1メートルごとの座標
		// 度緯度によって1°をメートルに変換する値が変わるため再計算する
		double lon_par_m = GetLongitudePerMeter(l_info.latitude);
		// At 60° latitude the cosine is 0.5, so one degree of longitude counts about 55,660
		// metres, half the equator value.
		int lng = (int)(l_info.longitude * lon_par_m);
		
		// 登録されたデリゲートを呼び出す
		on_update_gps_(lat, lng, l_info.timestamp, true);
	}

	private double GetLongitudePerMeter(float latitude)
	{
		// 緯度によって値が変化する
		double longitudePerMeter = _Radius * Mathf.Cos(latitude*_PI/180) * 2 * _PI / 360;
		return longitudePerMeter;
	}
}
