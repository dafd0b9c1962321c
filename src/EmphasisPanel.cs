/*
 * Shows either the on or the off child panel, never both, and on Init also zeroes the object's z
 * rotation while keeping its x and y angles.
 */
using UnityEngine;

public class EmphasisPanel : MonoBehaviour {

  [SerializeField]
  private GameObject _OnPanel;

  [SerializeField]
  private GameObject _OffPanel;

  public void Init( bool is_on ) {
    Set( is_on );

    Vector3 euler = transform.rotation.eulerAngles;
    euler.z = 0f;
    transform.rotation = Quaternion.Euler( euler );
  }

  public void Set( bool is_on ) {
    _OnPanel.SetActive( is_on );
    _OffPanel.SetActive( !is_on );
  }
}
