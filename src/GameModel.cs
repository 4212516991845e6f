/*
 * Data holder with a single MaxLevel field and an empty constructor.
 */
using UnityEngine;


public class GameModel
{
    public int MaxLevel;
    public GameModel() //cons
    {
    }
}
