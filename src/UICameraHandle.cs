using UnityEngine;

/// <summary>
/// The camera of the reward effects: while an effect plays over the UI (IsActive) the camera
/// takes effectSize, otherwise its size from the scene.
/// </summary>
public class UICameraHandle : MonoBehaviour
{
    public static UICameraHandle Instance { get; private set; }

    public Camera uiCamera;
    /// <summary>Orthographic size while an effect plays.</summary>
    public float effectSize = 5f;

    float normalSize;

    void Awake()
    {
        Instance = this;
        if (uiCamera == null)
        {
            uiCamera = GetComponent<Camera>();
        }
        if (uiCamera)
        {
            normalSize = uiCamera.orthographicSize;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void OnSetSizeCamera(bool IsActive = false)
    {
        if (uiCamera)
        {
            uiCamera.orthographicSize = IsActive ? effectSize : normalSize;
        }
    }
}
