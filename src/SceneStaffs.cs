/*
 * The staff screen. Start shows a loading backdrop and runs SyncStaffList 0.5 s later, which
 * chains network commands while the progress indicator is shown and the return icon's collider is
 * off. If staff data was downloaded before, it requests open sections and then syncs the soldier
 * list. Otherwise it first authenticates and sets the current player, then requests sections and
 * downloads the list. Each command runs only after the previous one reports success, and any
 * failure ends in SyncStaffListComplete(false). On success the child panels are started, refreshed
 * and revealed with an entry animation. On failure only the indicator and return icon are
 * restored, so the backdrop stays up.
 */
using System.Collections;
using System.Collections.Generic;
using TPP.MB;
using UnityEngine;
using TPP.MB.Unity;

public class SceneStaffs : SceneBase
{
	public SceneStaffs()
	{
	}

	public void Refresh()
	{
		// Keeps the active tab, falling back to SECTION_WAIT when none is valid, and reapplies it
		// after the tabs are rebuilt.
		Section sectionTabActive = this.TabManage_.GetTabSection();
		bool flag = sectionTabActive == Section.SECTION_INVALID;
		sectionTabActive = ((!flag) ? sectionTabActive : Section.SECTION_WAIT);
		this.TabManage_.RefreshTab();
		this.TabManage_.SetTabActive(sectionTabActive);
		this.StaffList_.Init();
		this.StaffCounter_.Refresh();
		this.DCStaffCounter_.Refresh();
	}

	public void ResetWindow()
	{
		// Closes the three overlay windows and leaves the tabs and staff list as they are.
		this.SectionList_.Close();
		this.DetailsWindow_.Close();
		this.StaffSortList_.Close();
	}

	private void StartChild()
	{
		// The children start only after a successful sync and before the first Refresh, which
		// reads their state.
		this.TabManage_.OnStart();
		this.SectionList_.OnStart();
		this.DetailsWindow_.OnStart();
		this.StaffSortList_.OnStart();
		this.StaffCounter_.OnStart();
		this.DCStaffCounter_.OnStart();
	}

	private void SyncStaffList()
	{
		this.Indicator_.SetStateText("sys_download_ingame");
		this.Indicator_.SetProgress = 0f;
		this.Indicator_.IndicatorActive(true);
		this.CommonUIManager_.ReturnIconColActive(false);
		NetworkUserData networkUserData = Common.NetworkUserData;
		if (networkUserData.IsDownloadedStaff())
		{
			base.StartCoroutine(networkUserData.CMD_GET_SECTION_OPEN(delegate(bool b1)
			{
				if (!b1)
				{
					this.SyncStaffListComplete(false);
				}
				else
				{
					base.StartCoroutine(networkUserData.CMD_SYNC_SOLDIER_LIST_SYNC(delegate(bool b2)
					{
						this.SyncStaffListComplete(b2);
					}, delegate(float f)
					{
						// The sync fills the second half of the progress bar (0.5 to 1).
						this.Indicator_.SetProgress = 0.5f + f / 2f;
					}));
				}
			}, delegate(float f)
			{
				// The section-open query runs first and fills the first half (0 to 0.5).
				this.Indicator_.SetProgress = 0f + f / 2f;
			}));
		}
		else
		{
			// Authentication and setting the current player report no progress, so the bar stays
			// at 0 until the section query begins.
			base.StartCoroutine(networkUserData.CMD_REQAUTH_HTTPS_APR(delegate(bool b1)
			{
				if (!b1)
				{
					this.SyncStaffListComplete(false);
				}
				else
				{
					base.StartCoroutine(networkUserData.CMD_SET_CURRENTPLAYER(delegate(bool b2)
					{
						if (!b2)
						{
							this.SyncStaffListComplete(false);
						}
						else
						{
							base.StartCoroutine(networkUserData.CMD_GET_SECTION_OPEN(delegate(bool b3)
							{
								if (!b3)
								{
									this.SyncStaffListComplete(false);
								}
								else
								{
									base.StartCoroutine(networkUserData.CMD_SYNC_SOLDIER_LIST_DOWNLOAD(delegate(bool b4)
									{
										this.SyncStaffListComplete(b4);
									}, delegate(float f)
									{
										this.Indicator_.SetProgress = 0.5f + f / 2f;
									}));
								}
							}, delegate(float f)
							{
								this.Indicator_.SetProgress = 0f + f / 2f;
							}));
						}
					}));
				}
			}));
		}
	}

	private void SyncStaffListComplete(bool success)
	{
		base.StartCoroutine(this.OnSyncStaffListComplete(success));
	}

	private IEnumerator OnSyncStaffListComplete(bool success)
	{
		if (success)
		{
			// Base data is rebuilt from the saved variables first. The single-frame yields put the
			// rebuild, the child start and the refresh in separate frames before the backdrop is
			// removed.
			MotherBaseManager.SetupAfterRestoreFromSVars();
			yield return 0;
			this.StartChild();
			yield return 0;
			this.Refresh();
			this.Indicator_.IndicatorActive(false);
			this.CommonUIManager_.ReturnIconColActive(true);
			this.LoadingBackScreen.SetActive(false);
			yield return 0;
			if (this.transition_)
			{
				this.transition_.EntryAnimation();
			}
		}
		else
		{
			this.Indicator_.IndicatorActive(false);
			this.CommonUIManager_.ReturnIconColActive(true);
			yield return 0;
		}
		yield break;
	}

	protected override void Start()
	{
		base.Start();
		this.Indicator_ = common_.GetManager<IndicatorManager>();
		this.CommonUIManager_ = common_.GetManager<CommonUIManager>();
		// The tab manager and the section list share one SectionDataList.
		this.TabManage_.data_list = this.DataList_;
		this.SectionList_.data_list = this.DataList_;
		this.LoadingBackScreen.SetActive(true);
		// Invoke uses the method name, so renaming SyncStaffList breaks this call and the cancel
		// in OnDestroy.
		base.Invoke("SyncStaffList", 0.5f);
	}

	protected override void Update()
	{
		base.Update();
	}

	private void OnDestroy()
	{
		// Leaving during the 0.5 s delay cancels the pending sync. Stopping coroutines also stops
		// network commands started on this scene, so their callbacks do not run.
		if (base.IsInvoking("SyncStaffList"))
		{
			base.CancelInvoke("SyncStaffList");
		}
		base.StopAllCoroutines();
	}

	[SerializeField]
	private Transition transition_;

	[SerializeField]
	private GameObject LoadingBackScreen;

	[SerializeField]
	private TabManage TabManage_;

	[SerializeField]
	private NewStaffList StaffList_;

	[SerializeField]
	private StaffCounterObject StaffCounter_;

	[SerializeField]
	private DirectContractCounterObject DCStaffCounter_;

	[SerializeField]
	private SectionList SectionList_;

	[SerializeField]
	private DetailsWindow DetailsWindow_;

	[SerializeField]
	private StaffSortList StaffSortList_;

	[SerializeField]
	private SectionDataList DataList_;

	private IndicatorManager Indicator_;

	private CommonUIManager CommonUIManager_;
}
