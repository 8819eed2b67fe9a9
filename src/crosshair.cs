/*
 * Hides the cursor and draws a 64-pixel crosshair centred on screen, unless a wave is starting in
 * a mode other than Normal, CTF or Survival.
 */
using UnityEngine;

public class crosshair : MonoBehaviour {

	public Texture2D cx;
	public EnemyManager enemyManager;


	// Use this for initialization
	void Start () {
		Screen.showCursor = false;
	}
	
	void OnGUI () {

		if (!enemyManager.startOfWave || enemyManager.spawnMode == SpawnType.Normal ||
            enemyManager.spawnMode == SpawnType.CTF || enemyManager.spawnMode == SpawnType.Survival)
			GUI.DrawTexture (new Rect (Screen.width * 0.5f - 32, Screen.height * 0.5f - 32, 64, 64), cx);
	}
}
