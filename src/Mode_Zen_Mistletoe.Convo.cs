using UnityEngine;

public partial class Mode_Zen_Mistletoe : MonoBehaviour
{
    /// <summary>
    /// The orange speaks the convo line; the mistletoe keeps which one.
    /// </summary>
    private void PlayMistletoeAudio(int convoIndex, bool dispatchEvent)
    {
        currentConvoIndex = convoIndex;
    }
}
