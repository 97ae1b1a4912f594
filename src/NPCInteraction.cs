/*
 * NPC that reacts to interaction with a random emoji and sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCInteraction : Interactable
{
    [SerializeField] private string npcName;

    [SerializeField] private List<Sprite> opcoesDeEmoji;
    [SerializeField] private List<FMODUnity.EventReference> opcoesDeSom;

    [SerializeField] private List<SpriteRenderer> locaisDeExibicao;

    public void ShowRandomDialogue()
    {
       // Emoji and sound are drawn independently; the int Range excludes Count, so any index is
       // valid when a list is non-empty. The same sprite goes to every non-null display.
       int numeroEmoji = Random.Range(0, opcoesDeEmoji.Count);
        int numeroSom = Random.Range(0, opcoesDeSom.Count);

        Sprite emojiEscolhido = opcoesDeEmoji[numeroEmoji];
        FMODUnity.RuntimeManager.PlayOneShot(opcoesDeSom[numeroSom], transform.position);

        foreach (SpriteRenderer display in locaisDeExibicao)
        {
            if (display != null)
            {
                display.sprite = emojiEscolhido;
            }
        }
    }

    public override void Interact()
    {
        ShowRandomDialogue();
    }
}
