using UnityEngine;

/// <summary>
/// Main camera that follows the player car 3 units above and 6 behind it.
/// </summary>
public class VehicleCamera : MonoBehaviour
{
    public Transform playerCar;

    void Update()
    {
        // Keeps searching every frame until a car exists, as CarMirrorCamera does.
        if (playerCar == null)
        {
            car foundCar = FindObjectOfType<car>();
            if (foundCar != null)
            {
                playerCar = foundCar.transform;
            }
        }
        if (playerCar != null)
        {
            transform.position = new Vector3(playerCar.position.x, playerCar.position.y + 3, playerCar.position.z - 6);
        }
    }
}
