/*
 * Flips a SpriteRenderer through sprites at framesPerSecond from the moment Play is called, either
 * looping or, with playOnce, stopping after one pass.
 */
using UnityEngine;

public class SpriteAnimator : MonoBehaviour {

	public Sprite[] sprites;
	public float framesPerSecond;
	private SpriteRenderer spriteRenderer;
	
	public bool playOnce=true;
	bool _beenPlayed;
	bool _isPlaying;
	float _startTime;
	float _endTime;
	// Use this for initialization
	void Start () {
		spriteRenderer = renderer as SpriteRenderer;
	}
	
	// Update is called once per frame
	void Update () {
		if(_isPlaying){
			if(playOnce && _endTime< Time.time){
				_isPlaying = false;
				_beenPlayed = true;
				return;
			}
			
			// The frame comes from elapsed time: 0.27 s at 20 fps gives 5.4, truncated to 5, and
			// the modulo wraps looping playback.
			int index = (int)((Time.time-_startTime)*framesPerSecond);
			
			index = index % sprites.Length;
			spriteRenderer.sprite = sprites[index];
		}
	}
	
	public void Reset(){
		if(spriteRenderer == null){
			spriteRenderer = renderer as SpriteRenderer;
		}
		spriteRenderer.sprite = sprites[0];
	}
	
	public void Play(){
		_startTime= Time.time;
		if(playOnce){
			// One pass lasts count/fps seconds; for example, 10 sprites at 20 fps take 0.5 s.
			_endTime = _startTime + sprites.Length/framesPerSecond;
		}
		_isPlaying = true;
	}
}
