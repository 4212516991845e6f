/*
 * Drives the life bar fill from the shooter's normalized life, starting full and updating on every
 * life-change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeBarUI : MonoBehaviour {

    [SerializeField] private Image lifeImage;
    [SerializeField] private Shooter shooter;

    private void Start() {
        lifeImage.fillAmount = 1;
        shooter.OnLifeChange += Shooter_OnLifeChange;  
    }

    private void Shooter_OnLifeChange(object sender, Shooter.OnLifeChangeEventArgs e) {
        lifeImage.fillAmount = e.LifeNormalized;
    }

}
