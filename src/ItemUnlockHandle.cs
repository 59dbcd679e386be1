/*
 * Inspector data pairing a level number with an array of ingredient objects.
 */
using UnityEngine;

public class ItemUnlockHandle : MonoBehaviour
{
    public int unlockAtLevel;
    public GameObject[] ingredientItem;
}
