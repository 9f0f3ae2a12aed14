using UnityEngine;

public partial class Mode_Zen_Microwave : MonoBehaviour
{
    /// <summary>
    /// The fruit held in the oven is launched out of it; one that the cook has killed and reset
    /// stays where it is.
    /// </summary>
    void FruitLaunch()
    {
        if (myFruit == null || myFruit.GetComponent<Mode_Zen_Fruit>().myState == 0)
            return;
        myFruit.GetComponent<Mode_Zen_Fruit>().MoveOnServingBoard();
    }
}
