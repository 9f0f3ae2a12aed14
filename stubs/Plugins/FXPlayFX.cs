// Stand-in for FXPlayFX's audio controller: ramps the volume of the AudioSources on its object and
// its children. Written from the game's calls.
using System.Collections;
using UnityEngine;

namespace FXPlayFX
{
    public class FXPlayFXController : MonoBehaviour
    {
        /// <summary>After delay, the volume moves toward volume every step seconds and reaches it
        /// time seconds later.</summary>
        public void VolumeOut(float delay, float volume, float step, float time)
        {
            StopAllCoroutines();
            StartCoroutine(Ramp(delay, volume, step, time));
        }

        IEnumerator Ramp(float delay, float volume, float step, float time)
        {
            yield return new WaitForSeconds(delay);
            AudioSource[] sources = GetComponentsInChildren<AudioSource>();
            var start = new float[sources.Length];
            for (int i = 0; i < sources.Length; i++) start[i] = sources[i].volume;
            for (float elapsed = step; ; elapsed += step)
            {
                float k = time <= 0 ? 1 : Mathf.Min(1, elapsed / time);
                for (int i = 0; i < sources.Length; i++) sources[i].volume = start[i] + (volume - start[i]) * k;
                if (k >= 1) yield break;
                yield return new WaitForSeconds(step);
            }
        }
    }
}
