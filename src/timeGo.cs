/*
 * Runs the countdown and the heart display. The remaining seconds live only as the text of this
 * object's TextMesh: Update parses it every frame, lowers it by one each scaled second, and
 * flashes the background while it is between 1 and 4. At 0 a heart is spent to restart from 30
 * with time running 0.6 faster, or, with none left, main.gameend ends the game. Hearts are the
 * static nowXIN, drawn by show; playerControl also spends them through nowXinless.
 */
using UnityEngine;
using System.Collections;

public class timeGo : MonoBehaviour
{
    public static timeGo Instance;
    /// <summary>
    /// Overwritten from the text every frame, so the 30 here only shows before the first Update.
    /// </summary>
    public static float leftTime = 30;
    /// <summary>
    /// Scaled seconds left until the next one-second tick; set back to 1 after each tick.
    /// </summary>
    private float CdTime;
    public GameObject backpic;
    //暂存时间
    public int timesave;
    //初始化的时间
    public int total;
    //心
    public GameObject xinSence;
    //当前心数
    public static int nowXIN;
    //是否是第一次
    private bool isfirst=true;
    //初始化时间时调用
    public void TimeInit(int time)
    {
        isfirst = true;
        this.gameObject.GetComponent<TextMesh>().text = time.ToString();
        total = time;
    }
    //增加时间时调用
    public void TimeAdd(int time)
    {
        isfirst = true;
        // The added seconds are time/10 with integer division, so TimeAdd(25) adds 2 and anything
        // under 10 adds nothing.
        this.gameObject.GetComponent<TextMesh>().text = (int.Parse(this.gameObject.GetComponent<TextMesh>().text) + (time/10)).ToString();
    }
    //减去时间时调用
    public void Timeless()
    {
        isfirst = true;
        // Takes off 2 seconds whatever the current value, so the text can drop below 0; Update
        // treats any value at or below 0 as time up.
        this.gameObject.GetComponent<TextMesh>().text = (int.Parse(this.gameObject.GetComponent<TextMesh>().text) - 2).ToString();
    }
    void OnEnable()
    {
        // Clears the speed-up built by earlier rounds; each heart spent at time-up adds 0.6.
        Time.timeScale = 1;
        CdTime = 1;

        this.TimeInit(30);
        nowXIN = 6;
        show();
        this.TimeInit(30);
        xinSence.gameObject.SetActive(true);
        xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(true);
        xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(true);
        xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(true);
        xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(true);
        xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(true);
        xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(true);
    }
    // Use this for initialization
    void Start()
    {
        timeGo.Instance = this;
        CdTime = 1;
        this.TimeInit(30);
        nowXIN = 6;
    }


	// Update is called once per frame
	void Update()
	{
        // The TextMesh text is the real timer; int.Parse throws if it ever holds something other
        // than an integer.
        leftTime = int.Parse(this.gameObject.GetComponent<TextMesh>().text);
        print(leftTime);
        if (leftTime<= 0)
        {
                // While the timer sits at 0 this is already false, so the heart check does not
                // repeat each frame. After gameend it stays false, so gameend is called once.
                if (isfirst)
                {
                    isfirst = false;
                    if (nowXinless())
                    {
                        // Starting from 1, two hearts spent at time-up give a scale of 2.2, so the
                        // next 30 seconds pass in about 13.6 real seconds.
                        Time.timeScale = Time.timeScale + 0.6f;
                        this.TimeInit(30);
                    }
                    else
                    {
                        print("end");
                        main.Instance.gameend();
                    }
                }
        }
        else
        {
            // Time.deltaTime is scaled by Time.timeScale, so the ticks speed up with it.
            CdTime = (CdTime - Time.deltaTime);
            if (CdTime <= 0)
            {
                this.gameObject.GetComponent<TextMesh>().text = (int.Parse(this.gameObject.GetComponent<TextMesh>().text) - 1).ToString();
                CdTime = 1;
                // True after the ticks to 4, 3, 2 and 1. Stopping first restarts the flash rather
                // than running two at once.
                if (int.Parse(this.gameObject.GetComponent<TextMesh>().text) < 5 && int.Parse(this.gameObject.GetComponent<TextMesh>().text) > 0)
                {
                    StopCoroutine("black");
                    StartCoroutine("black");

                }

            }
        }
    }
    public void TimeSave()
    {
        timesave = int.Parse(this.gameObject.GetComponent<TextMesh>().text);
    }
    /// <summary>
    /// Steps the background alpha through 0.9, 0.7, 0.4, 0.5, 0.8, 0.9 and back to 1, 0.1 s apart.
    /// At about 0.7 scaled seconds it ends before the next one-second tick.
    /// </summary>
    IEnumerator black()
    {
        backpic.gameObject.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
        backpic.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.9f);
        yield return new WaitForSeconds(0.1f);
        backpic.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.7f);
        yield return new WaitForSeconds(0.1f);
        backpic.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.1f);
        backpic.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.1f);
        backpic.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.1f);
        backpic.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.9f);
        yield return new WaitForSeconds(0.1f);
        backpic.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1f);
        yield return new WaitForSeconds(0.1f);
        yield break;
    }
    /// <summary>
    /// Turns on children Life1 up to LifeN for N = nowXIN and turns off the rest. For example, 4
    /// shows Life1 to Life4 and hides Life5 and Life6. Values outside 0 to 6 change nothing.
    /// </summary>
    public void show()
    {
        print("nowXIN:"+nowXIN);
        switch (nowXIN)
        { 
            case 0:
                xinSence.gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(false);
            break;
            case 1:
                xinSence.gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(false);
            break;
            case 2:
                xinSence.gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(false);
            break;
            case 3:
                xinSence.gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(false);
            break;
            case 4:
                xinSence.gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(false);
                xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(false);
            break;
            case 5:
                xinSence.gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(false);
            break;
            case 6:
                xinSence.gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life1").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life2").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life3").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life4").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life5").gameObject.SetActive(true);
                xinSence.gameObject.transform.FindChild("Life6").gameObject.SetActive(true);
            break;
        }
    }
    /// <summary>
    /// With at least one heart left, it spends one, redraws and returns true. At 0 it changes
    /// nothing and returns false: Update then ends the game, and playerControl leaves badcount
    /// unreset.
    /// </summary>
    public bool nowXinless()
    {
        if(nowXIN>=1)
        {
            nowXIN--;
            show();
            return true;
        }
        else
        {
            return false;
        }

    }
}
