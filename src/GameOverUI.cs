/*
 * Shows or hides the whole game-over object, including its children.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour {

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

}
