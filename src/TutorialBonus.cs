/*
 * Steps the player through the bonus-level tutorial. SetStep shows one panel and, at step 1,
 * raises the bonus level button above the overlay with an override-sorting Canvas and attaches a
 * pointing-hand prefab. Step 2 lowers it again, so it relies on step 1 having set lvBonus and
 * handBonus. Completion is saved under keyTutorialBonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBonus : MonoBehaviour
{
		public const string keyTutorialBonus = "keyTutorialBonus";
		public static TutorialBonus intance;
		private GameObject scrollRectMap;
		public static bool isTutorialBonus = false;
		public GameObject[] Tutorial;
		public static int  currentStep;
		public DragSelectLevel dragSelect;
		private GameObject lvBonus, handBonus;

		void Start ()
		{
				intance = this;
				scrollRectMap = GameObject.Find ("Canvas/Map");
				LoadData.fromUgrade = false;
		}

		public void SetStep (int step)
		{
				currentStep = step;
				isTutorialBonus = true;
				switch (step) {
				case 0:
						ActiveStep (0);
						break;
				case 1:
						ActiveStep (1);
						// levelBonusTutorial counts from 1, so 1 is subtracted to index
						// Drag_Level.
						lvBonus = LoadData.instance.Drag_Level [LoadData.instance.levelBonusTutorial - 1].gameObject;
						lvBonus.AddComponent<Canvas> ();
						lvBonus.AddComponent<GraphicRaycaster> ();
						lvBonus.GetComponent<GraphicRaycaster> ().ignoreReversedGraphics = true;
						lvBonus.GetComponent<Canvas> ().overrideSorting = true;
						// Order 6 lifts the level button above the other tutorial layers, and its
						// BonusGem child gets 7 so it draws over the button.
						lvBonus.GetComponent<Canvas> ().sortingOrder = 6;
						lvBonus.transform.Find("Bonuslv/BonusGem").gameObject.GetComponent<Canvas>().sortingOrder = 7;
						handBonus = Instantiate (Resources.Load ("Prefab/Tutorial/handBonus"), Vector3.one, Quaternion.identity) as GameObject;
						handBonus.transform.parent = lvBonus.transform;
						handBonus.name = "handBonus";
						handBonus.transform.localScale = Vector3.one;
						handBonus.transform.localPosition = new Vector3 (0, 15, 0);
						handBonus.SetActive (true);
						break;
				case 2:
						ActiveStep (2);
						lvBonus.GetComponent<Canvas> ().sortingOrder = 1;
						lvBonus.transform.Find("Bonuslv/BonusGem").gameObject.GetComponent<Canvas>().sortingOrder = 2;
						handBonus.SetActive (false);
						break;
				case 3:
						ActiveStep (3);
						break;
				case 4:

						break;
				}
		}

		public void ActiveStep (int number)
		{
				// The chosen panel is turned on first, then every other panel is turned off.
				Tutorial [number].SetActive (true);
				for (int i = 0; i < Tutorial.Length; i++) {
						if (i != number) {
								Tutorial [i].SetActive (false);
						}
				}
		}

		public void FinishTutorialBonus ()
		{
				PlayerPrefs.SetInt (keyTutorialBonus, 1);
				isTutorialBonus = false;
				gameObject.SetActive (false);
		}

		/// <summary>
		/// Runs every frame while the tutorial is active to keep the starter pack and the map
		/// tutorial hidden.
		/// </summary>
		void Update ()
		{
				if (StarterPackControler.intance) {
						StarterPackControler.intance.gameObject.SetActive (false);
				}
				if (TutorialMap.instance) {
						TutorialMap.instance.gameObject.SetActive (false);
				}
		}
}
