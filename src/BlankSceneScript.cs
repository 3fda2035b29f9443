using UnityEngine;

public class BlankSceneScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Frees unused assets, then adds scene 0 on top of this one.
        Resources.UnloadUnusedAssets();
        Application.LoadLevelAdditive(0);
    }
	

}
