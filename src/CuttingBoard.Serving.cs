using UnityEngine;
using System;
using System.Collections;

public partial class CuttingBoard : MonoBehaviour {
	/// <summary>
	/// Raised when the board comes to rest with a fruit: the fruit's id as the orange knows it (Apple
	/// 0, Banana 1, Tomato 2, Cantaloupe 3, Pineapple 4, Strawberry 5, Holiday 6, Figglecorn 7,
	/// Special 8) and the fruit.
	/// </summary>
	public static Action<int, GameObject> FruitServed;
	
	// Orange's id of each Fruit.Type, in the enum's order.
	private static readonly int[] servedFruitIDs = { 0, 1, 3, 4, 5, 2, 8, 6, 7 };
	
	public CuttingBoard_Timer squashTimer = new CuttingBoard_Timer();
	public CuttingBoard_Timer rsgTimer = new CuttingBoard_Timer();
	
	/// <summary>
	/// Once the board's animation has ended, both boards are hidden and their colliders off.
	/// </summary>
	private IEnumerator ClearBoard() {
		while( myAnim.isPlaying )
			yield return null;
		myState = 0;
		mySpriteLeft.gameObject.SetActiveRecursively( false );
		mySpriteLeft.collider.enabled = false;
		mySpriteRight.gameObject.SetActiveRecursively( false );
		mySpriteRight.collider.enabled = false;
	}
	
	/// <summary>
	/// Once the board's animation has ended, the board is entered and the current fruit served.
	/// </summary>
	private IEnumerator CuttingBoardWait() {
		while( myAnim.isPlaying )
			yield return null;
		myFruit = gameManager.currFruit;
		if( myFruit == null )
			yield break;
		if( StateManager.BoardEnter != null )
			StateManager.BoardEnter();
		if( FruitServed != null )
			FruitServed( servedFruitIDs[(int)myFruit.GetComponent<Fruit>().myType], myFruit );
	}
}
