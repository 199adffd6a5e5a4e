/*
 * Billboard orientation modes with explicit values: Normal 0, Horizontal 1 and Vertical 2.
 */
using UnityEngine;

public enum RenderBillBoardType
{
    Normal = 0x00,

    Horizontal = 0x01,

    Vertical = 0x02,
}
