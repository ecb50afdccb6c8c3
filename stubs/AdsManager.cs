// Stand-in for the ad service: no ads are served here.
using UnityEngine;

public class AdsManager : MonoBehaviour {
	public void InitializeAds() { Debug.Log("ads stand-in: no ads are served here"); }
}
