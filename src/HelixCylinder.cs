/*
 * Each frame sets its z rotation to the helix's z rotation modulo 25 degrees.
 */
using UnityEngine;

public class HelixCylinder : MonoBehaviour {
    private void Update() {
        transform.eulerAngles = new Vector3(0, 0, Helix.i.transform.eulerAngles.z % 25);
    }
}
