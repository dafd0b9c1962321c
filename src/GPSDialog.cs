/*
 * Shows or hides its game object. On Start, it fills the item message by formatting its text key
 * with the item-name key and sets the count text to "X 25".
 */
using UnityEngine;

public class GPSDialog : MonoBehaviour 
{
	[SerializeField] private LocalizeTextMesh TextGetItemMessage_;
	[SerializeField] private LocalizeTextMesh TextItemName_;
	[SerializeField] private LocalizeTextMesh TextItemNum_;

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	private void Start() 
	{
		TextGetItemMessage_.SetKeyToFormat(TextGetItemMessage_.Key, new string[]{TextItemName_.Key});
		TextItemNum_.SetText("X " + 25);		
	}
	
	private void Update () 
	{
		
	}
}
