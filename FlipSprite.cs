/*
 * Swaps which of two sprite objects is visible. Start shows the first sprite, and each Flip call
 * toggles both renderers.
 */
using UnityEngine;

public class FlipSprite : MonoBehaviour {
	
	public GameObject firstSprite;
	public GameObject secondSprite;
	
	private bool showingFirstSprite = true;
	
	// Use this for initialization
	void Start () {
		firstSprite.renderer.enabled = true;
		secondSprite.renderer.enabled = false;
		showingFirstSprite = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// showingFirstSprite tracks which renderer is on, so calls alternate between the two sprites.
	/// </summary>
	public void Flip()
	{
		if(showingFirstSprite == true)
		{
			firstSprite.renderer.enabled = false;
			secondSprite.renderer.enabled = true;
			showingFirstSprite = false;
		}
		else
		{
			firstSprite.renderer.enabled = true;
			secondSprite.renderer.enabled = false;
			showingFirstSprite = true;
		}
	}
}
