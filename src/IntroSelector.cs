/*
 * Shows the intro panel and activates the stage object for loaded level index 1, 2 or 3. Any other
 * index hides the panel instead, so each Start leaves exactly one of those four outcomes.
 */
using UnityEngine;

[System.Serializable]
public class IntroSelector : MonoBehaviour
{
    public GameObject stage1;
    public GameObject stage2;
    public GameObject stage3;
    public GameObject panel;
	
    public void Start()
    {
        panel.SetActive(true);
        var level = Application.loadedLevel;
        switch (level)
        {
            case 1:
            {
                stage1.SetActive(true);
                break;
            }
            case 2:
            {
                stage2.SetActive(true);
                break;
            }
            case 3:
            {
                stage3.SetActive(true);
                break;
            }
            default:
            {
                panel.SetActive(false);
                break;
            }
        }
    }
	
    public void Main()
    {
    }
}
