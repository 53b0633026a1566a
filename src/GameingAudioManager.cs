/*
 * The first instance to wake becomes the one GetInstance returns, and later instances do not
 * replace it.
 */
using UnityEngine;

public class GameingAudioManager : MonoBehaviour
{


    private static GameingAudioManager _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

    }

    public static GameingAudioManager GetInstance()
    {
        return _instance;
    }
}
