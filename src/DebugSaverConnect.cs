/*
 * Draws an IMGUI debug menu in the bottom-left corner while active_menu_ is set. The first button
 * folds the menu open or shut. When it is open, further buttons toggle MotherBaseManager, load the
 * DownLoadMap level, and add a chosen number of staff, then refresh SceneManage. The buttons sit
 * in an else-if chain, so clicking one skips drawing the buttons after it for that frame.
 */
using UnityEngine;
using TPP.MB;


public class DebugSaverConnect : MonoBehaviour {

	public SceneStaffs SceneManage;
	public float button_size_x_ = 150.0f;
	public float button_size_y_ = 50.0f;
	public bool active_menu_ = false;
	public bool open_menu_ = false;

	private int reserve_add_staff_num_=0;

	void Start () {
	
	}

	private float ButtonSizeX()
	{
		return button_size_x_ * 2.0f;
	}
	
	private float ButtonSizeY()
	{
		return button_size_y_ * 2.0f;
	}
	
	/// <summary>
	/// When open, the box spans the full screen height; otherwise it covers one button row. Either
	/// way it is anchored to the bottom edge.
	/// </summary>
	private Rect BoxGUIRect()
	{
		float h = open_menu_ ? Screen.height : ButtonSizeY();
		Rect rect = new Rect
		{
			x = 0.0f,
			y = Screen.height - h,
			width = ButtonSizeX(),
			height = h,
		};
		
		return rect;
	}
	
	/// <summary>
	/// Stacks buttons upward from the bottom with a one-pixel gap and advances button_num for the
	/// next call. With button_size_y_ 50 the height is 100, so button 0 starts at Screen.height -
	/// 100 and button 1 at Screen.height - 201.
	/// </summary>
	private Rect ButtonGUIRect(ref int button_num)
	{
		Rect rect = new Rect(
			0,
			Screen.height - ButtonSizeY() - (ButtonSizeY() + 1) * button_num++ ,
			ButtonSizeX(),
			ButtonSizeY() );
		
		return rect;
	}
	
	private void OnGUI()
	{
		if (this.active_menu_)
		{
			GUI.Box(this.BoxGUIRect(), string.Empty);
			
			int button_num = 0;
			
			if (GUI.Button(this.ButtonGUIRect(ref button_num), "Staff Debug " + (this.open_menu_ ? "Close" : "Open")))
			{
				this.open_menu_ = !this.open_menu_;
			}
			else if (this.open_menu_)
			{
				bool active = TPP.MB.MotherBaseManager.IsActive();
				if (GUI.Button(this.ButtonGUIRect(ref button_num), active ? "MBM Deactive" : "MBM Active"))
				{
					MotherBaseManager.SetActive(!active);
				}
				else if ( GUI.Button(this.ButtonGUIRect(ref button_num), "Call DownloadMap"))
				{
					Common.Instance().GetManager<LoadLevelManager>().CallLevel("DownLoadMap");
				}
                else if (GUI.Button(this.ButtonGUIRect(ref button_num), "TEST ADD STAFF:"+reserve_add_staff_num_))
				{
					if(reserve_add_staff_num_ > 0) {
						while(reserve_add_staff_num_ > 0) {
							TPP.MB.Unity.StaffData.Add();
							reserve_add_staff_num_--;
						}
						SceneManage.Refresh();
					}
				}
				else
                {
                    // The last row is split into two half-width buttons. They step the pending
                    // staff count down to no lower than zero and up to no higher than
                    // StaffIndex.STAFF_COUNT_MAX.
                    Rect rect = this.ButtonGUIRect(ref button_num);
                    Rect r1=rect;
                    r1.width /= 2;
                    Rect r2=rect;
                    r2.width /= 2;
                    r2.x += r2.width;
                    if(GUI.Button(r1, "＜")) {
                        reserve_add_staff_num_ -= reserve_add_staff_num_==0 ? 0 : 1;
                    }
                    else if(GUI.Button(r2, "＞")) {
                        reserve_add_staff_num_ += reserve_add_staff_num_==(ushort)StaffIndex.STAFF_COUNT_MAX ? 0 : 1;
                    }
                }
			}
		}
	}
}
