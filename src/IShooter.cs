/*
 * Contract for objects that can be hit and gain health.
 */
using UnityEngine;

public interface IShooter {
    void Hit();
    void AddHealth(int life) ;
}
