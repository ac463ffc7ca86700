using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadCrossadSystem : MonoBehaviour {
	public string packageName;
	public SpriteRenderer icon1;
	public SpriteRenderer icon2;
	public SpriteRenderer icon3;
	public Image eIcon1;
	public Image eIcon2;
	public Image eIcon3;
	
	public int sceneNumber;
	private bool splashinter =false;
	private bool splashicons =false;
	private bool exiticons =false;
	private string sIcon1;
	private string sIcon2;
	private string sIcon3;
	private string referredAppIcon1;
	private string referredAppIcon2;
	private string referredAppIcon3;
	public GameObject exitDialogWithIcons;
	public GameObject exitDialogWithoutIcons;
	
	public GameObject startButton;
	// Use this for initialization
	void Start () {
		
		exitDialogWithIcons.SetActive(false);
		exitDialogWithoutIcons.SetActive(false);

		StartCoroutine (downloadFileAndScan("http://adhost.example/promotion.txt"));
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape) && exiticons) {
			startButton.SetActive(false);
			exitDialogWithIcons.SetActive(true);

		} else if (Input.GetKeyUp (KeyCode.Escape)) {
			startButton.SetActive(false);
			exitDialogWithoutIcons.SetActive(true);
		}
	}
	
	public void exitButtonClickedNo()
	{
		exitDialogWithIcons.SetActive(false);
		exitDialogWithoutIcons.SetActive(false);
		startButton.SetActive(true);
	}
	public void exitButtonClickedYes()
	{
		exitDialogWithIcons.SetActive(false);
		exitDialogWithoutIcons.SetActive(false);
		startButton.SetActive(true);
		Quit();
	}

	void Quit() {
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call <bool>("moveTaskToBack",new object[]{true});
			return;
		}
		else{
			Application.Quit();
		}
		
		#else
		Application.Quit();
		#endif
	}
	void OnMouseDown()
	{
		Debug.Log ("Pressed left click, casting ray.");
	}
	IEnumerator downloadImg (string url , SpriteRenderer holder , string referredApp , Image exitIcon)
	{
		
		Texture2D texture = new Texture2D(1, 1);
		WWW www = new WWW (url);
		
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			yield break;
		}
		
		www.LoadImageIntoTexture (texture);
		
		Sprite image = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(0.5f,0.5f));
		
		holder.sprite = image;
		holder.GetComponent<WebLauncher>().URL = "market://details?id="+referredApp;

		exitIcon.sprite = image;
		exitIcon.GetComponent<WebLauncher>().URL = "market://details?id="+referredApp;
		
	}
	
	IEnumerator downloadFileAndScan (string url)
	{
		
		WWW www = new WWW(url);
		yield return www;
		
		Debug.Log(www.text);
		getDataWithGenericInfo (www.text);//Get Generic info that is always present
		getDataWithSpecificInfo (www.text);//Get Specific pormotion for this app
		if (!GlobalStateData.Instance.interstitialShown && splashinter) {
			SceneManager.LoadScene (sceneNumber);
			GlobalStateData.Instance.interstitialShown = true;
		}
		if(splashicons){
			Debug.Log("STARTING DOWNLOAD OF IMAGES");
			StartCoroutine(downloadImg("http://adhost.example/"+sIcon1+".png",this.icon1, referredAppIcon1,eIcon1));
			StartCoroutine(downloadImg("http://adhost.example/"+sIcon2+".png",this.icon2, referredAppIcon2,eIcon2));
			StartCoroutine(downloadImg("http://adhost.example/"+sIcon3+".png",this.icon3, referredAppIcon3,eIcon3));
		}
		
	}


	bool str2bool(string str)
	{
		bool b = false;
		if(str.Equals("true")){
			b=true;
		}
		return b;
	}

	//this method check if the file haves data of the package name, in concrete, "I" target to add icons
	void getDataWithSpecificInfo(string file)
	{
		string[] lines = file.Split ('\n');
		int index = 3;
		int lineLengthI = lines.Length;
		while (index < lineLengthI) {
			if( lines[index].Equals(string.Empty))
				index++;
			if (index >= lineLengthI) {
				return;
			}
			//This section checks for the specific app
			if(packageName.Equals(lines[index])){
				//Discard the specific app information to get left only the generic information
				getDataWithGenericInfo(removeLinesFromStr(file,index+1));
				return;
			}
			index+=4;
			if (index >= lineLengthI) {
				return;
			}
		}
	}

	string removeLinesFromStr(string str, int lines)
	{
		string[] strs = str.Split ('\n');
		string sStr = string.Empty;
		if (strs.Length >= lines) {
			for (int i=lines; i<strs.Length; i++) {
				sStr += strs[i]+"\n";
			}
		}
		return sStr;
	}

	void getDataWithGenericInfo(string file){
		string[] lines = file.Split ('\n');

		if(lines.Length >=3){ //The file has minimun 3 lines, that is a secure condition
			//First row is information about splashinter
			string[] fp = lines [0].Split('-');
			if(fp.Length ==3){
				string firstParam = fp[0];
				Debug.Log ("Configuring first line "+ firstParam);

				string secondParam= fp[1];
				Debug.Log ("Configuring first line "+ secondParam);

				string thirdParam= fp[2];
				Debug.Log ("Configuring first line "+ thirdParam);

				string[] fP0 = firstParam.Split('_');
				string[] fP1 = secondParam.Split('_');
				string[] fP2 = thirdParam.Split('_');
				

				if(fP0.Length==2){
					splashinter = str2bool(fP0[1]);
				}
				if(fP1.Length==2){
					splashicons = str2bool(fP1[1]);
				}
				if(fP2.Length==2){
					exiticons = str2bool(fP2[1]);
				}
				Debug.Log ("splashinter "+splashinter+"-splashicon " + splashicons+"-exiticons" +exiticons);
				
			}else{
				splashinter = false;
				splashicons = false;
				exiticons = false;
			}



			//Now the icons referred apps
			string[] lp = lines [1].Split('-');
			if(lp.Length ==3){
				string fP0  = lp[0];
				string fP1 = lp[1];
				string fP2 = lp[2];
				Debug.Log ("Configuring second line "+ fP0);
				Debug.Log ("Configuring second line "+ fP1);
				Debug.Log ("Configuring second line "+ fP2);

				referredAppIcon1=fP0;
				referredAppIcon2=fP1;
				referredAppIcon3=fP2;
				Debug.Log ("App1 "+referredAppIcon1+"-App2 " + referredAppIcon2+"-App3" +referredAppIcon3);
			}else{
				referredAppIcon1=String.Empty;
				referredAppIcon2=String.Empty;
				referredAppIcon3=String.Empty;
			}


			string[] pp = lines [2].Split('-');
			if(pp.Length ==4){
				string fP0  = pp[0];//Always discard this one
				string fP1 = pp[1];
				string fP2 = pp[2];
				string fP3 = pp[3];
				Debug.Log ("Configuring third line "+ fP0);
				Debug.Log ("Configuring third line "+ fP1);
				Debug.Log ("Configuring third line "+ fP2);
				Debug.Log ("Configuring third line "+ fP3);

				sIcon1=fP1;//Logo1
				sIcon2=fP2;//Logo2
				sIcon3=fP3;//Logo3
				Debug.Log ("Icon1 "+sIcon1+"-Icon2 " + sIcon2+"-Icon3" + sIcon3);
			}else{
				sIcon1=String.Empty;//Logo1
				sIcon2=String.Empty;//Logo2
				sIcon3=String.Empty;//Logo3
			}
		} 
	}
	
}
