/*
 * Shows a short message, picked from text pools by the current Move and GameManager state,
 * together with a particle burst. Most messages are hidden after 1 s by Particle_showcase unless
 * fuel is low. Crash messages start no timer and stay until Hide_Ingame_text is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ingame_text_manager : MonoBehaviour
{
    public static Ingame_text_manager Instance;

    [Header("REFERENCES")]
    public Text Ingame_txt;
    public GameObject particles;

    [Header("COLLECTIONS OF TEXT")]
    public string[] Complements;
    public string[] Crashed;
    public string[] Fuel;
    public string[] Ticket;

    [Header("Warnings")]
    public string[] Warnings;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Checks jump, fuel-up, ticket, low fuel and death in that order, and the first that holds
    /// wins. A jump while fuel is low skips the compliment and falls through to the later branches.
    /// </summary>
    public void Show_Ingame_text()
    {
        if (Move.instance.Isjump && !GameManager.instance.IsPlayerDead && !Move.instance.IsLowFuel)
        {
            Ingame_txt.enabled = true;
            Ingame_txt.text = string.Empty;

            // Integer Random.Range excludes its upper bound, so this picks an index from 0 to 5
            // and Complements needs at least 6 entries; Fuel and Ticket below need 3.
            Ingame_txt.text = Complements[Random.Range(0, 6)];

            StartCoroutine(Particle_showcase());
        }
        else if (Move.instance.IsFuelup && !GameManager.instance.IsPlayerDead)
        {
            Ingame_txt.text = string.Empty;
            Ingame_txt.enabled = true;

            Ingame_txt.text = Fuel[Random.Range(0, 3)];

            StartCoroutine(Particle_showcase());
        }
        else if (Move.instance.IsTicketup && !GameManager.instance.IsPlayerDead)
        {
            Ingame_txt.enabled = true;
            Ingame_txt.text = string.Empty;

            Ingame_txt.text = Ticket[Random.Range(0, 3)];

            StartCoroutine(Particle_showcase());
        }
        else if (Move.instance.IsLowFuel && !GameManager.instance.IsPlayerDead)
        {
            Ingame_txt.text = string.Empty;
            Ingame_txt.enabled = true;

            Ingame_txt.text = Warnings[0];

            StartCoroutine(Particle_showcase());
        }
        else if (GameManager.instance.IsPlayerDead)
        {
            Ingame_txt.enabled = true;
            Ingame_txt.text = string.Empty;

            // Crashed needs at least 3 entries; if the automaker was on, the message gets a second
            // line.
            int temp = Random.Range(0, 3);

            if (Block_Respawner.Instance.IsAutomaker)
            {
                Ingame_txt.text = Crashed[temp] + "\nWrong Timing";
            }
            else
            {
                Ingame_txt.text = Crashed[temp] + "\n";
            }
        }
        else
        {
            Ingame_txt.enabled = false;
            Ingame_txt.text = string.Empty;
        }
    }

    /// <summary>
    /// Hide the text
    /// </summary>
    public void Hide_Ingame_text()
    {
        Ingame_txt.enabled = false;
    }

    IEnumerator HideGameText()
    {
        yield return new WaitForSeconds(1);
        Hide_Ingame_text();
    }

    /// <summary>
    /// Shows the particles for 1 s of scaled time, then hides the text unless fuel is low, so a
    /// low-fuel warning stays on screen.
    /// </summary>
    IEnumerator Particle_showcase()
    {
        particles.SetActive(true);
        yield return new WaitForSeconds(1);
        particles.SetActive(false);

        if (!Move.instance.IsLowFuel)
        {
            Hide_Ingame_text();
        }
    }
}
