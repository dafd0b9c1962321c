/*
 * Switches a help text between localisation keys found in two serialized tables, one keyed by
 * description type and one by section. The first matching entry wins, and a lookup with no match
 * leaves the current text unchanged.
 */
using UnityEngine;
using System;

public class HelpTextObject : MonoBehaviour{
	public enum DescType : int
	{
		EMPTY,
		DEFAULT,
		STAFF_ASSIGN,
		STAFF_SELECT,
		STAFF_STATUS,
		STAFF_SORT,
	}

	[SerializeField]
	private LocalizeTextMesh HelpText;

	[System.Serializable]
	private struct BaseDescTable
	{
		public DescType type;
		public string key;
	}
	[SerializeField]
	BaseDescTable [] _DescTable;


	[System.Serializable]
	private struct SectionDescTable
	{
		public TPP.MB.Section section;
		public string key;
	}
	[SerializeField]
	SectionDescTable [] _SectionDescTable;


	public void SetDesc(DescType type)
	{
		foreach (BaseDescTable desc in _DescTable) {
			if (desc.type == type) { HelpText.Key = desc.key; return; }
		}
	}
	public void SetSectionDesc(TPP.MB.Section section)
	{
		foreach (SectionDescTable desc in _SectionDescTable) {
			if (desc.section == section) { HelpText.Key = desc.key; return; }
		}
	}
	void Start() {
		foreach (BaseDescTable desc in _DescTable) {
			if (desc.type == DescType.DEFAULT) {
				// The DEFAULT key is applied at start only if it is non-empty; otherwise the text
				// keeps what it had.
				if ( String.IsNullOrEmpty(desc.key) ) break;
				HelpText.Key = desc.key;
				return;
			}
		}
	}
}
