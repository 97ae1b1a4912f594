/*
 * An Interactable whose interaction only logs that a dialogue is starting.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Dialogue : Interactable
{
    public override void Interact()
    {
        Debug.Log("Starting dialogue...");
    }
}
