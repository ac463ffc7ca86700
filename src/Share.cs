/*
 * On click, captures the screen to a PNG in the app's persistent data folder and, outside the
 * editor, opens an Android send intent carrying that file and the message as text and subject.
 * isProcessing is true while the coroutine runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class Share : MonoBehaviour 
{
	public bool isProcessing;
	public string mensaje;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnMouseDown()
	{
		StartCoroutine(ShareScreenshot());
	}
		
	IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		
		// ReadPixels copies from the frame being drawn, so waiting for end of frame lets the whole
		// frame render first.
		yield return new WaitForEndOfFrame();
		
		Texture2D screenTexture = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,true);
		
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
		
        byte[] dataToSave = screenTexture.EncodeToPNG();
		// Only the encoded bytes are needed from here on.
		Destroy(screenTexture);
        // The name has a timestamp to the second, so two captures in the same second write to the
        // same file.
        string destination = Path.Combine(Application.persistentDataPath,
                                       System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);

		if(!Application.isEditor){
			//create class for intent class
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			
			intentObject.Call<AndroidJavaObject>("setType", "text/plain" );
			
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"), "" + mensaje );
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_SUBJECT"), mensaje);
			// This replaces the earlier text/plain type, so the intent goes out as image/png.
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			AndroidJavaClass unity = new 
			            AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = 
			            unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			currentActivity.Call("startActivity",intentObject);
		}
		
		
		
		
		isProcessing = false;
		
	}	
}
