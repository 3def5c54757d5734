/*
 * Holds the list of cars and the index of the current one.
 */
using UnityEngine;

public class CarSelectSystem : MonoBehaviour {

	public int currentCar;
	public GameObject[] cars;
}
