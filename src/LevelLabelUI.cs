/*
 * Shows a level number on a button and switches its Image between blue for selected and grey for
 * unselected.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LevelLabelUI : MonoBehaviour {

    [SerializeField] public TextMeshProUGUI levelLabel;

    public void SetLabel(int level) {
        levelLabel.text = level.ToString();
    }

    public void SetActiveBg() {
        GetComponent<Image>().color = new Color(0.15f, 0.6f, 0.92f, 1);
    }

    public void SetInactiveBg() {
        GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 1);
    }
}
