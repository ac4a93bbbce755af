/*
 * Keeps an orthographic camera five units above the player's car and shows its GUI while a car is
 * found. When the car reference is lost or the GUI is hidden, Update searches again through
 * findCarTransform instead of moving.
 */
using UnityEngine;

public class CarMirrorCamera : MonoBehaviour
{
    public Transform playerCar;
    public GameObject carCameraGui;

    Vector3 myPosition;

    Camera thisCamera;
    float minZoom = 3.5f;
    float maxZoom = 8.5f;

    // Use this for initialization
    void Start()
    {
        thisCamera = GetComponent<Camera>();

        findCarTransform();
    }
    void Update()
    {
        if (playerCar == null ||!carCameraGui.activeSelf)
        {
            findCarTransform();
        }
        else
        {

            myPosition.x = playerCar.position.x;
            myPosition.z = playerCar.position.z;
            myPosition.y = playerCar.position.y;

            transform.position = new Vector3(myPosition.x, myPosition.y + 5, myPosition.z);
        }
    }


    void findCarTransform()
    {

        if (playerCar == null)
        {
            car foundCar = FindObjectOfType<car>();
            if (foundCar != null)
            {
                playerCar = foundCar.transform;
            }

            if (playerCar != null)
            {
                carCameraGui.SetActive(true);
            }

        }
        else
        {
            carCameraGui.SetActive(true);
            myPosition = playerCar.position;

        }
    }


    /// <summary>
    /// Hides the GUI whenever this component is disabled, as LevelManager does before destroying
    /// the vehicle.
    /// </summary>
    void OnDisable()
    {

        carCameraGui.SetActive(false);
    }

    /// <summary>
    /// The limit is checked before the one-unit step, so the size can pass a bound by less than
    /// one: 4 becomes 3 and then stops, since 3 is not above 3.5.
    /// </summary>
    public void zoomIn()
    {
        if (thisCamera.orthographicSize > minZoom)
        {

            thisCamera.orthographicSize -= 1;
        }
    }


    public void zoomOut()
    {
        if (thisCamera.orthographicSize < maxZoom)
        {

            thisCamera.orthographicSize += 1;
        }
    }




}
