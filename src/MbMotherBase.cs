/*
 * Builds a base map from a binary layout file and drives a camera over it. Init loads the layout
 * chosen by the topology type and copies each entry into an MbObjectData. It also averages the
 * positions of the visible plants in each of seven clusters. Show passes every object, with the
 * connections that touch it, to the factory. MoveCluster and MovePlatform later use the cached
 * cluster centres and plant data to pan and zoom the camera, so one of the Initialize overloads
 * must run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using TPP;
using TPP.MB;

public class MbMotherBase : MonoBehaviour
{
	/// クラスタごとの座標
	List<Vector3> cluster_pos_ = new List<Vector3>();
	/// クラスタごとの式典数
	List<int> cluster_num_ = new List<int>();
	/// クラスタごとのレイアウト設置オブジェクトリスト
	List<MbObjectData> obj_data_list_ = new List<MbObjectData>();

	[SerializeField]
	private MbFactoryMono _Factory;
	[SerializeField]
	private MbCam _MBCamera;

  ///< レイアウトファイルデータ
  _MotherBase.Layout mb_layout_;

  /// <summary>
  /// クラスタ選択処理
  /// </summary>
  /// <param name="cluster">クラスタ</param>
  public void MoveCluster(ClusterCategory cluster, bool set_pos)
  {
    // Only cluster values 0 to 6 are accepted, and only after Init has filled cluster_pos_;
    // otherwise the call does nothing.
    if (null == _MBCamera || 0 > (int)cluster || 7 <= (int)cluster || 0 == cluster_pos_.Count || (int)cluster >= cluster_pos_.Count)
    {
      return;
    }

		_MBCamera.MoveToCameraPos(cluster_pos_[(int)cluster], set_pos);
    // 式典数×ズーム倍率でスケール値を変更
    Vector2 zoomLimit = _MBCamera.GetZoomLimit();
    // Mathf.Lerp clamps its factor to 0..1, so the zoom runs from the lower limit (no visible
    // plants) to the upper limit at four or more; with 2 plants the factor is 0.5, halfway between
    // the limits.
    _MBCamera.ZoomArea(Mathf.Lerp(zoomLimit.x, zoomLimit.y, (float)cluster_num_[(int)cluster] / 4.0f));
  }

  /// <summary>
  /// 基地データ選択処理
  /// </summary>
  /// <param name="cluster">クラスタ</param>
	/// <param name="index">基地番号</param>
  public void MovePlatform(ClusterCategory cluster, int index, bool set_pos)
  {
    if (null == _MBCamera || 0 > (int)cluster || 7 <= (int)cluster || 0 == cluster_pos_.Count || (int)cluster >= cluster_pos_.Count)
    {
      return;
    }

    // A missing plant leaves the camera untouched.
    MbObjectData data = GetPlantObjData(cluster, index);
    if (null != data)
    {
      Vector3 pos = Vector3.zero;
      pos.x = data.GetX;
      // Layout Z maps to negated screen Y, the same mapping Init uses when summing cluster
      // positions, and the zoom goes to the lower limit.
      pos.y = -data.GetZ;
			_MBCamera.MoveToCameraPos(pos, set_pos);
      Vector2 zoomLimit = _MBCamera.GetZoomLimit();
      _MBCamera.ZoomArea(zoomLimit.x);
    }
  }

  /// <summary>
  /// データ取得処理
  /// </summary>
  /// <param name="cluster">クラスタ</param>
  /// <param name="index">プラント位置</param>
  public MbPlantData GetMbPlantData(ClusterCategory cluster, int index)
  {
    return _Factory.GetMbPlantData(cluster, index);
  }

	/**
	 * \breaf	初期化
	 */
	public void Initialize(Transform parent,MbsParam mbs_param)
	{
		base.gameObject.transform.parent = parent;
    Init(mbs_param);
	}

	/**
	 * \breaf	初期化
	 * \param parent 親transform
	 * \param pos 親transformのローカルポジション
	 */
  public void Initialize(Transform parent, Vector3 pos, MbsParam mbs_param)
  {
		base.gameObject.transform.parent = parent;
	  // The local position is set after reparenting, so pos is relative to the new parent.
	  base.gameObject.transform.localPosition = pos;
    Init(mbs_param);
  }

  public void Initialize(MbsParam mbs_param)
  {
    Init(mbs_param);
  }


	/**
	 * \brief 拠点物を全て配置して可視化する。
	 */
	public void Show()
	{
		// The factory is cleared before anything is created. Each connection record is rebuilt for
		// every object, and an object receives every connection whose first or second endpoint
		// equals its 12-bit index.
		_Factory.Clear();
		for (int i = 0; i < obj_data_list_.Count; ++i)
		{
			List<MbConnectionData> connectionData = new List<MbConnectionData>();
			for (int k = 0; k < mb_layout_.connection_data_list_.Count; ++k)
			{
				MbConnectionData conn_data = new MbConnectionData();

				conn_data.SetFirstPointIndex = (mb_layout_.connection_data_list_[k].firstpoint_index);
				conn_data.SetSecondPointIndex = (mb_layout_.connection_data_list_[k].secondpoint_index);
				// Each connection touches two objects, so it is handed to the factory twice, once
				// with each endpoint.
				if (conn_data.GetFirstIndex == obj_data_list_[i].GetIndex || conn_data.GetSecondIndex == obj_data_list_[i].GetIndex)
				{
					connectionData.Add(conn_data);
				}
			}
			_Factory.Create(obj_data_list_[i], connectionData);
		}
	}

  /// <summary>
  /// レイアウトファイルのデータのうちプラントを取得
  /// </summary>
  /// <param name="cluster">クラスタ</param>
  /// <param name="index">ID</param>
  /// <returns>データ</returns>
  public MbObjectData GetPlantObjData(ClusterCategory cluster, int index)
  {
    // Only the three plant construct types are searched. The first match on cluster and plant id
    // wins, and null comes back when nothing matches.
    MbObjectData data = null;
    foreach (MbObjectData obj_data in obj_data_list_)
    {
      ConstructDataType type = obj_data.GetConstructDataType;
      if (ConstructDataType.PLANT_LAYOUT_DATA == type || ConstructDataType.PLANT_UNIQUE == type || ConstructDataType.PLANT_COMMON == type)
      {
        if ((int)cluster == obj_data.GetClusterID && index == obj_data.GetPlantID)
        {
          data = obj_data;
          break;
        }
      }
    }
    return data;
  }

  /// <summary>
  /// レイアウトファイルのデータのうちプラントを取得
  /// </summary>
  /// <returns>データ</returns>
  public List<MbObjectData> GetPlantObjDataList()
  {
    List<MbObjectData> list = new List<MbObjectData>();
    foreach (MbObjectData obj_data in obj_data_list_)
    {
      ConstructDataType type = obj_data.GetConstructDataType;
      if (ConstructDataType.PLANT_LAYOUT_DATA == type || ConstructDataType.PLANT_UNIQUE == type || ConstructDataType.PLANT_COMMON == type)
      {
        list.Add(obj_data);
      }
    }
    return list;
  }

	private void Init(MbsParam mbs_param)
	{
		// The object list, the factory parameters and the cluster data are reset, so Init can run
		// again on the same component.
		obj_data_list_.Clear();
		_Factory.SetMbsParam(mbs_param);
		cluster_pos_.Clear();
		cluster_num_.Clear();

		// レイアウトファイルをロード
    mb_layout_ = new _MotherBase.Layout();
    // The topology type is zero-padded to five digits; for a value of 12 the path is
    // mbl/mtbs_layout00012.mbl.
    string add = "mbl/mtbs_layout" + mbs_param.m_topologyType.ToString("D5") + ".mbl";
    // The load result is not checked. On a bad signature the lists stay empty, and every cluster
    // then has no plants to average.
    mb_layout_.LoadSampleData(add);

		// クラスタごとの座標、式典数データを初期化
		List<Vector3> sum_pos = new List<Vector3>() { new Vector3(), new Vector3(), new Vector3(), new Vector3(), new Vector3(), new Vector3(), new Vector3(), };
		// Seven zeroed slots, one per cluster. The averaging loop and MoveCluster both rely on
		// cluster_pos_ ending with exactly seven entries.
		cluster_num_ = new List<int>() { 0, 0, 0, 0, 0, 0, 0, };

		// パーツをレイアウトファイルの情報を使用して配置
		for (int i = 0; i < mb_layout_.object_data_list_.Count; ++i)
		{
			MbObjectData obj_data = new MbObjectData();

			obj_data.SetX = mb_layout_.object_data_list_[i].x;
			obj_data.SetZ = mb_layout_.object_data_list_[i].z;
			obj_data.SetTypeIndex = mb_layout_.object_data_list_[i].type_index;
			obj_data.SetClusterPlant = mb_layout_.object_data_list_[i].cluster_plant;
			obj_data.SetDir = mb_layout_.object_data_list_[i].dir;
			obj_data.SetDivrotDivtype = mb_layout_.object_data_list_[i].divrot_divtype;

			obj_data_list_.Add(obj_data);

			// 基地の固定オブジェクト(スライダー、鉄骨、ブリッジ等)以外の場合
			ConstructDataType type = obj_data.GetConstructDataType;
			// Only plant objects count towards a cluster's position; other construct types are
			// stored in obj_data_list_ but never averaged.
			if (ConstructDataType.PLANT_LAYOUT_DATA == type || ConstructDataType.PLANT_UNIQUE == type || ConstructDataType.PLANT_COMMON == type)
			{
				int cluster_id = obj_data.GetClusterID;
				// Cluster ids of 7 and above are skipped, and so are plants that MbStage reports
				// as invisible for the current base state.
				if (7 > cluster_id
					&& !MbStage.isInvisible(MbStage.GetPartsViewState(obj_data.GetClusterID, obj_data.GetPlantID, mbs_param))
				    )
				{
					// 座標を足す
					Vector3 pos = sum_pos[cluster_id];
					pos.x += obj_data.GetX;
					// Z is subtracted so that the sum lands in the same screen space that
					// MoveToCameraPos receives.
					pos.y -= obj_data.GetZ;
					sum_pos[cluster_id] = pos;

					++cluster_num_[cluster_id];
				}
			}
		}

		// クラスタごとの座標を求める
		for (int cluster_index = 0; cluster_index < 7; ++cluster_index)
		{
			// A cluster with no visible plants keeps its zero sum as its position.
			cluster_pos_.Add(0 < cluster_num_[cluster_index] ? sum_pos[cluster_index] / (float)cluster_num_[cluster_index] : sum_pos[cluster_index]);
		}

    // コマンドクラスタを表示
    MoveCluster(TPP.MB.ClusterCategory.CLUSTER_CATEGORY_COMMAND, true);
	}
}

/// <summary>
/// クラスタ毎のパーツオブジェクトの配置情報
/// </summary>
[Serializable]
public class MbObjectData
{
  /// <summary>
  /// Number of divisions per plant, which is also the length of the divrot_divtype_ array.
  /// </summary>
  public const int MB_1PLANT_DIVISION_MAX = 4; ///< 1プラント内の式典数

	/// <summary>
	/// The underscore fields cache decoded values and are filled by the matching setters below.
	/// </summary>
	float _X;
  float _Z;
  float _Index;
  int _ClusterID;
  int _Dir;
  byte _Type;

  /// <summary>
  /// Raw packed values as read from the layout file; the Get properties decode them on every call.
  /// </summary>
  short x_;           ///< パーツのX値(10cm単位)
  short z_;           ///< パーツのZ値(10cm単位)
  ushort type_index_; ///< タイプ(4bit)とインデックス(12bit)からなる情報
  byte cluster_plant_;///< クラスタ(5bit)とプラント(3bit)からなる情報
  byte dir_;          ///< 方向
  /// <summary>
  /// Only stored and read back here; no decoding of this value appears.
  /// </summary>
  uint uint_divrot_divtype_; ///< 式典種別の配置パターン
  ConstructDataType construct_data_type_; ///< 建築データの種別
  /// <summary>
  /// Assigned only from the decoded top nibble of type_index_, never from construct_data_type_.
  /// </summary>
  ConstructDataType _ConstructDataType = ConstructDataType.NONE; ///< 建築データの種別
  byte[] divrot_divtype_ = new byte[MB_1PLANT_DIVISION_MAX];///< byte型で取得出来るようにする

  /// <summary>
  /// Each setter stores the raw value and then caches the decoded one; x_ = 125 caches 12.5 in _X.
  /// </summary>
  public short SetX { set { x_ = value; _X = GetX; } }
  public short SetZ { set { z_ = value; _Z = GetZ; } }
  /// <summary>
  /// For 0x3005, _Type caches 3 and _Index caches 5.
  /// </summary>
  public ushort SetTypeIndex { set { type_index_ = value; _Index = GetIndex; _Type = GetTypeIndex; } }
  public byte SetClusterPlant { set { cluster_plant_ = value; _ClusterID = GetClusterID; } }
  public ConstructDataType SetConstructDataType { set { construct_data_type_ = value; _ConstructDataType = GetConstructDataType; } }
  public byte SetDir { set { dir_ = value; _Dir = GetDirection; } }
  public uint SetUintDivrotDivtype { set { uint_divrot_divtype_ = value; } }
  /// <summary>
  /// Replaces the array reference rather than copying it, so Init shares the byte array held by the
  /// layout entry.
  /// </summary>
  public byte[] SetDivrotDivtype { set { divrot_divtype_ = value; } }

  public float _GetX { get { return _X; } }
  public float _GetZ { get { return _Z; } }
  public float _GetIndex { get { return _Index; } }
  public int _GetClusterID { get { return _ClusterID; } }
  public int _GetDir { get { return _Dir; } }
  public byte _GetType { get { return _Type; } }
  public ConstructDataType _GetConstructDataType { get { return _ConstructDataType; } }

  /// <summary>
  /// Raw-value getters, as opposed to the decoded Get properties and the cached _Get properties.
  /// </summary>
  public short X { get { return x_; } }
  public short Z { get { return z_; } }
  public ushort TypeIndex { get { return type_index_; } }
  public byte ClusterPlant { get { return cluster_plant_; } }
  public ConstructDataType ConstructDataType_ { get { return construct_data_type_; } }
  public byte Dir { get { return dir_; } }
  public uint UintDivrotDivType { get { return uint_divrot_divtype_; } }
  public byte[] DivrotDivType { get { return divrot_divtype_; } }

  /// <summary>
  /// 10cm単位をmに変換（X軸）
  /// </summary>
  public float GetX { get { return (float)x_ * 0.1f; } }

  /// <summary>
  /// 10cm単位をmに変換（Z軸）
  /// </summary>
  public float GetZ { get { return (float)z_ * 0.1f; } }

  /// <summary>
  /// パーツタイプを取得
  /// </summary>
	public byte GetTypeIndex { get { return (byte)((type_index_ >> 12) & 0x000f); } }

  /// <summary>
  /// Same top nibble as GetTypeIndex, cast to the enum. The cluster id is bits 3 to 7 and the plant
  /// id is the low two bits, so 0x11 gives cluster 2 and plant 1.
  /// </summary>
  public ConstructDataType GetConstructDataType { get { return (ConstructDataType)((type_index_ >> 12) & 0x000f); } }

  /// <summary>
  /// インデックスを取得
  /// </summary>
  public ushort GetIndex { get { return (ushort)(type_index_ & 0x0fff); } }

  /// <summary>
  /// クラスタIDを取得
  /// </summary>
  public byte GetClusterID { get { return (byte)((cluster_plant_ >> 3) & 0x1f); } }

  /// <summary>
  /// プラントIDを取得
  /// </summary>
  public byte GetPlantID { get { return (byte)(cluster_plant_ & 0x03); } }

  /// <summary>
  /// 回転方向を取得
  /// </summary>
  public int GetDirection { get { return dir_ & 0x07; } }

  /// <summary>
  /// 式典の種別を取得
  /// @memo divtype は 6bit で表現
  /// </summary>
  /// <param name="division_index"></param>
  /// <returns></returns>
  public byte GetDivisionType(int division_index)
  {
    // The low six bits hold the type; the all-ones value 0x3f is reported as byte.MaxValue (255).
    // The index must be 0 to 3.
    byte div_type = (byte)(divrot_divtype_[division_index] & 0x3f);
    return (div_type != 0x3f) ? div_type : byte.MaxValue;
  }

  /// <summary>
  /// 式典の回転を取得
  /// </summary>
  public byte GetDivisionRotation(int divisionIndex)
  {
    // A byte shifted right by six leaves only its top two bits, so the rotation is 0 to 3.
    return (byte)((divrot_divtype_[divisionIndex] >> 6) & 0x3f);
  }
}
