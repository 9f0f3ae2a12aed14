using System.Collections.Generic;
using UnityEngine;

public partial class Mode_Zen_Orange : MonoBehaviour
{
    static readonly string[] localizedFruit = { "apple", "banana", "tomato", "cantaloupe", "pineapple", "strawberry", "holiday", "figglecorn" };

    /// <summary>
    /// The fruit a (localized) clip is about, by the longest fruit name in the clip's name: apple 0,
    /// banana 1, tomato 2, cantaloupe 3, pineapple 4, strawberry 5, holiday 6, figglecorn 7; -1 for
    /// none.
    /// </summary>
    int FindLocalizedOrange(string clipName)
    {
        string lower = clipName.ToLower();
        int found = -1;
        for (int i = 0; i < localizedFruit.Length; i++)
            if (lower.Contains(localizedFruit[i]) && (found < 0 || localizedFruit[i].Length > localizedFruit[found].Length))
                found = i;
        return found;
    }

    int FindRnd(List<int> fruitList)
    {
        return fruitList.Count == 0 ? -1 : fruitList[UnityEngine.Random.Range(0, fruitList.Count)];
    }

    /// <summary>
    /// The orange's welcome line of that index; the served fruit replies when it is done.
    /// </summary>
    void fruitRespond(int welcomeIndex, GameObject fruitServed)
    {
        FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[welcomeIndex], gameObject, false, 0.1f, mySprite);
        fruitToRespond = fruitServed.GetComponent<Mode_Zen_Fruit>();
        fruitResponse = true;
        Mode_Zen.s_Instance.activeFruitLayers.Add(fruitServed.layer);
    }

    /// <summary>
    /// The orange's welcome line for the fruit of that name.
    /// </summary>
    void fruitRespond(string fruitName)
    {
        Mode_Zen_FruitManager fm = Mode_Zen_FruitManager.s_Instance;
        int[] welcome = { fm.apple, fm.banana, fm.tomato, fm.cantaloupe, fm.pineapple, fm.strawberry, fm.holiday, fm.figglecorn };
        int fruit = FindLocalizedOrange(fruitName);
        if (fruit >= 0)
            FruitRandomizer.FruitSpeak(SoundVenue.Zen, voFruitWelcome[welcome[fruit]], gameObject, false, 0.1f, mySprite);
    }

    /// <summary>
    /// The orange says the line after the delay, talking with the given animation.
    /// </summary>
    void TalkPlayer(AudioClip clip, float delay, int talkAnimation)
    {
        mySprite.SetAnimation(talkAnimation);
        FruitRandomizer.FruitSpeak(SoundVenue.Zen, clip, gameObject, false, delay, mySprite);
    }
}
