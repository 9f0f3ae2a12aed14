using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zen mode's board: its fruit, each with a queue slot (its sprite's rand) that is free while the
/// fruit waits to be flung; the random fruit order of a stage; the squash and the marshmallows.
/// </summary>
public class Mode_Zen_Board : MonoBehaviour
{
    public static Mode_Zen_Board s_Instance;

    public Mode_Zen_Fruit[] fruit = new Mode_Zen_Fruit[0];
    public bool[] fruitQueue;
    public List<int> theRand = new List<int>();
    public List<string> theFruitName = new List<string>();
    public GameObject squash;
    public GameObject marshmallow;

    void Awake()
    {
        s_Instance = this;
        fruitQueue = new bool[fruit.Length];
        for (int i = 0; i < fruit.Length; i++)
        {
            fruit[i].mySprite.rand = i;
            fruitQueue[i] = true;
        }
    }

    /// <summary>
    /// The fruit in play: those whose slot is taken.
    /// </summary>
    public List<GameObject> GetAllFruitOnBoard()
    {
        var onBoard = new List<GameObject>();
        foreach (Mode_Zen_Fruit f in fruit)
            if (!fruitQueue[f.mySprite.rand])
                onBoard.Add(f.gameObject);
        return onBoard;
    }

    public void SquashNeeded()
    {
        squash.SetActive(true);
    }

    public void SpawnMarshmallow(string spriteName)
    {
        GameObject spawned = (GameObject)Instantiate(marshmallow);
        spawned.transform.position = transform.position;
        spawned.GetComponent<PackedSprite>().spriteName = spriteName;
    }
}
