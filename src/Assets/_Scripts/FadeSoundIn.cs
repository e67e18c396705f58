/*
 * Ramps the global listener volume from silent to full over FadeInDuration seconds, then removes
 * this component so the volume stays at full.
 */
using UnityEngine;

public class FadeSoundIn : MonoBehaviour {
    [SerializeField]
    float FadeInDuration = 2.0f;

    float _timer;

    void Start()
    {
        AudioListener.volume = 0.0f;
    }

    void Update()
    {
        _timer += Time.deltaTime;
        AudioListener.volume = Mathf.Lerp(0.0f, 1.0f, (_timer / FadeInDuration));

        if (_timer > FadeInDuration )
        {
            Destroy(this);
        }
    }
}
