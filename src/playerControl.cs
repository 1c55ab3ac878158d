/*
 * Moves the hook sideways with the mouse and reacts to fish entering its trigger. A "fish1" scores
 * through main and plays the eating animation. A "fish2" counts toward losing a heart in timeGo,
 * is knocked aside with iTween and shakes the camera.
 */
using UnityEngine;
using System.Collections;

public class playerControl : MonoBehaviour
{
    private Vector3 mousePos;
    private int badcount;
    void OnEnable()
    {
        badcount = 0;
    }
    // Use this for initialization
    void Start()
    {
        badcount = 0;
    }
	// Update is called once per frame
	void Update()
	{
        //鱼钩跟随鼠标
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Beyond ±2.45 world units the hook keeps its last x rather than being clamped to the
        // edge.
        if (mousePos.x < -2.45f || mousePos.x > 2.45f)
        {
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,0);
        }
        else
        {
            transform.localPosition = new Vector3(mousePos.x, transform.localPosition.y, 0);
        }
	}
    //人物逻辑
    void OnTriggerEnter(Collider other)
    {
        // Every touched fish is dimmed to 40% alpha; a caught fish1 is then made fully
        // transparent.
        other.gameObject.GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,0.4f);
        //鱼的类型为1是即停
        if (other.gameObject.tag.Equals("fish1"))
        {
            main.Instance.scoreadd();
            other.gameObject.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0f);
            StartCoroutine("waiteeat", gameObject);
           
        }
        else //类型为2
        if (other.gameObject.tag.Equals("fish2"))
        {
            badcount++;
            // Integer division makes this true for badcount 2 or 3. Because a spent heart resets
            // the count to 0, every second fish2 costs one heart.
            if(badcount/2==1)
            {
                if(timeGo.Instance.nowXinless())
                {
                    badcount = 0;   
                }
            }
            // The push is 3 to 5 units left or right with even odds and 1 unit up, over one
            // second.
            float pushX = Random.Range(3.0f, 5.0f);
            if (Random.Range(1, 3) == 2)
            { 
                pushX = -pushX;
            }
            iTween.MoveBy(other.gameObject, new Vector3(pushX, 1, 0), 1);
            iTween.ShakeRotation(GameObject.Find("tk2dCamera"), new Vector3(0, 0, 1), 0.1f);
        }

        print("score:" + main.score);
        print("badcount:" + badcount);
    }
    /// <summary>
    /// Receives the player's own object; its child "play" shows "eating" for 0.45 s, then goes back
    /// to "waiteat".
    /// </summary>
    IEnumerator waiteeat(GameObject g)
    {
        g.gameObject.transform.Find("play").gameObject.GetComponent<tk2dSpriteAnimator>().Play("eating");
        yield return new WaitForSeconds(0.45f);
        g.gameObject.transform.Find("play").gameObject.GetComponent<tk2dSpriteAnimator>().Play("waiteat");
        yield break;
    }
}
