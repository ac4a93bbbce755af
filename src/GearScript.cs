using UnityEngine;

/// <summary>
/// The vehicle's gear controls: gearControls[0] shows in forward drive and gearControls[1]
/// otherwise.
/// </summary>
public class GearScript : MonoBehaviour
{
    public static GearScript instance;
    public bool isForwardDrive = true;
    public GameObject[] gearControls;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the gear control that matches isForwardDrive.
    /// </summary>
    public void changeControls()
    {
        gearControls[0].SetActive(isForwardDrive);
        gearControls[1].SetActive(!isForwardDrive);
    }
}
