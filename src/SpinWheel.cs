/*
 * Runs a prize wheel. Start assigns each prize a stop angle. SetAngle draws a weighted random
 * target from the static percent counts into customAngle. Spin, FreeSpinAds and Spin2gems each
 * pause map music, start the wheel audio and launch DoSpin. DoSpin animates the rotation and then
 * sets hasStopped and re-enables colliders. Because DoSpin receives customAngle before it calls
 * SetAngle itself, each spin lands on the target drawn by the previous SetAngle call, while the
 * new draw is kept for the next spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using System;
using System.Linq;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SpinWheel : MonoBehaviour {
	public static SpinWheel Instance;
	[HideInInspector]
	public int spins;

	[SerializeField]
	float customAngle;
	public AnimationCurve animationCurve;

	[HideInInspector]
	public bool spinning;
	public static int percent_kCoins;
	public static int percent_kGems;
	public static int percent_kTryAgain;
	public static int percent_kTeflon;
	public static int percent_kEco;
	public static int percent_kInstant;
	public static int percent_kHeart;
	public static int percent_kFreeSpin;
	public static bool isFreeSpin;

	[Header("Assign SpinWheel AudioSource")]
	public AudioSource wheelMusic;
	public float spinTime = 17;
	public enum prizes { kCoins, kGems, kTryAgain, kTeflon, kEco, kInstant, kHeart, kFreeSpin };
	public int[] probability = new int[8];
	public int[] angles = new int[8];
	[Header("Assign spin button")]
	public Button spinButton;
	[Header("Assign spin button")]
	public Button spineMore;
	[Header("Close Buton")]
	public Button closeButton;
	[HideInInspector]
	public bool hasStopped;
	[SerializeField] GameObject comeBack;
	[SerializeField] Image wheelTexture;

	public GameObject colliders;
	void Awake () {
		// Only the first wheel to wake becomes Instance, and later ones do not replace it.
		if (Instance == null) {
			Instance = this;
		}
	}

	// Use this for initialization
	IEnumerator Start () {
		// These overwrite any inspector values. Index follows the prizes enum order, and the stops
		// sit 40 degrees apart.
		angles [1] = 40;
		angles [2] = 80;
		angles [7] = 120;
		angles [3] = 160;
		angles [5] = 200;
		angles [6] = 240;
		angles [0] = 280;
		angles [4] = 320;

		SetAngle ();

		yield return new WaitForSeconds (1f);

		spinning = false;
		colliders.SetActive (false);
	}
	List<int> numItemReward = new List<int>();
	/// <summary>
	/// Resets rotation to zero, then fills numItemReward with each prize's angle repeated by its
	/// percent count, so the pick is weighted. For example, kCoins=3 and kGems=1 give
	/// [280,280,280,40], a 3 in 4 chance of 280, and customAngle becomes 280+1080=1360. If every
	/// count is zero, the list is empty and indexing it throws.
	/// </summary>
	public void SetAngle()
	{
		transform.rotation = Quaternion.Euler (Vector3.zero);
		transform.localEulerAngles = Vector3.zero;

		numItemReward.Clear();

		for(int i = 0; i < percent_kCoins; i++)
		{
			numItemReward.Add(angles[0]);
		}
		for(int i = 0; i < percent_kGems; i++)
		{
			numItemReward.Add(angles[1]);
		}
		for(int i = 0; i < percent_kTryAgain; i++)
		{
			numItemReward.Add(angles[2]);
		}
		for(int i = 0; i < percent_kTeflon; i++)
		{
			numItemReward.Add(angles[3]);
		}
		for(int i = 0; i < percent_kEco; i++)
		{
			numItemReward.Add(angles[4]);
		}
		for(int i = 0; i < percent_kInstant; i++)
		{
			numItemReward.Add(angles[5]);
		}
		for(int i = 0; i < percent_kHeart; i++)
		{
			numItemReward.Add(angles[6]);
		}
		for(int i = 0; i < percent_kFreeSpin; i++)
		{
			numItemReward.Add(angles[7]);
		}
		customAngle = numItemReward[Random.Range(0,numItemReward.Count)];
		// Adds three full turns so the wheel visibly spins before stopping.
		customAngle += 1080;
	}
	
	/// <summary>
	/// startAngle is zero here because SetAngle has just reset the rotation.
	/// </summary>
	public IEnumerator DoSpin (float time, float angle) {
		SetAngle ();
		spinning = true;
		float timer = 0.0f;
		float startAngle = transform.eulerAngles.z;
		GetComponent<AudioSource> ().Play ();
		while (timer<time) {
			//to calculate rotation
			float rotation = animationCurve.Evaluate(timer/time)*angle; 
			// Subtracting rotation turns the wheel toward negative z. If the curve ends at 1 with
			// angle 1360, z ends near -1000, which is 80 degrees modulo 360.
			transform.eulerAngles = new Vector3(0.0f,0.0f,360-rotation + startAngle);
			timer += Time.smoothDeltaTime;

			yield return 0;
		}

		timer = 0.0f;
		time = 1f;
		// A one-second creep of 0.02 degrees per frame after the main animation.
		while (timer<time) {
			transform.eulerAngles = new Vector3(0.0f,0.0f,transform.eulerAngles.z + 0.02f);
			timer += Time.smoothDeltaTime;

			yield return 0;
		}

		// Colliders come back only once the wheel has settled.
		colliders.SetActive (true);

		spinning = false;
		hasStopped = true;
		wheelMusic.Stop ();
	}
	public void Spin () {
		closeButton.interactable = false;

        MapController.instance.audioMap.Pause();
		wheelMusic.volume = SettingSoundMusic.volumMusic;
		wheelMusic.Play ();
		colliders.SetActive (false);
		StartCoroutine (DoSpin (spinTime, customAngle));
		spinButton.interactable = false;
		spineMore.interactable = false;
        spineMore.gameObject.SetActive(false);
        isFreeSpin = true;
        // Records only the first spin, and later calls leave the key as it is.
        if (!PlayerPrefs.HasKey("SpinTime"))
        {
            PlayerPrefs.SetInt("SpinTime", 1);
        }
        UnityAnalyticsManager.Wheel_spinned();
    }
	
    public void FreeSpinAds()
    {
        closeButton.interactable = false;

        MapController.instance.audioMap.Pause();
        wheelMusic.volume = SettingSoundMusic.volumMusic;
        wheelMusic.Play();
        colliders.SetActive(false);
        StartCoroutine(DoSpin(spinTime, customAngle));
        spinButton.interactable = false;
        spineMore.interactable = false;
        // Unlike Spin, this leaves spineMore visible, though not interactable.
        spineMore.gameObject.SetActive(true);
    }

    public static bool spineBuyGem;
    public void Spin2gems(int gems, Action actionOncomple = null)
    {
        // Gems are deducted before the spin starts. actionOncomple runs right after launch, not
        // when the wheel stops.
        if (GameConstan.GetGem() >= gems)
        {
            GameConstan.AddGem(-gems, true);
            UnityAnalyticsManager.Whisk_spending(gems);
            spineBuyGem = true;
            closeButton.interactable = false;
            MapController.instance.audioMap.Pause();
            wheelMusic.volume = SettingSoundMusic.volumMusic;
            wheelMusic.Play();
            comeBack.SetActive(false);
            wheelTexture.color = Color.white;
            colliders.SetActive(false);
            StartCoroutine(DoSpin(spinTime, customAngle));
            spinButton.interactable = false;
            spinButton.gameObject.SetActive(false);
            spineMore.interactable = false;

            if (actionOncomple != null)
                actionOncomple();
        }
        else
        {
            // With too few gems, the purchase prompt appears only when there is a connection.
            if (SkeletonIRVExample.HasInternet())
            {
                GameSetting.ShowConfirmIAP(true);
            }
            else
            {
                GameSetting.showNoInternetPopup();
            }
        }
    }

    /// <summary>
    /// Integer division, so total 100 and chance 75 give 100/25=4. A chance equal to total divides
    /// by zero.
    /// </summary>
    private int FindProbability(int chance, int total)
    {
        int denominator;

        denominator = total / (total - chance);
        return denominator;
    }

#region FACTORIAL
    int fact;

    /// <summary>
    /// Multiplies the fact field in place by number-1, number-2, down to 1, so the result depends
    /// on fact's value before the call.
    /// </summary>
    int factorial(int number)
    {
        if (number > 1)
        {
            fact *= number - 1;
            number--;
            factorial(number);
        }
        return fact;
    }

    int OnGetRandomNum( int max)
    {
        // The integer overload excludes max, so this returns 1 to max-1.
        return UnityEngine.Random.Range(1, max);
    }
    void onSetData(){

    }
#endregion


}
