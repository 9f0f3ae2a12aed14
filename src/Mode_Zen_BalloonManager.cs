using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zen mode's pool of balloons: a fruit takes one to hold, and the oldest one still held falls away
/// and goes back to the pool.
/// </summary>
public class Mode_Zen_BalloonManager : MonoBehaviour
{
    public static Mode_Zen_BalloonManager s_Instance;

    public GameObject[] balloons = new GameObject[0];

    Queue<GameObject> heldBalloons = new Queue<GameObject>();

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
                heldBalloons.Enqueue(balloon);
                return balloon;
            }
        return null;
    }

    public void BalloonFall()
    {
        if (heldBalloons.Count > 0)
            StartCoroutine(Fall(heldBalloons.Dequeue()));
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
