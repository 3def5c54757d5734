/*
 * Holds one car's package rule: whether packages buy it, which type, and how many.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour {

	public bool canBeBoughtWithPackage;
	public string neededPackageType;
	public int packageQuantity;
}
