/*
 * Screen space an entry belongs to: main menu, HUD or gameplay, implicitly numbered 0 to 2.
 */
using UnityEngine;

public enum Screen_type
{
    mainmenu,
    hud,
    gameplay
}
