/*
 * Holds references to the map top bar, the settings button and the map background; Start does
 * nothing.
 */
using UnityEngine;

public class ZoomAnimation : MonoBehaviour
{
	public GameObject topbarMap;

	public GameObject btnSetting;

	public GameObject mapBg;

	private void Start()
	{
	}
}
