/*
 * Shows the final score as up to four digit sprites each time the end panel is enabled. OnEnable
 * passes main.score to showScore, which turns the number into its decimal text and activates one
 * child slot per digit, named "1" to "4" from the left. setNum then picks the sprite for each
 * digit.
 */
using UnityEngine;

public class gameEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	  
		
	}
	
	
	void OnEnable(){

		showScore(gameObject, main.score);
		
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Example: 207 becomes "207", length 3, so slot 1 shows 2, slot 2 shows 0, slot 3 shows 7 and
	/// slot 4 is hidden; text lengths outside 1 to 4 match no case and leave every slot as it was.
	/// </summary>
	public void showScore(GameObject g,int num){

		string _num=num+"";


		switch (_num.Length){

		case 1:

	
			g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
			// Each character is turned back into its digit by appending it to an empty string and
			// parsing the result.
			setNum(g.gameObject.transform.FindChild("1").gameObject,int.Parse(_num[0]+""));

			g.gameObject.transform.FindChild("2").gameObject.SetActive(false);
			g.gameObject.transform.FindChild("3").gameObject.SetActive(false);
			g.gameObject.transform.FindChild("4").gameObject.SetActive(false);
		
			break;

		
		case 2:
			
			g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
			setNum(g.gameObject.transform.FindChild("1").gameObject,int.Parse(_num[0]+""));
			
			g.gameObject.transform.FindChild("2").gameObject.SetActive(true);
				setNum(g.gameObject.transform.FindChild("2").gameObject,int.Parse(_num[1]+""));

			g.gameObject.transform.FindChild("3").gameObject.SetActive(false);
			g.gameObject.transform.FindChild("4").gameObject.SetActive(false);
			
			break;


		case 3:
			
			g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
			setNum(g.gameObject.transform.FindChild("1").gameObject,int.Parse(_num[0]+""));
			
			g.gameObject.transform.FindChild("2").gameObject.SetActive(true);
			setNum(g.gameObject.transform.FindChild("2").gameObject,int.Parse(_num[1]+""));
			
			g.gameObject.transform.FindChild("3").gameObject.SetActive(true);
			setNum(g.gameObject.transform.FindChild("3").gameObject,int.Parse(_num[2]+""));

			g.gameObject.transform.FindChild("4").gameObject.SetActive(false);
			
			break;

		case 4:
			
			g.gameObject.transform.FindChild("1").gameObject.SetActive(true);
			setNum(g.gameObject.transform.FindChild("1").gameObject,int.Parse(_num[0]+""));
			
			g.gameObject.transform.FindChild("2").gameObject.SetActive(true);
			 setNum(g.gameObject.transform.FindChild("2").gameObject,int.Parse(_num[1]+""));
			
			g.gameObject.transform.FindChild("3").gameObject.SetActive(true);
			setNum(g.gameObject.transform.FindChild("3").gameObject,int.Parse(_num[2]+""));
			
			g.gameObject.transform.FindChild("4").gameObject.SetActive(true);

			setNum(g.gameObject.transform.FindChild("4").gameObject,int.Parse(_num[3]+""));
			
			break;

		}



	}
	/// <summary>
	/// Maps a digit to a tk2dSprite name: 0 uses "24" and 1 to 9 use "15" to "23", so for 1 to 9
	/// the name is the digit plus 14; values outside 0 to 9 leave the sprite unchanged.
	/// </summary>
	public void setNum(GameObject g,int n){

		switch(n){
			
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
