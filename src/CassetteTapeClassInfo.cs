/*
 * Fills a title and a message text from a per-type pair of localization keys, and shows the info
 * pair once at start.
 */
using UnityEngine;

public class CassetteTapeClassInfo : MonoBehaviour
{
    [SerializeField]
    LocalizeTextMesh _Title;
    [SerializeField]
    LocalizeTextMesh _Message;
    [SerializeField]
    InfoTextKeyData[] _TextKey = new InfoTextKeyData[3];
    [System.Serializable]
    struct InfoTextKeyData
    {
        public string title_key;
        public string message_key;
    };

    /// <summary>
    /// The enum value is the array index, so only types whose value is 0 to 2 have a key pair in
    /// the default three-entry array.
    /// </summary>
    public void SetType(CassetteTapeType type)
    {
        _Title.Key      = _TextKey[(int)type].title_key;
        _Message.Key    = _TextKey[(int)type].message_key;
    }

    void Start()
    {
		// Shows the info text first, then turns the component off; SetType can still be called
		// from outside afterwards.
		SetType(CassetteTapeType.kInfo);
        enabled = false;
    }

}
