/*
 * Handles the start menu buttons. Start loads the next scene in build order, Credits and Back swap
 * which panel is visible, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreenManager : MonoBehaviour
{
    public int iLevelToLoad;

    //canvas
    public GameObject MainPanel;

    public GameObject CreditsPanel;

    // Use this for initialization
    private void Start()
    {
        // Replaces any inspector value, so Start always loads the scene after this one.
        iLevelToLoad = Application.loadedLevel + 1;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    //button clicks

    public void StartButton()
    {
        Application.LoadLevel(iLevelToLoad);
    }

    public void CreditsButton()
    {
        CreditsPanel.SetActive(true);
        MainPanel.SetActive(false);
    }

    public void ExitButton()
    {
        Application.Quit();
    }

    public void BackToMainMenu()
    {
        CreditsPanel.SetActive(false);
        MainPanel.SetActive(true);
    }
}
