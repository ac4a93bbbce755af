using UnityEngine;

/// <summary>
/// Holds the player material and colour choices. It has no behaviour of its own.
/// </summary>
public class ColorManager : MonoBehaviour
{
    public Material playerMaterial;
    public Color[] playerColors;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
