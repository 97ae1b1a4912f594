/*
 * Main menu: plays menu music from Start until the object is disabled, when it fades out, and its
 * buttons start the game, toggle the settings panel or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    [SerializeField] private FMODUnity.EventReference musicMenu;
    private FMOD.Studio.EventInstance menuMusicInstance;

    [SerializeField] private GameObject configMenu;

    private void Start()
    {
        menuMusicInstance = FMODUnity.RuntimeManager.CreateInstance(musicMenu);
        menuMusicInstance.start();
    }

    private void OnDisable()
    {
        menuMusicInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public void Play()
    {
        // Loads the scene after this one in build order; ReturnMenu goes back by one.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void Config()
    {
        configMenu.SetActive(true);
    }

    public void CloseConfig()
    {
        configMenu.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
