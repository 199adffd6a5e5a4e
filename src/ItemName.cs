/*
 * Item kinds with explicit values: Coin 0, Fuel 1, Ticket 2 and Null 3.
 */
using UnityEngine;

public enum ItemName
{
    Coin =0x0,

    Fuel = 0x1,

   Ticket = 0x2,

    Null = 0x3,
}
