/*
 * Draws three immediate-mode test buttons on every GUI pass, which call EasySDK's share, feedback
 * and purchase entry points.
 */
using UnityEngine;

public class Demo : MonoBehaviour {
	
	public Demo(){}
	
	private void OnGUI()
	{
		if(GUI.Button(new Rect(200, 0, 150, 80), "Share"))
		{
			EasySDK.CallShare("分享内容","标题");
		}
		if(GUI.Button(new Rect(200, 90, 150, 80), "Feedback"))
		{
			EasySDK.CallFeedBack();
		}
		if(GUI.Button(new Rect(200, 180, 150, 80), "MMPay"))
		{
			EasySDK.CallPurchases("YOUR_MM_PAY_CODE");
		}
	}
}
