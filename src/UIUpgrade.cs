using UnityEngine;

/// <summary>
/// Holds shared upgrade sprites for other scripts.
/// </summary>
public class UIUpgrade : MonoBehaviour
{
    public Sprite sprEnable;
    public Sprite sprRecoment;
    public Sprite sprDisable;
    public Sprite coinDeactive;
    public Sprite coinActive;
    public static UIUpgrade instance;
    private void Awake()
    {
        // The last enabled instance overwrites the static reference.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
      
      
    }

    // Update is called once per frame
    void Update()
    {

    }
}
