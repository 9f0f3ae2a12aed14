using UnityEngine;

public partial class Mode_Zen_Microwave : MonoBehaviour
{
    /// <summary>
    /// The fruit held in the oven is launched out of it.
    /// </summary>
    void FruitLaunch()
    {
        if (myFruit == null)
            return;
        myFruit.GetComponent<Mode_Zen_Fruit>().MoveOnServingBoard();
        myFruit = null;
    }
}
