using System.Collections.Generic;
using AYellowpaper.SerializedCollections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using UnityEngine.UI;
using static DayManager;

/// <summary>
/// Gerencia os estados gerais do jogo, incluindo o controle de dias, progresso e transições de cenas.
/// Implementa o padrão Singleton para garantir que haja apenas uma instância ativa durante toda a jogatina.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Instância estática (Singleton) do GameManager.
    /// </summary>
    /// <value>Retorna a instância atual.</value>
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Number of days to complete. With 5, the victory ending plays when the fifth recipe is
    /// completed and diaAtual reaches 6.
    /// </summary>
    [Header("Configurações")]
    public int totalDeDias = 5;

    public bool falhouEmAlgumDia = false;

    [Header("Monitoramento")]
    public int diaAtual = 1;

    public GameObject player;

    public PlayerInput playerInput;

    public GameObject startPosition;

    public PlayableDirector cutsceneFinal;

    public GameObject cutsceneFinalParent;

    /// <summary>
    /// Each image is paired by index with fotosCutsceneDerrota and fotosCutsceneVitoria, so both
    /// sprite lists need at least this many entries.
    /// </summary>
    public List<Image> fotosCutscene;

    public List<Sprite> fotosCutsceneDerrota;

    public List<Sprite> fotosCutsceneVitoria;

    public FMOD.Studio.EventInstance musicaDerrota;

    public FMOD.Studio.EventInstance musicaVitoria;

    #region Métodos Unity

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Garante que não existam múltiplos GameManagers, previne erros e comportamentos indesejados.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs the nightfall check each time DayManager raises DayPassedEvent. OnDisable removes it so
    /// a disabled or destroyed instance is not called.
    /// </summary>
    private void OnEnable()
    {
        DayManager.DayPassedEvent += VerificarReceitaENoite;
    }

    private void OnDisable()
    {
        DayManager.DayPassedEvent -= VerificarReceitaENoite;
    }

    #endregion

    #region funções gameManager

    /// <summary>
    /// Verifica se a receita do dia foi completada e avança para o próximo dia,
    /// aciona a cena final caso o total de dias seja alcançado ou a cutscene de derrota caso a receita esteja incompleta.
    /// </summary>
    private void VerificarReceitaENoite()
    {
        SerializedDictionary<ItemData, int> itemsRecipe = ItemRandomizer.Instance.ritualRecipe.recipeItems;
        bool receitaCompleta = true;

        Debug.Log($"=== Fechamento do Dia {diaAtual} ===");

        // Stops at the first item held in a smaller quantity than required. An empty recipe counts
        // as complete.
        foreach (var item in itemsRecipe)
        {
            ItemData itemDaReceita = item.Key;
            int quantidadeExigida = item.Value;

            int quantidadeNoInventario = InventoryManager.Instance.GetItemQuantity(itemDaReceita);

            if (quantidadeNoInventario < quantidadeExigida)
            {
                receitaCompleta = false;
                break;
            }
        }

        // LÓGICA DE DERROTA (Noite chegou e a receita está incompleta)
        if (!receitaCompleta)
        {
            // Input stays off so the player cannot move during the 15-second walk back to the
            // start position or the cutscene that follows.
            playerInput.enabled = false;

            // The defeat cutscene starts only when this tween finishes, not when the night check
            // runs.
            LeanTween.move(player, startPosition.transform.position, 15).setOnComplete(() =>
            {
                // Altera as imagens da cutscene final com as imagens de derrota
                for (int i = 0; i < fotosCutscene.Count; i++)
                {
                    Image imagemAtual = fotosCutscene[i];
                    Sprite novaImagem = fotosCutsceneDerrota[i];

                    imagemAtual.sprite = novaImagem;
                }

                // Ativa o objeto pai e roda a cutscene
                cutsceneFinalParent.SetActive(true);
                cutsceneFinal.Play();

                // CarregarMenu removes this handler itself, so each cutscene run adds and removes
                // one subscription.
                cutsceneFinal.stopped += CarregarMenu;
            });

            return;
        }

        // LÓGICA DE VITÓRIA DO DIA (Receita completa)
        InventoryManager.Instance.ResetInventory();
        // The inventory is cleared and the day counted before the end check. With totalDeDias 5,
        // completing day 5 makes diaAtual 6, which triggers the ending.
        diaAtual++;

        // Vitória no dia final da jornada (Aciona a cena de finalização)
        if (diaAtual > totalDeDias)
        {
            // Altera as imagens da cutscene final com as imagens de vitória
            for (int i = 0; i < fotosCutscene.Count; i++)
            {
                Image imagemAtual = fotosCutscene[i];
                Sprite novaImagem = fotosCutsceneVitoria[i];

                imagemAtual.sprite = novaImagem;
            }

            // Ativa o objeto pai e roda a cutscene
            cutsceneFinalParent.SetActive(true);
            cutsceneFinal.Play();

            cutsceneFinal.stopped += CarregarMenu;
            return;
        }

        // Vitória no dia normal (Avança para a próxima fase)
        DayManager.Instance.SetDay();
    }

    /// <summary>
    /// Recarrega a cena do menu.
    /// </summary>
    /// <param name="playableDirector">Referência ao PlayableDirector da cutscene que acaba de parar para carregar o menu.</param>
    private void CarregarMenu(PlayableDirector playableDirector)
    {
        // The menu scene must sit one build index before the game scene, matching
        // MenuManager.Play, which loads index + 1.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1);
        cutsceneFinal.stopped -= CarregarMenu;
    }

    #endregion
}
