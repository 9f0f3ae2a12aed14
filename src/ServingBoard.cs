/*
 * Holds one fruit on a board whose BoxCollider is enabled only while a fruit is loaded. LoadFruit
 * parents the fruit above the board and enables the collider; ServeFruit plays the slide-in sound
 * and animation and disables it 0.3 s later. TimerExpired and GameOver destroy the fruit and
 * disable the collider at once.
 */
using UnityEngine;
using System.Collections;

public class ServingBoard : MonoBehaviour
{
    public float serveTime;
    private GameObject currFruit;
    private int fruitID;
    
    public void Awake()
    {
    }
    
    public void Init()
    {
        ReadyForLoad();
    }
    
    public void ServeFruit()
    {
        StartCoroutine( ServeFruitCo() );
    }
    
    IEnumerator ServeFruitCo()
    {
        audio.Play();
        animation.Stop();
        // ClampForever keeps the final slide-in pose instead of resetting.
        animation.wrapMode = WrapMode.ClampForever;
        animation.Play("monkeyDramaCuttingBoardSlideIn");
        yield return new WaitForSeconds( 0.3f );
        ReadyForLoad();
        yield return null;
    }
    
    public void LoadFruit(GameObject tFruit)
    {	
        currFruit = tFruit;
		
		currFruit.transform.parent = this.transform;
		// The fruit sits 1 unit above the board's origin in local space, so it moves with the
		// board.
		currFruit.transform.localPosition = new Vector3( 0.0f, 1.0f, 0.0f );
        ReadyForServe();
    }
    
    public void TimerExpired()
    {
        Destroy( currFruit );
        ReadyForLoad();
    }
    
    public void GameOver()
    {
        Destroy( currFruit );
        ReadyForLoad();
    }
    
    public void ReadyForServe()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    public void ReadyForLoad()
    {
        GetComponent<BoxCollider>().enabled = false;
    }
}
