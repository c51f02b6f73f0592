/*
 * Exposes a public reference to a parent GameObject for other scripts.
 */
using UnityEngine;

public class movingAnimationObjectScript : MonoBehaviour
{
    public GameObject parentObject;
}
