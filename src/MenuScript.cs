/*
 * Holds two flags for which garage view is open, garage or customize.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {

	public bool garageOn;
	public bool customizeOn;
}
