/*
 * Decides how each plant of the base is displayed from the saved base state. GetPartsViewState
 * first resolves a cluster id to its state entry and then compares the plant id with that
 * cluster's development grade. The result is INVISIBLE, BUILDING, DEFAULT, EXPANDED or a special
 * platform step, and the is-helpers turn it into a boolean for callers.
 */
using UnityEngine;
using TPP;
using _MotherBase;
using TPP.MB;

public class MbStage : MonoBehaviour
{
	/// <summary>
	/// When set, isBuilding and isInvisible always return false, so every part is shown as
	/// finished; isExpanded ignores it.
	/// </summary>
	public static bool is_show_all_ = false; ///< 初期配置用（かぶる場合のみ使用）

	public static bool isBuilding(PartsViewState view_state)
	{
		return is_show_all_ ? false : (PartsViewState.PARTS_VIEW_BUILDING == view_state);
	}
	public static bool isExpanded(PartsViewState view_state)
	{
		return (PartsViewState.PARTS_VIEW_EXPANDED == view_state);
	}
	public static bool isInvisible(PartsViewState view_state)
	{
		return is_show_all_ ? false : (PartsViewState.PARTS_VIEW_INVISIBLE == view_state);
	}

	public const ushort MB_STAGE_LAYOUT_ID_ANIMAL = 500;

	/// <summary>
	/// プラント表示の状態を返す
	/// </summary>
	/// <param name="clusterId">クラスターＩＤ</param>
	/// <param name="plantId">プラントＩＤ</param>
	/// <param name="mbs_param">惑星基地ステートデータ</param>
	/// <returns>プラント表示の状態</returns>
	public static PartsViewState GetPartsViewState(byte clusterId, byte plantId, MbsParam mbs_param)
	{
		//クラスター取得
		MbsClusterParam cluster = GetMbsClusterParamByClusterId(clusterId, mbs_param);
		// An unknown cluster id resolves to null, which the overload treats as the default view.
		return GetPartsViewState(clusterId, plantId, cluster);
	}

	/// <summary>
	/// プラント表示の状態を返す
	/// </summary>
	/// <param name="clusterId">クラスターＩＤ</param>
	/// <param name="plantId">プラントＩＤ</param>
	/// <param name="cluster">クラスターステートデータ</param>
	/// <returns>プラント表示の状態</returns>
	public static PartsViewState GetPartsViewState(byte clusterId, byte plantId, MbsClusterParam cluster)
	{
		if (null == cluster)
		{
			// 無かったら、表示
			return PartsViewState.PARTS_VIEW_DEFAULT;
		}

		// 海防衛戦中
		bool seaDefense = false; ///@memo この値は常にfalse
		// With grade 0, seaDefense is false, so every plant in that cluster is BUILDING. Cluster 0
		// plant 0 is decided by the special platform step, with any step other than 2 to 4 giving
		// DEFAULT.
		PartsViewState viewState = PartsViewState.PARTS_VIEW_DEFAULT;

		//////////
		// 基盤開発中
		if (0 == (byte)cluster.m_grade)
		{
			// 0プラント目
			viewState = ((0 == plantId) && seaDefense) ? PartsViewState.PARTS_VIEW_EXPANDED : PartsViewState.PARTS_VIEW_BUILDING;
		}
		else
		{
			// 基盤開発以外
			//////////
			// プラットフォームか？
			if ((byte)clusterId == 0 && (byte)plantId == 0)
			{
				// プラットフォーム
				switch (cluster.m_specialPlatformStep)
				{
					case SpecialPlatformStep.SPECIAL_PLATFORM_STEP2:
						{
							viewState = PartsViewState.PARTS_VIEW_BUILDING_SP0;
						}
						break;
					case SpecialPlatformStep.SPECIAL_PLATFORM_STEP3:
						{
							viewState = PartsViewState.PARTS_VIEW_BUILDING_SP1;
						}
						break;
					case SpecialPlatformStep.SPECIAL_PLATFORM_STEP4:
						{
							viewState = PartsViewState.PARTS_VIEW_BUILDING_SP2;
						}
						break;
					default:
						{
							viewState = PartsViewState.PARTS_VIEW_DEFAULT;
						}
						break;
				}
			}
			else
			{
				// プラットフォーム以外
				byte grade = (byte)((byte)cluster.m_grade - 1);      // 開発レベル
				// grade is m_grade minus one. With m_grade 2: plant 0 is DEFAULT, plant 1 is
				// DEFAULT or BUILDING depending on m_buildStatus, plant 2 is BUILDING, and plant 3
				// is INVISIBLE.
				if ((byte)plantId == grade + 1)
				{
					// 開発レベル+１番目
					viewState = seaDefense ? PartsViewState.PARTS_VIEW_EXPANDED : PartsViewState.PARTS_VIEW_BUILDING;
				}
				else if ((byte)plantId == grade)
				{
					// 開発レベル中なら建築中、そうでなければ通常
					viewState = (byte)cluster.m_buildStatus == 0 ? PartsViewState.PARTS_VIEW_DEFAULT : PartsViewState.PARTS_VIEW_BUILDING;
				}
				else if ((byte)plantId < grade)
				{
					// 開発レベル済
					viewState = PartsViewState.PARTS_VIEW_DEFAULT;
				}
				else
				{
					// Plants more than one step past the current grade are hidden, which also
					// removes them from the cluster averages in MbMotherBase.
					viewState = PartsViewState.PARTS_VIEW_INVISIBLE;
				}
			}
		}

		return viewState;
	}

	/// <summary>
	/// クラスタＩＤを元にクラスターステートデータを返す
	/// </summary>
	/// <param name="clusterId">クラスターＩＤ</param>
	/// <param name="mbs_param">惑星基地ステートデータ</param>
	/// <returns>クラスターステートデータ</returns>
	public static MbsClusterParam GetMbsClusterParamByClusterId(byte clusterId, MbsParam mbs_param)
	{
		MbsClusterParam cluster;

		// ここの並びには意味がある。
		switch (clusterId)
		{
			// The category values and the array indices are separate enums, so each case maps one
			// to the other explicitly.
			case (byte)ClusterCategory.CLUSTER_CATEGORY_DEVELOP:
				{
					cluster = mbs_param.cluster_param[(int)ClusterArrayIndex.CLUSTER_ARRAY_INDEX_DEVELOP];     // 開発
				}
				break;
			case (byte)ClusterCategory.CLUSTER_CATEGORY_SUPPORT:
				{
					cluster = mbs_param.cluster_param[(int)ClusterArrayIndex.CLUSTER_ARRAY_INDEX_SUPPORT];
				}
				break;
			case (byte)ClusterCategory.CLUSTER_CATEGORY_COMMAND:
				{
					cluster = mbs_param.cluster_param[(int)ClusterArrayIndex.CLUSTER_ARRAY_INDEX_COMMAND];
				}
				break;
			case (byte)ClusterCategory.CLUSTER_CATEGORY_COMBAT:
				{
					cluster = mbs_param.cluster_param[(int)ClusterArrayIndex.CLUSTER_ARRAY_INDEX_COMBAT];
				}
				break;
			case (byte)ClusterCategory.CLUSTER_CATEGORY_SPECIAL:
				{
					cluster = mbs_param.cluster_param[(int)ClusterArrayIndex.CLUSTER_ARRAY_INDEX_SPECIAL];
				}
				break;
			case (byte)ClusterCategory.CLUSTER_CATEGORY_MEDICAL:
				{
					cluster = mbs_param.cluster_param[(int)ClusterArrayIndex.CLUSTER_ARRAY_INDEX_MEDICAL];
				}
				break;
			case (byte)ClusterCategory.CLUSTER_CATEGORY_SPARE:
				{
					cluster = mbs_param.cluster_param[(int)ClusterArrayIndex.CLUSTER_ARRAY_INDEX_SPARE];
				}
				break;
			default:
				{
					// Any id outside the seven categories, including ids from 7 up to 31, gives
					// null.
					cluster = null;
				}
				break;
		}

		return cluster;
	}

}
