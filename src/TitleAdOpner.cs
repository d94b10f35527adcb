/*
 * Plays the ad once, after it has loaded and the saved stage-star count reaches one below
 * DiamondShop.AdDispStage; play then stays true.
 */
using UnityEngine;

public class TitleAdOpner : MonoBehaviour
{
	public Cross.Android.Ad.AdController adController;

    public bool play;
	
	// Update is called once per frame
	void Update ()
	{
		if(adController == null)
			return;

        if (SaveData.instance.data.stageStars.Count >= DiamondShop.AdDispStage - 1 && Cross.Android.Ad.AdManager.IsLoaded && play == false)
        {
            play = true;
            adController.Play();
        }
    }
}
