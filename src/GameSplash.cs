/*
 * Loads the GamePlay scene once, after the splash animation's first layer finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSplash : MonoBehaviour
{
    [SerializeField] Animator anim;
    int counter;

    private void FixedUpdate()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !anim.IsInTransition(0) && counter == 0)
        {
            SceneManager.LoadSceneAsync("GamePlay");
            counter++;
        }
    }
}
