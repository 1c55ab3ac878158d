/*
 * Draws the best score saved in PlayerPrefs under "score" as up to four digit sprites each time
 * the object is enabled. showScore turns the number into its decimal string and uses one child per
 * digit, named "1" to "4" from the left, hiding the unused ones. setNum sets each digit's sprite
 * through tk2dSprite.SetSprite. main.gameend writes the value this reads.
 */
using UnityEngine;

public class topscore : MonoBehaviour
{

    void OnEnable()
    {
        // A negative value would put a '-' into the string that showScore splits into digits, so
        // it is drawn as 0 instead; a missing key also reads as 0.
        if (PlayerPrefs.GetInt("score") >= 0)
        {
            this.showScore(gameObject, PlayerPrefs.GetInt("score"));
        }
        else
        {
            this.showScore(gameObject, 0);
        }
    }
    // Use this for initialization
    void Start()
    {

    }
	// Update is called once per frame
	void Update()
	{
		
	}
    public void showScore(GameObject g,int num)
    {
        // For example, 305 becomes "305", so children 1, 2 and 3 show 3, 0 and 5 and child 4 is
        // hidden. A number with five or more digits matches no case and leaves the children as
        // they were.
        string st = num.ToString();
        switch (st.Length)
        {
            case 1:
                g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
                // st[0] is the leftmost character; turned back into an int, it gives a digit from
                // 0 to 9 for setNum.
                setNum(g.gameObject.transform.FindChild("1").gameObject, int.Parse(st[0].ToString()));
                g.gameObject.transform.FindChild("2").gameObject.SetActive(false);
                g.gameObject.transform.FindChild("3").gameObject.SetActive(false);
                g.gameObject.transform.FindChild("4").gameObject.SetActive(false);
            break;
            case 2:
                g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("1").gameObject, int.Parse(st[0].ToString()));
                g.gameObject.transform.FindChild("2").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("2").gameObject, int.Parse(st[1].ToString()));

                g.gameObject.transform.FindChild("3").gameObject.SetActive(false);
                g.gameObject.transform.FindChild("4").gameObject.SetActive(false);
            break;
            case 3:
                g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("1").gameObject, int.Parse(st[0].ToString()));
                g.gameObject.transform.FindChild("2").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("2").gameObject, int.Parse(st[1].ToString()));

                g.gameObject.transform.FindChild("3").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("3").gameObject, int.Parse(st[2].ToString()));
                g.gameObject.transform.FindChild("4").gameObject.SetActive(false);
            break;
            case 4:
                g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("1").gameObject, int.Parse(st[0].ToString()));
                g.gameObject.transform.FindChild("2").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("2").gameObject, int.Parse(st[1].ToString()));

                g.gameObject.transform.FindChild("3").gameObject.SetActive(true);
                setNum(g.gameObject.transform.FindChild("3").gameObject, int.Parse(st[2].ToString()));
                g.gameObject.transform.FindChild("4").gameObject.SetActive(true);

                setNum(g.gameObject.transform.FindChild("4").gameObject, int.Parse(st[3].ToString()));
            break;
        }
    }
    /// <summary>
    /// Each digit from 0 to 9 selects a sprite by name from the sprite collection; any other n
    /// leaves the sprite unchanged.
    /// </summary>
    public void setNum(GameObject g, int n)
    {
        switch (n)
        {
            case 0:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("24");
            break;
            case 1:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("15");
            break;
            case 2:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("16");
            break;
            case 3:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("17");
            break;
            case 4:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("18");
            break;
            case 5:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("19");
            break;
            case 6:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("20");
            break;
            case 7:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("21");
            break;
            case 8:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("22");
            break;
            case 9:
            g.gameObject.GetComponent<tk2dSprite>().SetSprite("23");
            break;
        }
    }
}
