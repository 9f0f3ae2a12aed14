using UnityEngine;

/// <summary>
/// Zen mode's blender: shows the two ingredients blended and scores the fruit that enters, which
/// also makes that fruit's combo.
/// </summary>
public class Mode_Zen_Blender : MonoBehaviour
{
    public static Mode_Zen_Blender s_Instance;

    public PackedSprite myIngredient1;
    public PackedSprite myIngredient2;
    public Transform myIngredient2pos;

    void Awake()
    {
        s_Instance = this;
    }

    public void ScoreBlend(GameObject fruit)
    {
        Mode_Zen_Fruit blended = fruit.GetComponent<Mode_Zen_Fruit>();
        Mode_Zen.s_Instance.AddFruitScore(blended.myScoreBasedOnConfig[Game.zenConfig], fruit.name);
        Mode_Zen_FruitManager.s_Instance.blenderCombos.Remove(blended.myType.ToString());
    }
}
