/*
 * Fades the attached sprite to transparent in steps, then destroys its object; Start captures the
 * opaque and clear colors and Update advances the blend.
 */
using UnityEngine;

public partial class FadeByTime : MonoBehaviour
{
	private float fadeTime;
	private float t;
	private Color alphaColor, clearColor;
	// Use this for initialization
	void Start () {
		alphaColor =this.GetComponent<SpriteRenderer>().color;
		clearColor= new Color(this.GetComponent<SpriteRenderer>().color.r,this.GetComponent<SpriteRenderer>().color.g,this.GetComponent<SpriteRenderer>().color.b,0);
	}
	
	// Update is called once per frame
	void Update () {
		this.GetComponent<SpriteRenderer>().color = Color.Lerp(alphaColor, clearColor, t);
		// Every half second t grows by 0.07, so 15 steps reach full transparency.
		if( Time.time > fadeTime + 0.5f )
		{
			if( t < 1 )
			{
				fadeTime = Time.time;
				t += 0.07f;
			}
		}
		if( t >= 1 )
		{
			Destroy(gameObject);
		}
	}

}
