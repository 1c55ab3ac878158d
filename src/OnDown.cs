/*
 * Handles clicks on collider-backed objects according to their GameObject name. Restart and ToMune
 * switch which of buttonManager's start, game and end panels is active. Share sends the current
 * score through EasySDK, and HelpSence resumes time and replaces itself with the game panel. Any
 * other name is only printed.
 */
using UnityEngine;

public class OnDown : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnMouseDown(){
        print(gameObject.name);
        if (gameObject.name.Equals("Restart"))
        {
            buttonManager.Instance.StartSence.gameObject.SetActive(false);
            buttonManager.Instance.GameSence.SetActive(true);
            buttonManager.Instance.EndSence.SetActive(false);
        }
        else if (gameObject.name.Equals("Share"))
        {
            share();
        }
        else if (gameObject.name.Equals("ToMune"))
        {
            buttonManager.Instance.StartSence.gameObject.SetActive(true);
            buttonManager.Instance.GameSence.SetActive(false);
            buttonManager.Instance.EndSence.SetActive(false);
        }
        else if (gameObject.name.Equals("HelpSence"))
        {
            // Sets time back to normal speed before the game panel is shown again.
            Time.timeScale = 1;
            buttonManager.Instance.GameSence.SetActive(true);
            gameObject.SetActive(false);
        }
    }
	void share(){
		print("end share");
		EasySDK.CallShare("My score: " + main.score);
	}
}
