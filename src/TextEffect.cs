/*
 * Typewriter effect for a UI Text: Awake stores the text to show and hides the icon, then PlayText
 * appends it one character every 0.014 seconds and finally pops the icon in and shows the OK
 * button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextEffect : MonoBehaviour
{

	Text txt;
	string story;

	public GameObject icon;
	public GameObject btnOK;

	void Awake()
	{
		txt = GetComponent<Text>();
		story = txt.text;
		if (icon)
		{
			icon.SetActive(false);
		}
	}

	IEnumerator PlayText()
	{
		foreach (char letter in story.ToCharArray())
		{
			txt.text += letter;

			yield return new WaitForSeconds(0.014f);
		}

		if (icon)
		{
			icon.SetActive(true);
			// The icon scales to 0.8, overshoots to 1.1 and settles at 1, taking 0.9 seconds in
			// total.
			LeanTween.scale(icon, new Vector3(0.8f, 0.8f, 1), 0.25f).setOnComplete(() =>
			{
				LeanTween.scale(icon, new Vector3(1.1f, 1.1f, 1), 0.35f).setOnComplete(() =>
				{
					LeanTween.scale(icon, Vector3.one, 0.3f);
				});
			});
		}
		if (btnOK)
		{
			btnOK.SetActive(true);

		}
	}
}
