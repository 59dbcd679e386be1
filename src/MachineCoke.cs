/*
 * Gives the drink machine its Spine skeleton and plays "animation" at 1.5x speed when the Mexican
 * or seafood manager exists. With neither manager present, the SkeletonGraphic is left unchanged.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
public class MachineCoke : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (FoodManage1.instance) {
			
			SkeletonGraphic coke = transform.GetComponent<SkeletonGraphic> ();
			coke.skeletonDataAsset = FoodManage1.instance.drinkMachine;
			coke.startingAnimation = "animation";
			coke.timeScale = 1.5f;
			coke.Initialize (true);
		}
		else if (FoodManager5.instance) {

			SkeletonGraphic coke = transform.GetComponent<SkeletonGraphic> ();
			coke.skeletonDataAsset = FoodManager5.instance.SpineMachinCoke;
			coke.startingAnimation = "animation";
			coke.timeScale = 1.5f;
			coke.Initialize (true);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
