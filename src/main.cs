/*
 * Runs the play scene. While enabled, it spawns a fish every half second at a random x across the
 * top area, holds the shared static score, and switches from the game scene to the end scene when
 * gameend is called. gameend also keeps the best score in PlayerPrefs. Other scripts reach it
 * through the static Instance: playerControl calls scoreadd on a catch, and timeGo calls gameend
 * when no heart is left to spend.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Use this class as global class
// so that we can know when play is time out.
public class main : MonoBehaviour
{


   public static main Instance;
   //场景
    public GameObject StartSence;
    public GameObject GameSence;
    public GameObject EndSence;
    //出现鱼的范围
    public GameObject TopArea;
    //线
    public GameObject linePrefab;
    //鱼
    public GameObject fishPrefab;
    //积分
    public static int score;
    public GameObject scoreSence;



    void OnEnable()
    {
        
        // The bare CancelInvoke clears every pending Invoke on this script, so the IsInvoking
        // check below is always false here, and each re-enable restarts spawning after one second.
        CancelInvoke();
        if (!IsInvoking("FishComeOut"))
        {
            InvokeRepeating("FishComeOut", 1, 0.5f);
        }
        score = 0;
        StartSence.gameObject.SetActive(false);
        GameSence.gameObject.SetActive(true);
        EndSence.gameObject.SetActive(false);
    }
    void OnDisable()
    {
        CancelInvoke("FishComeOut");
                
    }
    // Use this for initialization
    void Start()
    {
        // Instance is assigned in Start, which Unity runs after the first OnEnable; playerControl
        // and timeGo read it.
        main.Instance = this;
        score = 0;
        StartSence.gameObject.SetActive(false);
        GameSence.gameObject.SetActive(true);
        EndSence.gameObject.SetActive(false);
        score = 0;

    }
	// Update is called once per frame
	void Update()
	{
		
	}


    //鱼出来调用
    private void FishComeOut()
    {
        GameObject tmp_fish = Instantiate(fishPrefab) as GameObject;
        tmp_fish.gameObject.transform.position = new Vector3(Random.Range(-1.8f, 1.810f), TopArea.gameObject.transform.position.y, TopArea.gameObject.transform.position.z);
        tmp_fish.gameObject.transform.Rotate(0, 0, Random.Range(0,361));
        //随机选择鱼换条件
        int num=Random.Range(1,3);
        tmp_fish.gameObject.GetComponent<tk2dSprite>().SetSprite("yu"+num.ToString());
        tmp_fish.gameObject.tag="fish"+num.ToString();
        if(num==1)
        {
            tmp_fish.gameObject.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
        }
        else
        {
            tmp_fish.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        tmp_fish.gameObject.AddComponent<destroy>();
    }
    public void changeOutRate(float rate)
    {
        CancelInvoke("FishComeOut");
        // Unlike OnEnable, this waits a full rate before the first spawn; with rate 0.3, fish
        // appear at 0.3, 0.6 and 0.9 s.
        InvokeRepeating("FishComeOut", rate, rate);
    }
    public void gameend()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first finished game with any
        // positive score is saved.
        if(score>PlayerPrefs.GetInt("score"))
        {
            PlayerPrefs.SetInt("score", score);
        }
        GameSence.gameObject.SetActive(false);
        EndSence.gameObject.SetActive(true);
    }
    public void scoreadd()
    {
        StartCoroutine("waitset");
    }
    /// <summary>
    /// The score rises at once; hiding the score object for 0.1 s and showing it again re-runs its
    /// components' OnEnable and makes it blink.
    /// </summary>
    IEnumerator waitset()
    {
        score++;
        scoreSence.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        scoreSence.gameObject.SetActive(true);
        yield break;
    }
}
