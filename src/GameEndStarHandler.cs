/*
 * Reveals one to three end-of-level stars in sequence. SetStars hides all three by moving their
 * sprites to depth -1, then runs ShowStars. After a short delay, ShowStars raises each awarded
 * star to depth 2 and plays a sound and a particle burst for it.
 */
using System.Collections;
using UnityEngine;
public class GameEndStarHandler : MonoBehaviour {
    public UISprite star1;
    public UISprite star2;
    public UISprite star3;
    public ParticleSystem star1Particle;
    public ParticleSystem star2Particle;
    public ParticleSystem star3Particle;
    public AudioClip audioClip;
    
    /// <summary>
    /// Three stars start sooner (0.4 s) and come faster (0.3 s, then 0.2 s). One or two stars start
    /// after 0.5 s. Any other count, such as 0, leaves every star hidden.
    /// </summary>
    IEnumerator ShowStars(int num)
    {
        if(num == 3)
        {
            yield return new WaitForSeconds(0.4f);
            NGUITools.PlaySound(audioClip);
            star1.depth = 2;
            star1Particle.Play();
            yield return new WaitForSeconds(0.3f);
            NGUITools.PlaySound(audioClip);
            star2.depth = 2;
            star2Particle.Play();
            yield return new WaitForSeconds(0.2f);
            NGUITools.PlaySound(audioClip);
            star3.depth = 2;
            star3Particle.Play();
        }
        else if(num == 2)
        {
            yield return new WaitForSeconds(0.5f);
            NGUITools.PlaySound(audioClip);
            star1.depth = 2;
            star1Particle.Play();
            yield return new WaitForSeconds(0.3f);
            NGUITools.PlaySound(audioClip);
            star2.depth = 2;
            star2Particle.Play();
        }
        else if(num == 1)
        {
            yield return new WaitForSeconds(0.5f);
            NGUITools.PlaySound(audioClip);
            star1.depth = 2;
            star1Particle.Play();
        }
    }

    public void SetStars(int starNum)
    {
        // Stops a reveal still running and resets first, so a repeated call starts from no
        // visible stars.
        StopCoroutine("ShowStars");
        ResetStars();
        // The coroutine is started by name because StopCoroutine with a string stops only
        // coroutines started that way.
        StartCoroutine("ShowStars", starNum);
    }
    public void ResetStars()
    {
        star1.depth = -1;
        star2.depth = -1;
        star3.depth = -1;
    }
}
