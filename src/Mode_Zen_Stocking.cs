using System.Collections;
using UnityEngine;

/// <summary>
/// Zen mode's stocking: it comes out at one of its spawn points for its mistletoe and stays for a
/// number of measures, then tells its mistletoe.
/// </summary>
public class Mode_Zen_Stocking : MonoBehaviour
{
    public Vector3[] spawnPoints = new Vector3[] { new Vector3(0, 0, 0) };

    public void SetSpawnIndex(int spawnIndex)
    {
        transform.localPosition = spawnPoints[spawnIndex];
    }

    public void EnableStocking(Mode_Zen_Mistletoe owner, int measures)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Hide(owner, measures * TimingManager.SecPerMeasure));
    }

    IEnumerator Hide(Mode_Zen_Mistletoe owner, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
        owner.gameObject.SendMessage("StockingEndGamePlay");
    }
}
