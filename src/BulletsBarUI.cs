/*
 * Shows the player's bullet count in a text label, rewriting it from each bullet-change event the
 * Shooter raises.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BulletsBarUI : MonoBehaviour
{
  [SerializeField] private TextMeshProUGUI bulletsLabel;
  [SerializeField] private Shooter player;

  void Start()
  {
    // A change raised before this subscription is made does not reach the label.
    player.OnBulletsChange += Shooter_OnBulletsChange;
  }

  private void Shooter_OnBulletsChange(object sender, Shooter.OnBulletsChangeEventArgs e)
  {
    bulletsLabel.text=e.Bullets.ToString();
  }
}
