/*
 * Wires the main menu buttons: Play loads the scene named Game1, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour {

    [SerializeField] private Button playButton;
    [SerializeField] private Button exitButton;

    private void Awake() {
        playButton.onClick.AddListener(PlayClick);
        exitButton.onClick.AddListener(ExitClick);
    }

    private void PlayClick() {
        SceneManager.LoadScene("Game1");
    }

    private void ExitClick() {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }

}
