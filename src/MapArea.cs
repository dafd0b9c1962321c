/*
 * Shows the object and sets its text index from the location: 0 for AFGH, 1 for MAFR, 2 for MTBS,
 * and 3 for both CYPR and MBQF. Any other location hides the object. Start and Update do nothing.
 */
using UnityEngine;

public class MapArea : MonoBehaviour
{
	public MapArea()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetArea(LocationId id)
	{
		switch (id)
		{
		case LocationId.AFGH:
			base.gameObject.SetActive(true);
			if (this.text_appoint_)
			{
				this.text_appoint_.SetTextChange(0);
			}
			break;
		case LocationId.MAFR:
			base.gameObject.SetActive(true);
			if (this.text_appoint_)
			{
				this.text_appoint_.SetTextChange(1);
			}
			break;
		case LocationId.MTBS:
			base.gameObject.SetActive(true);
			if (this.text_appoint_)
			{
				this.text_appoint_.SetTextChange(2);
			}
			break;
		case LocationId.CYPR:
			base.gameObject.SetActive(true);
			if (this.text_appoint_)
			{
				this.text_appoint_.SetTextChange(3);
			}
			break;
		case LocationId.MBQF:
			// MBQF shares text index 3 with CYPR.
			base.gameObject.SetActive(true);
			if (this.text_appoint_)
			{
				this.text_appoint_.SetTextChange(3);
			}
			break;
		default:
			base.gameObject.SetActive(false);
			break;
		}
	}

	[SerializeField]
	private TextAppoint text_appoint_;
}
