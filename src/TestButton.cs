/*
 * Debug panel that writes a chosen state into the saved level progress for a range of levels and
 * then refreshes the level display.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestButton : MonoBehaviour
{
    public InputField input1;
    public InputField input2;
    public InputField input3;
    public InputField input4;

    // Start is called before the first frame update
    void Start()
    {

    }
    public void SetLine1()
    {
        int start = 0;
        int end = 0;
        int state = 0;
        bool canCovert1 = int.TryParse(input1.text, out start);
        bool canCovert2 = int.TryParse(input2.text, out end);
        bool canCovert3 = int.TryParse(input3.text, out state);

        // Nothing is written unless all three fields parse as integers and state is between 0 and
        // 3.
        if (!canCovert1 || !canCovert2 || !canCovert3 || state > 3 || state < 0)
            return;

        int indexOpen = GameConstan.GetLevelOpen();
        // The range is inclusive and levels above the open level are skipped; with start 2, end 5
        // and open level 3, only LevelUp2 and LevelUp3 are set.
        for (int i = start; i < end + 1; i++)
        {
            if (i > indexOpen)
                continue;
            PlayerPrefs.SetInt("LevelUp" + i, state);
        }
        LoadData.instance.LoadShowLevel();



    }
    public void SetLine2()
    {



    }
    public void Closed()
    {
        gameObject.SetActive(false);
    }
    void UpdateStateMap()
    {

    }
}
