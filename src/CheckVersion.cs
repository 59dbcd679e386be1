using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "new version" popup of the boot scene, filled from the NewVersion table: its text, and
/// whether the update is forced (then the "later" button is hidden).
/// </summary>
public class CheckVersion : MonoBehaviour
{
    public Text txtContent;
    public GameObject btnLater;

    public bool isForceUpdate { get; private set; }

    /// <summary>forceUpdate is the table's flag ("1", "true" or "yes" force the update).</summary>
    public void SetInfor(string forceUpdate, string content)
    {
        string flag = forceUpdate == null ? string.Empty : forceUpdate.Trim().ToLowerInvariant();
        isForceUpdate = flag == "1" || flag == "true" || flag == "yes";
        if (txtContent)
        {
            txtContent.text = content ?? string.Empty;
        }
        if (btnLater)
        {
            btnLater.SetActive(!isForceUpdate);
        }
    }
}
