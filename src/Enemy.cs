/*
 * Mutable record of one enemy's grid position and type; GameField rewrites x and y when the enemy
 * is revealed.
 */
using UnityEngine;

public class Enemy
{
    public EnemyTypeEnum enemyType { get; set; }
    public int x { get; set; }
    public int y { get; set; }

    public Enemy(int x, int y, EnemyTypeEnum enemyType)
    {
        this.x = x;
        this.y = y;
        this.enemyType = enemyType;
    }
}
