/*
 * Effect kinds; unlisted members keep counting on, so ParticleSystem is 2 and Spark is 6.
 */
using UnityEngine;

public enum Effects
{
    Coin = 0x0,
    
    Fuel = 0x1,

    ParticleSystem,

    Fireworks,

    Magicring,

    Ticket,

    Spark,
}
