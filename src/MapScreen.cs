using UnityEngine;

/// <summary>
/// The map screen. chestOpenLevel holds, for each chest in order (Chest1 first), the
/// lastOpenedLevel from which that chest can be claimed.
/// </summary>
public class MapScreen : MonoBehaviour
{
    public static int[] chestOpenLevel =
    {
        8, 15, 22, 30, 37, 60, 90, 120, 150, 180, 210, 240, 275, 310, 350, 390, 430, 470, 510, 555,
        600, 645, 690, 735, 780, 825, 870, 915, 960, 1000, 1045, 1090, 1135, 1180, 1225, 1270, 1314, 1360, 1405, 1450,
        1494, 1540, 1585, 1630, 1674, 1720, 1765, 1810, 1854, 1900, 1945, 2000, 2050, 2100, 2150, 2200, 2250, 2300, 2350, 2400,
        2450, 2500, 2550, 2600, 2650, 2700, 2750, 2800
    };
}
