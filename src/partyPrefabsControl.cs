/*
 * Plays its AudioSource once on start, then destroys itself after its parent's
 * rightCalculationState has stayed false for over 2 seconds.
 */
using UnityEngine;

public class partyPrefabsControl : MonoBehaviour
{
    float destroyTimer;

    // Start is called before the first frame update
    void Start()
    {
        AudioSource audioSource = this.gameObject.GetComponent<AudioSource>();
        if (audioSource != null) {
            audioSource.loop = false;
            audioSource.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        updateObjectState();
    }

    void updateObjectState() {
        // Needs an AdjacentLetterControl on the parent; the timer goes back to zero whenever that
        // state is true.
        if (this.transform.parent.GetComponent<AdjacentLetterControl>().rightCalculationState == false)
            destroyTimer += Time.deltaTime;
        else
            destroyTimer = 0;
        if (destroyTimer > 2f) {
            Destroy(this.gameObject);
        }
    }
}
