/*
 * Lists the ways a lightning bolt's animation can play over time.
 */
using System;
using UnityEngine;

#pragma warning disable 162

namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None,
        Random,
        Loop,
        PingPong
    }
}
