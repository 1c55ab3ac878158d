/*
 * Connects four tk2d UI buttons to handlers that switch between the start, game and help scene
 * objects, open feedback and toggle background music. Start sets the static Instance, plays the
 * music clip, saves a score of 0 if none exists and turns the static MusicIsOn flag on. The music
 * button then flips that flag and pauses or resumes the shared audio source.
 */
using UnityEngine;

public class buttonManager : MonoBehaviour {

	public static buttonManager Instance;
	public AudioClip bgmusic;
	public GameObject StartSence;
	public GameObject GameSence;
	public GameObject EndSence;
	public GameObject HelpSence;
	public tk2dUIItem FeedBackButton;
	public tk2dUIItem MusicButten;
	public tk2dUIItem StartButton;
	public static bool MusicIsOn;
	public tk2dUIItem help;

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable stops a disabled manager from reacting
		// to clicks and from being subscribed twice when it is re-enabled.
		FeedBackButton.OnClick += FeedBackButtonClick;
		MusicButten.OnClick += MusicButtenClick;
		StartButton.OnClick += StartButtonClick;
		help.OnClick += helpClick;

	}

	void OnDisable()
	{
		FeedBackButton.OnClick -= FeedBackButtonClick;
		MusicButten.OnClick -= MusicButtenClick;
		StartButton.OnClick -= StartButtonClick;
		help.OnClick -= helpClick;
	}
	// Use this for initialization
	void Start () {
		Instance = this;
		BackgroundMusicController.Instance.Play(bgmusic);
		if (!PlayerPrefs.HasKey("score")){
			PlayerPrefs.SetInt("score",0);
		}
		MusicIsOn = true;
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	public void StartButtonClick()
	{
		print ("StartButtonClick");
		StartSence.gameObject.SetActive(false);
		GameSence.gameObject.SetActive(true);
		EndSence.gameObject.SetActive(false);
	}
	public void FeedBackButtonClick()
	{
		print ("FeedBackButtonClick");
		EasySDK.CallFeedBack();
	}
	public void MusicButtenClick()
	{
		print ("MusicButtenClick");
		// Pause keeps the playback position, so a later Play resumes the clip where it stopped;
		// the sprite swap keeps the icon matching the flag.
		if (MusicIsOn) {
			MusicIsOn =false;
			BackgroundMusicController.Instance.audioSrc.Pause();
			MusicButten.gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().SetSprite("sound_off");
		}else if(!MusicIsOn){
			MusicIsOn =true;
			BackgroundMusicController.Instance.audioSrc.Play();
			MusicButten.gameObject.transform.FindChild("ButtonGraphic").gameObject.GetComponent<tk2dSlicedSprite>().SetSprite("sound_on");
		}
	}

	void helpClick()	{
		print ("help");
		// Setting timeScale to 0 stops time-scaled movement and physics while the help scene is
		// shown.
		Time.timeScale = 0;
		HelpSence.gameObject.SetActive(true);
		GameSence.gameObject.SetActive(false);
	}
}
