/*
 * Shows or hides the whole win object, including its children.
 */
using UnityEngine;

public class GameWinUI : MonoBehaviour {

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

}
