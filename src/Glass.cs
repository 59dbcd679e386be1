/*
 * Sets up the drink-cup Spine animation on this object's SkeletonGraphic at Start. The branch is
 * chosen by whichever food manager singleton exists, tested in order, and the first match wins.
 * Each branch builds an animation name from that restaurant's upgrade level and plays it at 1.5x
 * speed.
 */
using Spine.Unity;
using Spine;
using UnityEngine;

public class Glass : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (FoodManage.instance) {
			SkeletonGraphic coke = transform.GetComponent<SkeletonGraphic> ();
			// This branch keeps the skeleton asset already on the component and only changes the
			// animation name.
			coke.startingAnimation = "coca" + GameSetting.SodaUp;
			coke.timeScale = 1.5f;
			coke.Initialize (true);
		} else if (FoodManage1.instance) {
			string aniGlass = string.Empty;
			// Only levels 2 and 3 add a suffix. SodaUp 3 gives "animation3", while any other
			// value, including 1, gives plain "animation".
			if(MexicanData.SodaUp == 2)
			{
				aniGlass = "2";
			}
			else if(MexicanData.SodaUp == 3)
			{
				aniGlass = "3";
			}
			SkeletonGraphic soda = transform.GetComponent<SkeletonGraphic> ();
			soda.skeletonDataAsset = FoodManage1.instance.sodaCup;
			soda.startingAnimation = "animation" + aniGlass;
			soda.timeScale = 1.5f;
			// Passing true forces a rebuild, so the newly set asset and starting animation take
			// effect.
			soda.Initialize (true);
		} else if (FoodManager8.intance) {
			SkeletonGraphic soda = transform.GetComponent<SkeletonGraphic> ();
			soda.skeletonDataAsset = FoodManager8.intance.creamSpine;
			soda.startingAnimation = "icecream_" + CakeShopData.CreamUp;
			soda.timeScale = 1.5f;
			soda.Initialize (true);


		} else if (FoodManager5.instance) {
			string aniGlass = string.Empty;
			if(GameSetting.Soda3Up == 2)
			{
				aniGlass = "2";
			}
			else if(GameSetting.Soda3Up == 3)
			{
				aniGlass = "3";
			}
			SkeletonGraphic soda = transform.GetComponent<SkeletonGraphic> ();
			soda.skeletonDataAsset = FoodManager5.instance.SpineSoda;
			soda.startingAnimation = "animation" + aniGlass;
			soda.timeScale = 1.5f;
			soda.Initialize (true);
		}else if (FoodManage2.instance) {
			SkeletonGraphic coffe = transform.GetComponent<SkeletonGraphic> ();
			coffe.skeletonDataAsset = FoodManage2.instance.coffe;
			coffe.startingAnimation = "animation" + DonutData.CoffeUp;
			coffe.timeScale = 1.5f;
			coffe.Initialize (true);

		}else if (FoodManager9.instance) {
			SkeletonGraphic beer = transform.GetComponent<SkeletonGraphic> ();
			beer.skeletonDataAsset = FoodManager9.instance.beerAsset;
			// The beer animation name is the bare upgrade number, for example "2" for BeerUp 2.
			beer.startingAnimation = string.Empty + CreamData.BeerUp;
			beer.timeScale = 1.5f;
			beer.Initialize (true);

		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
