using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Holds the local player's name so other scripts can find that player's object by name.
/// </summary>
public class LocalPlayerReference : MonoBehaviour {

    public string localPlayerName;


    public Text playerLeftText;

    public void SetPlayerName(string playerName)
    {
        localPlayerName = playerName;
    }
   

    /// <summary>
    /// Shows the departure notice for three seconds; a second call restarts the text and its
    /// timer.
    /// </summary>
    public void PlayerLeft(string pname)
    {
        playerLeftText.gameObject.SetActive(true);
        playerLeftText.text = pname + " left the game!";
        StopAllCoroutines();
        StartCoroutine(DisablePlayerLeftText());
        
    }

    IEnumerator DisablePlayerLeftText()
    {
        yield return new WaitForSeconds(3);
        playerLeftText.gameObject.SetActive(false);
    }
}
