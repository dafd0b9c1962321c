/*
 * Fills a staff detail header from StaffData: the localized name text, the sex text and three
 * medal meshes. Setup clears first, so any field the new data does not set never shows the
 * previous staff's value.
 */
using UnityEngine;
using TPP.MB;
using TPP.MB.Unity;
using TPP;

public class DetailInfo : MonoBehaviour
{
    [SerializeField]
    private LocalizeTextMesh TextStaffFirstName;

    [SerializeField]
    private LocalizeTextMesh TextStaffLastName;

    [SerializeField]
    private LocalizeTextMesh TextStaffMF;

    [SerializeField]
    private MeshRenderer MeshCrossMedal;

    [SerializeField]
    private MeshRenderer MeshHonorMedal;

    [SerializeField]
    private MeshRenderer MeshMeritMedal;

    public void Setup(StaffData data)
    {
        Clear();
        StaffSeedParam param = data.seed_param;

        // Both name ids go into the first-name text, so the last-name text keeps the blank that
        // Clear put there.
        this.TextStaffFirstName.SetFormat2("{0} {1}", new string[] { param.firstNameId, param.lastNameId });
        this.TextStaffMF.Key = data.is_female ? "mb_staff_female" : "mb_staff_male";

        this.MeshCrossMedal.enabled = data.have_cross_medal;
        this.MeshHonorMedal.enabled = data.have_honor_medal;
        this.MeshMeritMedal.enabled = data.have_merit_medal;
    }

    public void Clear()
    {
        this.TextStaffFirstName.Key = string.Empty;
        this.TextStaffFirstName.SetText(" ");
        this.TextStaffLastName.Key = string.Empty;
        this.TextStaffLastName.SetText(" ");
        this.TextStaffMF.Key = string.Empty;
        this.TextStaffMF.SetText(" ");

        this.MeshCrossMedal.enabled = false;
        this.MeshHonorMedal.enabled = false;
        this.MeshMeritMedal.enabled = false;
    }
}
