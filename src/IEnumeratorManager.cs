/*
 * Scene MonoBehaviour whose instance, set in Start, hosts coroutines for other classes.
 */
using UnityEngine;

public class IEnumeratorManager : MonoBehaviour
{
    public static IEnumeratorManager instance;

    void Start()
    {
        instance = this;
    }

}
