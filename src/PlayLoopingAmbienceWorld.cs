/*
 * Starts an FMOD event when the scene starts, placed at this object's position once, and stops it
 * with a fade-out when disabled.
 */
using UnityEngine;

public class PlayLoopingAmbienceWorld : MonoBehaviour
{
   [SerializeField] private FMODUnity.EventReference ambienceToPlay;
    FMOD.Studio.EventInstance sound;

    public void Start()
    {
        sound = FMODUnity.RuntimeManager.CreateInstance(ambienceToPlay);
        sound.start();

        sound.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(gameObject));
    }

    private void OnDisable()
    {
        sound.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }
}
