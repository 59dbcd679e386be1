/*
 * Holds a reference to a particle system set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class burnSmoke : MonoBehaviour
{
    public ParticleSystem abc;

    void Start()
    {
      
    }
}
