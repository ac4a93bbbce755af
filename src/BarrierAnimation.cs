using UnityEngine;

/// <summary>
/// Plays its animation at most once. isAnimationPlayed is public, so clearing it allows another
/// play.
/// </summary>
public class BarrierAnimation : MonoBehaviour
{

    Animation anim;
    public bool isAnimationPlayed;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {

    }

   public void playAnimation()
    {
        if (!isAnimationPlayed)
        {
            isAnimationPlayed = true;

            anim.Play();
        }
    }
}
