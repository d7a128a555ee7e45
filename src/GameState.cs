/*
 * Game phases, with explicit values spaced a thousand apart.
 */
using UnityEngine;

public enum GameState
{
    Menu=1000,
    Play=2000,
    Win = 3000,
    Lose = 4000,
}
