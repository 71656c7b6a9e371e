/*
 * Serializable record holding one DateTime for game state.
 */
using System;

[Serializable]
public class GameStateData
{
    public DateTime Date;
}
