/*
 * Lists four game states, from before play to game over or win.
 */
using UnityEngine;

public enum GameStatusEnum {
    PreGame,
    Playing,
    GameOver,
    Win,
}
