using UnityEngine;

/// <summary>
/// Life and bullets of a character; each change is raised as an event for the HUD bars.
/// </summary>
public class Shooter : MonoBehaviour, IShooter
{
  public class OnBulletsChangeEventArgs : System.EventArgs
  {
    public int Bullets;
  }
  public class OnLifeChangeEventArgs : System.EventArgs
  {
    public float LifeNormalized;
  }
  public event System.EventHandler<OnBulletsChangeEventArgs> OnBulletsChange;
  public event System.EventHandler<OnLifeChangeEventArgs> OnLifeChange;
  [SerializeField] private int maxLife = 3;

  private int life;
  private int bullets;

  private void Awake()
  {
    life = maxLife;
  }

  public void SetBullets(int bullets)
  {
    this.bullets = bullets;
    OnBulletsChange?.Invoke(this, new OnBulletsChangeEventArgs { Bullets = this.bullets });
  }

  public void Hit()
  {
    life--;
    LifeChanged();
  }

  public void AddHealth(int life)
  {
    // Life never goes above the maximum set in the scene.
    this.life = Mathf.Min(maxLife, this.life + life);
    LifeChanged();
  }

  private void LifeChanged()
  {
    OnLifeChange?.Invoke(this, new OnLifeChangeEventArgs { LifeNormalized = (float)life / maxLife });
  }
}
