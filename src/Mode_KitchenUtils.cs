/// <summary>
/// Helpers shared by the kitchen modes.
/// </summary>
public static class Mode_KitchenUtils
{
    /// <summary>
    /// Each interval moves the Zen kitchen on: a knock opens a cabinet, an open cabinet lets a buddy
    /// out, once the buddy lets it the vent opens, and a closed vent leaves the kitchen idle again.
    /// </summary>
    public static void IntervalCompleteCheck(ref bool ventOpen, Mode_Zen_Kitchen kitchen, UltimateTimerEventArgs e)
    {
        switch (kitchen.myState)
        {
            case 1:
                kitchen.OpenCabinetStart();
                break;
            case 2:
                kitchen.BuddyStart();
                kitchen.myState = 3;
                break;
            case 3:
                if (ventOpen)
                {
                    ventOpen = false;
                    kitchen.OpenVentStart();
                }
                break;
            case 6:
                kitchen.myState = 0;
                break;
        }
    }
}
