/*
 * Loads MainMenuScene 1.5 seconds after this scene starts, using Invoke.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
	void Start ()
	{
		Invoke("LoadingUp", 1.5f);
	}
	
	void LoadingUp() {
		Application.LoadLevel("MainMenuScene");
	}
}
