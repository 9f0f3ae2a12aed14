using System.Collections;
using UnityEngine;

/// <summary>
/// Zen mode's pool of balloons: a fruit takes one to hold, and the last one taken falls away and
/// goes back to the pool.
/// </summary>
public class Mode_Zen_BalloonManager : MonoBehaviour
{
    public static Mode_Zen_BalloonManager s_Instance;

    public GameObject[] balloons = new GameObject[0];

    GameObject lastBalloon;

    void Awake()
    {
        s_Instance = this;
    }

    public GameObject GetBalloon()
    {
        foreach (GameObject balloon in balloons)
            if (!balloon.active)
            {
                balloon.SetActive(true);
                return lastBalloon = balloon;
            }
        return null;
    }

    public void BalloonFall()
    {
        if (lastBalloon != null)
            StartCoroutine(Fall(lastBalloon));
    }

    IEnumerator Fall(GameObject balloon)
    {
        balloon.transform.parent = transform;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime)
        {
            balloon.transform.position = balloon.transform.position + new Vector3(0, -10.0f * Time.deltaTime, 0);
            yield return null;
        }
        balloon.SetActive(false);
    }
}
