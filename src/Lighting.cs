/*
 * Asset holding three colors (sky, equator and ground), created from the LightData asset menu
 * entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LightData", menuName = "LightData", order = 2)]
public class Lighting : ScriptableObject {

    public Lighting_Data Data;

    [System.Serializable]
    public class Lighting_Data
    {
        public Color Sky;
        public Color Equator;
        public Color Ground;
    }
}
