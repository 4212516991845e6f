/*
 * Builds the home screen's level picker. The existing button stands for level 1, and clones fill a
 * three-column grid for the later levels. Only clones below the saved max level get click
 * handlers. A click stores the chosen level in CurrentLevel and recolours the list so only that
 * button is highlighted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class HomeScreenLevelUI : MonoBehaviour {

    [SerializeField] private Transform levelSelector;
    [SerializeField] private Transform levelButton;
    [SerializeField] private Transform disabledButton;
    private List<LevelLabelUI> LevelButtons = new List<LevelLabelUI>();
    /// <summary>
    /// Static, so the choice outlives this component; 1-based, set as button index plus one.
    /// </summary>
    public static int CurrentLevel = 1;

    private void Awake() {
        levelButton.GetComponent<Button>().onClick.AddListener(() => {
            LevelBtnClick(0);
        });
        LevelButtons.Add(levelButton.GetComponent<LevelLabelUI>());
        InitLevelButtons();
        // Selects the highest unlocked level, since list index i holds level i+1.
        LevelBtnClick(LevelButtons.Count-1);
    }

    protected void InitLevelButtons() {
        var maxlevel = GameDataManager.Load().MaxLevel;

        for(int i=1; i<LevelMap.MaxLevel(); i++) {
            var localLevelButton = i < maxlevel ? Instantiate(levelButton, levelSelector) : Instantiate(disabledButton, levelSelector);
            // Three columns 50 units apart; e.g. i=4 gives x=27.5, y=-27.5.
            localLevelButton.localPosition = new Vector3((float)(i%3 * 50 - 22.5), (float)(22.5 + (Math.Floor(i/3.0)*-50.0)), 10);            
            var lLabelUI = localLevelButton.GetComponent<LevelLabelUI>();
            lLabelUI.SetLabel(i+1);
            // Copies i so each closure captures its own index rather than the shared loop
            // variable.
            var index = i;

            if(i < maxlevel) {
                localLevelButton.GetComponent<Button>().onClick.AddListener(() => {
                    LevelBtnClick(index);
                });
                LevelButtons.Add(lLabelUI);
            }
        }
    }

    private void LevelBtnClick(int index) {
        CurrentLevel = index + 1;
        
        for(int i = 0; i < LevelButtons.Count; i++) {
            if(index == i) {
                LevelButtons[i].SetActiveBg();
            } else {
                LevelButtons[i].SetInactiveBg();
            }
        }
    }

}
