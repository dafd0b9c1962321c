/*
 * Adds nothing to CommandIconBase, so its click action comes only from the serialized Type.
 */
using UnityEngine;

public class StaffSortIcon : CommandIconBase {

}
