/*
 * Move component that carries a FlyPoker; Start and Update are empty.
 */
using UnityEngine;

public class FlyPokerMove : Move
{
    public FlyPoker flyPoker;

    void Start()
    {
    }
    void Update()
    {
    }
}
