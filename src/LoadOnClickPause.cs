/*
 * Handles the pause toggle on Escape and the scene changes behind the menu buttons. LoadScene,
 * ReloadScene and NextScene all run the same teardown. Each finds the player, its HUD displays,
 * its inventory, the payload and the boss by scene path and switches off their scripts so nothing
 * reacts while the level loads. It then restores normal time, shows loadingImage, hides the cursor
 * and loads the scene. Pause flips one flag that drives the menu, the time scale and the cursor
 * together.
 */
using UnityEngine;

[System.Serializable]
public partial class LoadOnClickPause : MonoBehaviour
{
    public GameObject loadingImage;
    public GameObject pauseUI;
    /// <summary>
    /// pauseGame alone sets the menu, time scale and cursor, but the scene loads set timeScale to 1
    /// without clearing it.
    /// </summary>
    public bool pauseGame;

    public void Update() {
        // Escape is ignored once the Stage Clear or Stage Failed panel exists under Canvas, so a
        // finished stage cannot be paused over its result screen.
        if(Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("/Canvas/Stage Clear") == null && GameObject.Find("/Canvas/Stage Failed") == null) {
            Pause();
        }
    }


    public void LoadScene(int level)
    {
        // Each object is looked up by its full hierarchy path and skipped when absent, so scenes
        // without the payload or the boss still load. A found object must still carry the named
        // component.
        if(GameObject.Find("/First Person Controller") != null)
            (GameObject.Find("/First Person Controller").GetComponent(typeof(playerHealth)) as playerHealth).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(buffDisplay)) as buffDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(DDisplay)) as DDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(ImpactDisplay)) as ImpactDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Inventory") != null)
            GameObject.Find("/First Person Controller/Inventory").SetActive(false);
        if(GameObject.Find("/Payload") != null)
            (GameObject.Find("/Payload").GetComponent(typeof(payloadHealth)) as payloadHealth).enabled = false;
        if(GameObject.Find("/Bossman") != null)
            (GameObject.Find("/Bossman").GetComponent(typeof(BossAI)) as BossAI).enabled = false;
        // Pause may have left timeScale at 0, and without this reset the new scene would start
        // frozen.
        Time.timeScale = 1;
        loadingImage.SetActive(true);
        Screen.showCursor = false;
        Application.LoadLevel(level);    
    }

    public void ReloadScene() 
    {
        if(GameObject.Find("/First Person Controller") != null)
            (GameObject.Find("/First Person Controller").GetComponent(typeof(playerHealth)) as playerHealth).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(buffDisplay)) as buffDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(DDisplay)) as DDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(ImpactDisplay)) as ImpactDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Inventory") != null)
            GameObject.Find("/First Person Controller/Inventory").SetActive(false);
        if(GameObject.Find("/Payload") != null)
            (GameObject.Find("/Payload").GetComponent(typeof(payloadHealth)) as payloadHealth).enabled = false;
        if(GameObject.Find("/Bossman") != null)
            (GameObject.Find("/Bossman").GetComponent(typeof(BossAI)) as BossAI).enabled = false;
        Time.timeScale = 1;
        loadingImage.SetActive(true);
        Screen.showCursor = false;
        // Application.loadedLevel is the index of the current scene, so this restarts it.
        Application.LoadLevel(Application.loadedLevel); 
    }
    public void NextScene()
    {
        if(GameObject.Find("/First Person Controller") != null)
            (GameObject.Find("/First Person Controller").GetComponent(typeof(playerHealth)) as playerHealth).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(buffDisplay)) as buffDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(DDisplay)) as DDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Display") != null)
            (GameObject.Find("/First Person Controller/Display").GetComponent(typeof(ImpactDisplay)) as ImpactDisplay).enabled = false;
        if(GameObject.Find("/First Person Controller/Inventory") != null)
            GameObject.Find("/First Person Controller/Inventory").SetActive(false);
        if(GameObject.Find("/Payload") != null)
            (GameObject.Find("/Payload").GetComponent(typeof(payloadHealth)) as payloadHealth).enabled = false;
        if(GameObject.Find("/Bossman") != null)
            (GameObject.Find("/Bossman").GetComponent(typeof(BossAI)) as BossAI).enabled = false;
        Time.timeScale = 1;
        loadingImage.SetActive(true);
        Screen.showCursor = false;
        // Levels wrap after index 3: from level 2 the next is 3, and from 3 or above it is 0.
        if(Application.loadedLevel >= 3)
            Application.LoadLevel(0);
        else
            Application.LoadLevel(Application.loadedLevel + 1); 
    }
    /// <summary>
    /// Toggles the pause: the menu and cursor show and time stands still, and the next call
    /// resumes.
    /// </summary>
    public void Pause()
    {
        pauseGame = !pauseGame;
        pauseUI.SetActive(pauseGame);
        // A timeScale of 0 halts deltaTime-based motion and physics while Update and input keep
        // running, which is why Escape can still unpause.
        Time.timeScale = pauseGame ? 0 : 1;
        Screen.showCursor = pauseGame;
    }
    public void QuitGame()
    {
    	// Application.Quit has no effect inside the editor.
    	Application.Quit();
    }

}
