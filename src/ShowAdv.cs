/*
 * All three methods are empty, so the component has no effect.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class ShowAdv : MonoBehaviour {

	private void Start() {
	}

	public void bannerGoster() {
	}

	public void bannerGizle() {
	}
}
