/*
 * Plays an intro camera animation with the vehicle selection GUI and player camera hidden. Once
 * Update sees that the animation has stopped, it shows both and deactivates its own object, and
 * the flag makes this hand-over happen only once.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour
{

    public GameObject vehicleSelectionGUI;
    public GameObject playerCamera;

    Animation anim;

    bool isAnimationPlaying = true;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animation>();

        vehicleSelectionGUI.SetActive(false);

        playerCamera.SetActive(false);

        anim.Play();

    }

    // Update is called once per frame
    void Update()
    {
        if (isAnimationPlaying && !anim.isPlaying)
        {
			isAnimationPlaying=false;
            vehicleSelectionGUI.SetActive(true);

            playerCamera.SetActive(true);

            this.gameObject.SetActive(false);

        }
    }
}
