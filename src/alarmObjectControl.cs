/*
 * An alarm placed under a card plays its sound once, then removes itself after the parent card's
 * wrong-calculation flag has stayed false for more than two seconds.
 */
using UnityEngine;

public class alarmObjectControl : MonoBehaviour
{
    float destroyTimer;
    // Start is called before the first frame update
    void Start()
    {
        AudioSource s_audio = gameObject.GetComponent<AudioSource>();
        if (s_audio != null)
        {
            s_audio.loop = false;
            s_audio.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        updateObjectState();
    }

    private void updateObjectState()
    {
        // The parent must carry AdjacentLetterControl. The timer restarts while the flag is true,
        // so the alarm lasts as long as the wrong answer plus two seconds.
        if (transform.parent.GetComponent<AdjacentLetterControl>().wrongCalculationState == false)
        {
            destroyTimer += Time.deltaTime;
        }
        else
        {
            destroyTimer = 0.0f;
        }

        if (destroyTimer > 2.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
