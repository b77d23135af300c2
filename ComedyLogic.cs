/*
 * Plays a sequence synced to a song. Each frame reads the AudioSource's playback time and uses it
 * to choose the subtitle and to fire timed animation cues. Each cue is guarded by its own slot in
 * animationProgress so it runs only once; slot numbers do not follow time order. Scene changes
 * tween this component's own object to fixed y values at one shared x, while iTween tweens and
 * skeleton animation state move the figure, beret, gallery, blueprint pieces and falling texts.
 */
using UnityEngine;

public class ComedyLogic : MonoBehaviour {
	/// <summary>
	/// Copied from song.time every frame, so seeking or pausing the AudioSource moves or freezes
	/// the whole sequence; cues that have already fired are not undone if time goes backward.
	/// </summary>
	public float timeCounter; // the song time counter

	public TextMesh subtitleObject;	// the comedy numbers subtitle

	public AudioSource song;				// the song as added in edit

	public GameObject indieDude;			// the indie guy

	public SkeletonAnimation skeletonAnimation;

	/// <summary>
	/// Start allocates 25 slots, all false; the highest slot any cue uses is 20.
	/// </summary>
	public bool[] animationProgress;		// a marker of which logic has happened already

	public animateUVs sidewalk;			// the sidewalk texture

	public GameObject beret;				// the beret object

	public GameObject gallerySeq;			// the gallery items

	public GameObject[] bpPieces;
	/// <summary>
	/// Original positions of the five pieces, captured before Start shifts them 10 units left, so
	/// AnimateBPItem can slide each back to its own x.
	/// </summary>
	private Vector3[] bpStartPos;

	public ParticleSystem money;

	public GameObject gameDesign;
	
	public GameObject[] fallText;

	/// <summary>
	/// Every scene move and the figure's on-screen x use this value.
	/// </summary>
	private const float cameraOffset = -36.46686f;


	// Use this for initialization
	void Start () {
		// Starts the figure 10 units left of the shared x so the 5 second cue can walk it in.
		indieDude.transform.position = new Vector3(cameraOffset - 10, -2,0);
		animationProgress = new bool[25];
		for(int i = 0; i < 25; i++){
			animationProgress[i] = false;
		}

		// The ping-pong scale loop starts now but stays invisible until the 82 second cue enables
		// the renderer; the 109 second cue hides it again.
		gameDesign.renderer.enabled = false;
		iTween.ScaleBy(gameDesign, iTween.Hash("amount", new Vector3(1.5f,1.5f,1.5f),"time", 0.5f, "easetype", iTween.EaseType.easeInOutSine, "looptype",iTween.LoopType.pingPong));

		

		// Start requires at least five bpPieces and four fallText entries, since it indexes them
		// directly.
		bpStartPos = new Vector3[5];
		bpStartPos[0] = bpPieces[0].transform.position;
		bpStartPos[1] = bpPieces[1].transform.position;
		bpStartPos[2] = bpPieces[2].transform.position;
		bpStartPos[3] = bpPieces[3].transform.position;
		bpStartPos[4] = bpPieces[4].transform.position;

		bpPieces[0].transform.position = bpPieces[0].transform.position + new Vector3(-10,0,0);
		bpPieces[1].transform.position = bpPieces[1].transform.position + new Vector3(-10,0,0);
		bpPieces[2].transform.position = bpPieces[2].transform.position + new Vector3(-10,0,0);
		bpPieces[3].transform.position = bpPieces[3].transform.position + new Vector3(-10,0,0);
		bpPieces[4].transform.position = bpPieces[4].transform.position + new Vector3(-10,0,0);


		fallText[0].renderer.enabled = false;
		fallText[1].renderer.enabled = false;
		fallText[2].renderer.enabled = false;
		fallText[3].renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		timeCounter = song.time;

		UpdateSubtitles(timeCounter);


		AnimationUpdate();
	}
	
	/// <summary>
	/// Each check uses strict greater-than, so at exactly 5.0 seconds nothing has fired yet. If one
	/// frame jumps past several thresholds, every passed cue fires in that same frame, in written
	/// order.
	/// </summary>
	void AnimationUpdate(){
		if(timeCounter > 5 && animationProgress[0] == false){
			animationProgress[0] = true;
			AnimationDudeWalkOnScreen();
		}

		if(timeCounter > 13 && animationProgress[1] == false){
			animationProgress[1] = true;
			sidewalk.u = true;
			AnimationDudeWalking();
		}
		
		if(timeCounter > 26 && animationProgress[2] == false){
			animationProgress[2] = true;
			AnimationShowGW();
			AnimationBeretGrow();
		}

		// By 33 seconds the 7 second grow tween started at 26 has finished, so the dance starts
		// from scale 4.
		if(timeCounter > 33 && animationProgress[8] == false){
			animationProgress[8] = true;
			AnimationBeretDance();
		}

		if(timeCounter > 58 && animationProgress[3] == false){
			animationProgress[3] = true;
			AnimationShowGallery();
			AnimationGallerySlide();
		}

		// AnimationDudeIdle is also the walk-on tween's completion callback; calling it here just
		// reapplies the looping idle animation.
		if(timeCounter > 72 && animationProgress[9] == false){
			animationProgress[9] = true;
			AnimationDudeIdle();
			AnimationDudeCloseUp();
		}

		if(timeCounter > 82 && animationProgress[16] == false){
			animationProgress[16] = true;
			gameDesign.renderer.enabled = true;

		}
		
		if(timeCounter > 84 && animationProgress[4] == false){
			animationProgress[4] = true;
			AnimationShowGW();
		}
		
		// Moves to the fall scene, shrinks and repositions the figure, and hides the sign that
		// appeared at 82 seconds.
		if(timeCounter > 109 && animationProgress[5] == false){
			animationProgress[5] = true;
			AnimationShowFall();
			AnimationDudeFalling();
			gameDesign.renderer.enabled = false;
		}

		// Four texts appear at 122, 126, 129 and 132 seconds, and each falls to y -14 over 3
		// seconds; at 134 seconds all four are hidden together.
		if(timeCounter > 122 && animationProgress[17] == false){
			animationProgress[17] = true;
			fallText[0].renderer.enabled = true;
			iTween.MoveTo(fallText[0], iTween.Hash("y", -14f,"time", 3f, "easetype", iTween.EaseType.linear));
		}

		if(timeCounter > 126 && animationProgress[18] == false){
			animationProgress[18] = true;
			fallText[1].renderer.enabled = true;
			iTween.MoveTo(fallText[1], iTween.Hash("y", -14f,"time", 3f, "easetype", iTween.EaseType.linear));
		}

		if(timeCounter > 129 && animationProgress[19] == false){
			animationProgress[19] = true;
			fallText[2].renderer.enabled = true;
			iTween.MoveTo(fallText[2], iTween.Hash("y", -14f,"time", 3f, "easetype", iTween.EaseType.linear));
		}

		if(timeCounter > 132 && animationProgress[20] == false){
			animationProgress[20] = true;
			fallText[3].renderer.enabled = true;
			iTween.MoveTo(fallText[3], iTween.Hash("y", -14f,"time", 3f, "easetype", iTween.EaseType.linear));
		}

		if(timeCounter > 134 && animationProgress[6] == false){
			animationProgress[6] = true;

			fallText[0].renderer.enabled = false;
			fallText[1].renderer.enabled = false;
			fallText[2].renderer.enabled = false;
			fallText[3].renderer.enabled = false;

			// The blueprint pieces then slide in one at a time at 134, 141, 147, 150 and 154
			// seconds.
			AnimationShowBluePrint();
			AnimateBPItem(0);
		}

		if(timeCounter > 141 && animationProgress[10] == false){
			animationProgress[10] = true;
			AnimateBPItem(1);
		}

		if(timeCounter > 147 && animationProgress[11] == false){
			animationProgress[11] = true;
			AnimateBPItem(2);
		}

		if(timeCounter > 150 && animationProgress[12] == false){
			animationProgress[12] = true;
			AnimateBPItem(3);
		}

		if(timeCounter > 154 && animationProgress[13] == false){
			animationProgress[13] = true;
			AnimateBPItem(4);
		}

		if(timeCounter > 158 && animationProgress[14] == false){
			animationProgress[14] = true;
			money.Play();
		}

		// Final scene: back to y -10, with the beret hidden and the figure placed lower at y -12,
		// idling.
		if(timeCounter > 160 && animationProgress[7] == false){
			animationProgress[7] = true;
			AnimationShowGW();
			AnimationSwapBeretDude();
		}
		
		// Returns to the fall scene at the same moment the subtitles go blank.
		if(timeCounter > 191 && animationProgress[15] == false){
			animationProgress[15] = true;
			AnimationShowFall();
		}

		
	}

	/// <summary>
	/// Tweens only x, so the piece keeps its current y and z while it returns to its recorded start
	/// x.
	/// </summary>
	void AnimateBPItem(int itemNum){
		iTween.MoveTo(bpPieces[itemNum], iTween.Hash("x", bpStartPos[itemNum].x, "time", 2f, "easetype", iTween.EaseType.linear));
	}

	void AnimationDudeWalkOnScreen(){

		// The oncomplete callback is sent to this object, so the walking loop switches to idle
		// when the 4 second move ends.
		iTween.MoveTo(indieDude, iTween.Hash("x", cameraOffset, "time", 4f, "easetype", iTween.EaseType.linear, "oncomplete", "AnimationDudeIdle", "oncompletetarget", gameObject));
		// Track 0, looping; later SetAnimation calls on track 0 replace it.
		skeletonAnimation.state.SetAnimation (0, "walking", true); // SetAnimation

	}

	/// <summary>
	/// Moves down 5 units while scaling to 4, over the same 7 seconds, so both end together.
	/// </summary>
	void AnimationBeretGrow(){

		iTween.MoveBy(beret, iTween.Hash("y", -5f, "time",7f,"easetype", iTween.EaseType.linear));
		iTween.ScaleTo(beret, iTween.Hash("scale", new Vector3(4,4,4), "time", 7f, "easetype", iTween.EaseType.linear));
	}

	void AnimationBeretDance(){
		// Ping-pong loops swing the scale between 4 and 3 each second and rock the z rotation,
		// with no end.
		iTween.ScaleTo(beret, iTween.Hash("scale", new Vector3(3,3,3),"time", 1f, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
		iTween.RotateBy(beret, iTween.Hash("z", 0.05f,"time", 1.2f, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
	}

	/// <summary>
	/// Hides the beret instead of tweening it out, and snaps the figure into local position at y
	/// -12.
	/// </summary>
	void AnimationSwapBeretDude(){
		beret.renderer.enabled = false;
		indieDude.transform.localPosition = new Vector3(cameraOffset, -12, 0);
		skeletonAnimation.state.SetAnimation (0, "idle", true); // SetAnimation
	}

	public void AnimationDudeIdle(){

		
		skeletonAnimation.state.SetAnimation (0, "idle", true); // SetAnimation
	}
	
	void AnimationDudeWalking(){

		skeletonAnimation.state.SetAnimation (0, "walking", true); // SetAnimation
	}
	
	/// <summary>
	/// Scales to 0.03 and moves down 8 together over 5 seconds.
	/// </summary>
	void AnimationDudeCloseUp(){
		iTween.ScaleTo(indieDude, iTween.Hash("scale", new Vector3(.03f,.03f,.03f),"time", 5f, "easetype", iTween.EaseType.linear));
		iTween.MoveBy(indieDude, iTween.Hash("y", -8f, "time",5f,"easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Snaps scale and local position directly, in the same frame that the view tweens to the fall
	/// scene.
	/// </summary>
	void AnimationDudeFalling(){
		indieDude.transform.localScale = new Vector3(.01f,.01f,.01f);
		indieDude.transform.localPosition = new Vector3(cameraOffset, -22, 0);

		skeletonAnimation.state.SetAnimation (0, "falling", true); // SetAnimation
	}

	/// <summary>
	/// Places the figure at y -32 inside the gallery scene and slides the gallery to x -35 over 16
	/// seconds; started at 58 seconds, the slide ends at 74, just after the 72 second close-up
	/// begins.
	/// </summary>
	void AnimationGallerySlide(){
		indieDude.transform.position = new Vector3(cameraOffset, -32, 0);
		iTween.MoveTo(gallerySeq, iTween.Hash("x", -35f, "time", 16f, "easetype", iTween.EaseType.linear));

	}
	
	/// <summary>
	/// The scene moves differ only in y (0, -10, -20, -30, -40), and each one takes half a second.
	/// </summary>
	void AnimationShowWhite(){
		iTween.MoveTo(gameObject, iTween.Hash("x", cameraOffset ,"y", 0f,  "time", 0.5f, "easetype", iTween.EaseType.linear));

	}

	void AnimationShowGW(){
		iTween.MoveTo(gameObject, iTween.Hash("x", cameraOffset ,"y", -10f,  "time", 0.5f, "easetype", iTween.EaseType.linear));

	}
	
	void AnimationShowFall(){
		iTween.MoveTo(gameObject, iTween.Hash("x", cameraOffset,"y", -20f, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	void AnimationShowGallery(){
		iTween.MoveTo(gameObject, iTween.Hash("x", cameraOffset,"y", -30f,  "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	void AnimationShowBluePrint(){
		iTween.MoveTo(gameObject, iTween.Hash("x", cameraOffset,"y", -40f,  "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// The checks run in ascending time and each overwrites the previous text, so the last
	/// threshold passed wins. At 45 seconds, for example, the 43 second check is the last to
	/// assign. At 0 or below, and after 191 seconds, the text is empty.
	/// </summary>
	void UpdateSubtitles(float timeStamp){

		string outString = string.Empty;
		if(timeStamp > 0){
			outString = "My principles prevent me";
		}
		if(timeStamp > 3.9){
			outString = "From purchasing this title";
		}
		if(timeStamp > 7.1){
			outString = "And I do feel quite entitled";
		}
		if(timeStamp > 10.4){
			outString = "To say things that are spiteful";
		}
		if(timeStamp > 13.4){
			outString = "And if poor taste in headwear";
		}
		if(timeStamp > 16.5){
			outString = "Doesn't make a bad impression";
		}
		if(timeStamp > 20){
			outString = "You just don't know or understand";
			
		}
		if(timeStamp > 23.2){
			outString = "The scale of this transgression";
		}
		if(timeStamp > 27){
			outString = "And I just wanted you to know";
		}
		if(timeStamp > 33.4){
			outString = "Because he wears a beret";
		}
		if(timeStamp > 36.4){
			outString = "He wears one every day";
		}
		if(timeStamp > 40){
			outString = "How many times";
		}
		if(timeStamp > 43){
			outString = "Do I have to say";
		}
		if(timeStamp > 46.2){
			outString = "You see he wears a beret";
		}
		if(timeStamp > 48.5){
			outString = "And that cannot be okay";
		}
		if(timeStamp > 52.3){
			outString = "Maybe the hand drawn visuals";
		}
		if(timeStamp > 55.2){
			outString = "Have led you all astray";
		}
		if(timeStamp > 58.6){
			outString = "It's much worse than a trilby";
		}
		if(timeStamp > 61.6){
			outString = "A fez or a fedora";
		}
		if(timeStamp > 65.2){
			outString = "Or hair adorned with flora";
		}
		if(timeStamp > 68.3){
			outString = "Or shoes that make you taller";
		}
		if(timeStamp > 71.4){
			outString = "But it suits a certain kind of";
		}
		if(timeStamp > 74.6){
			outString = "Diseased and troubled mind";
		}
		if(timeStamp > 77.6){
			outString = "Whose quirks and thoughts and deviance lead to";
		}
		if(timeStamp > 81.3){
			outString = "INDEPENDENT";
		}
		if(timeStamp > 82.5){
			outString = "GAME DESIGN";
		}
		if(timeStamp > 84.7){
			outString = "Because he wears a beret";
		}
		if(timeStamp > 87.5){
			outString = "He wears one every day";
		}
		if(timeStamp > 91){
			outString = "How many times";
		}
		if(timeStamp > 94.1){
			outString = "Do I have to say";
		}
		if(timeStamp > 97.3){
			outString = "You see he wears a beret";
		}
		if(timeStamp > 99.8){
			outString = "And that cannot be okay";
		}
		if(timeStamp > 103.5){
			outString = "Maybe unorthodox level design";
		}
		if(timeStamp > 106.4){
			outString = "Has led you all astray";
		}
		if(timeStamp > 109.2){
			outString = "It's easy now to understand your lust for their acclaim";
		}
		if(timeStamp > 115.7){
			outString = "Their facial hair and articles are equally to blame";
		}
		if(timeStamp > 122.5){
			outString = "Plaaaaay";
		}
		if(timeStamp > 125.6){
			outString = "Meeeeeee";
		}
		if(timeStamp > 128.5){
			outString = "Riiiiiiiight";
		}
		if(timeStamp > 132){
			outString = "Nooooooow";
		}
		if(timeStamp > 134.5){
			outString = "Start wearing thick rimmed glasses";
		}
		if(timeStamp > 137.5){
			outString = "When you do not have a prescription";
		}
		if(timeStamp > 141){
			outString = "And claim your games are not games";
		}
		if(timeStamp > 144){
			outString = "But interactive fiction";
		}
		if(timeStamp > 147){
			outString = "Just take a left field art style";
		}
		if(timeStamp > 150){
			outString = "And music from a spectrum";
		}
		if(timeStamp > 154){
			outString = "Tell the press you are depressed";
		}
		if(timeStamp > 156.5){
			outString = "And that you plan to crowdfund";
		}
		if(timeStamp > 161){
			outString = "And I just wanted you to know";
		}
		if(timeStamp > 167){
			outString = "Because he wears a beret";
		}
		if(timeStamp > 170){
			outString = "He wears one every day";
		}
		if(timeStamp > 173.5){
			outString = "How many times";
		}
		if(timeStamp > 176.5){
			outString = "Do I have to say";
		}
		if(timeStamp > 180){
			outString = "You see he wears a beret";
		}
		if(timeStamp > 182){
			outString = "And that cannot be okay";
		}
		if(timeStamp > 185.5){
			outString = "Maybe chiptunes, text and pixelart";
		}
		if(timeStamp > 188.5){
			outString = "Have led you all astray";
		}
		if(timeStamp > 191){
			outString = "";
		}
		
		// Wraps to 32 characters on every frame, even when the text has not changed.
		subtitleObject.text = ResolveTextSize(outString, 32);
	}

	/// <summary>
	/// Example with 32: "Whose quirks and thoughts and deviance lead to" builds " Whose quirks and
	/// thoughts and" (30 chars), because adding " deviance" would make 39. "deviance lead to" then
	/// becomes the second line, and cutting the first character removes the leading space. An empty
	/// input becomes " " and then empty. A first word longer than 31 characters makes the result
	/// start with a newline, which is the character cut; a later overlong word sits alone on an
	/// overlong line.
	/// </summary>
	string ResolveTextSize(string input, int lineLength) {
		
		// Split our string into individual words
		string[] words = input.Split(" "[0]);
		
		// Prepare result
		string result = "";
		
		// Temp line string
		string currentLine = "";
		
		// For each word in input
		foreach(string word in words) 
		{
			
			// If line length is longer than max
			if((currentLine + " " + word).Length > lineLength) 
			{
				
				// Append current line to result
				result += currentLine + "\n";
				
				// Remember: this is the part that splits the line! 
				// Start next line with the current word 
				// instead of adding it to current line
				currentLine = word;
				
				
			} 
			else 
			{
				// Append current word onto current line
				currentLine = currentLine + " " + word; 
				
			}
			
		}
		
		// Append whatever's left
		result += currentLine;
		
		// Remove the first character from string
		return result.Substring(1,result.Length-1);
		
	}
}
