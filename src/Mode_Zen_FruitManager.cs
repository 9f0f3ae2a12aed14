using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zen mode's fruit: where each fruit's lines are in the orange's arrays, each stage's fruit, the
/// orange's fruit to talk about, and the blender combos still to make.
/// </summary>
public class Mode_Zen_FruitManager : MonoBehaviour
{
    public static Mode_Zen_FruitManager s_Instance;

    public int apple, banana, tomato, cantaloupe, pineapple, strawberry, holiday, figglecorn;
    public int talkApple, talkBanana, talkTomato, talkCantaloupe, talkPineapple, talkStrawberry, talkHoliday, talkFigglecorn;
    public int talkBuddy;

    public string[] stageFruit = new string[] { "Apple,Banana", "Tomato,Cantaloupe", "Pineapple,Strawberry", "Holiday,Figglecorn" };
    public string[] fruitStageList;
    public List<int> orangeFruitList = new List<int> { 0, 1, 2, 3, 4, 5, 6 };
    public List<string> blenderCombos = new List<string>();

    static readonly string[] fruitNames = { "Apple", "Banana", "Tomato", "Cantaloupe", "Pineapple", "Strawberry", "Holiday", "Figglecorn" };

    /// <summary>
    /// The combos to make are every fruit of the stage lists.
    /// </summary>
    void Awake()
    {
        s_Instance = this;
        foreach (string stage in stageFruit)
            blenderCombos.AddRange(stage.Split(','));
    }

    public void GenerateStageFruitList()
    {
        fruitStageList = (string[])stageFruit.Clone();
    }

    /// <summary>
    /// The board's random order of every fruit in the stage lists: each fruit's id and name.
    /// </summary>
    public void GenerateRSGFruit(string mode)
    {
        var names = new List<string>();
        foreach (string stage in fruitStageList)
            foreach (string name in stage.Split(','))
                if (name != "")
                    names.Add(name);
        Mode_Zen_Board.s_Instance.theRand.Clear();
        Mode_Zen_Board.s_Instance.theFruitName.Clear();
        while (names.Count > 0)
        {
            int pick = Random.Range(0, names.Count);
            Mode_Zen_Board.s_Instance.theRand.Add(System.Array.IndexOf(fruitNames, names[pick]));
            Mode_Zen_Board.s_Instance.theFruitName.Add(names[pick]);
            names.RemoveAt(pick);
        }
    }

    /// <summary>
    /// A new stage starts with an empty blender.
    /// </summary>
    public void ResetBlenderCombos()
    {
        Mode_Zen_Blender.s_Instance.myIngredient1.spriteName = null;
        Mode_Zen_Blender.s_Instance.myIngredient2.spriteName = null;
    }

    public bool isBlenderCombosEmpty()
    {
        return blenderCombos.Count == 0;
    }
}
