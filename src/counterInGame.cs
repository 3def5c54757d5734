/*
 * Runs a repeating 110-second cycle that sets the block pref to 1 at the end of each cycle. In the
 * last five seconds it shows the seconds left on sayac, so a timer of 107.4 gives CeilToInt(2.6) =
 * 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class counterInGame : MonoBehaviour {

	public float timer;
	public  Text sayac;
	// Use this for initialization
	void Start () {

		// Starting at 110 makes the first frame end a cycle at once.
		timer = 110;
		sayac.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		if (timer >= 105) 
		{
			sayac.gameObject.SetActive (true);
			if(PlayerPrefs.GetString ("Language") == "TR")
			{
				sayac.text = Mathf.CeilToInt (110 - timer).ToString()+" saniye içinde reklam";
			}
			else if (PlayerPrefs.GetString ("Language") == "ALM") 
			{
				sayac.text = "Ad in .. " + Mathf.CeilToInt (110 - timer).ToString();		
			}
			else
			{
				sayac.text = "Ad in .. " + Mathf.CeilToInt (110 - timer).ToString();
			}
		}
		
		else
		{
			sayac.gameObject.SetActive (false);
		}

		if (timer >= 110) 
		{
			PlayerPrefs.SetInt ("block",1);
			timer = 0;
		}

	}
}
