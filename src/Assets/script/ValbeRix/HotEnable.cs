/*
 * Plays one DOTween effect on this object, chosen by `me`. Start invokes the method whose name
 * equals the enum value after `after` seconds, so enum entries and method names must stay
 * identical. Each method builds a sequence repeated `loop` times; the default -1 loops forever.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;
public class HotEnable : MonoBehaviour {
	public enum Do { scale, move,fade,movefrom,rotation };
	public Do me;
	public Vector3 move_to;
	public float Speed = 0.5f;
	public int loop = -1;
	public float after;
	void Start () {
		Invoke(me.ToString(),after);

	}
	public void scale(){
		DOTween.Init ();
		Sequence mySequence = DOTween.Sequence();	
		// move_to is used as the punch vector, and the duration is fixed at 2 seconds, ignoring
		// Speed.
		mySequence.Append(transform.DOPunchScale(move_to,2,1,1));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	public void move(){
		DOTween.Init ();
		Sequence mySequence = DOTween.Sequence();	
		mySequence.Append(transform.DOMove(move_to, Speed));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	public void movefrom(){
		Vector3 last = transform.position;
		Vector3 newpos = transform.position + move_to;
		DOTween.Init ();
		Sequence mySequence = DOTween.Sequence();	
		// Jumps instantly to the offset position, then tweens back to the start over Speed
		// seconds.
		mySequence.Append(transform.DOMove(newpos, 0,true));
		mySequence.Append(transform.DOMove(last, Speed,true));		
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	public void fade(){
		// Starts fully transparent, then fades to white.
		GetComponent<Image>().DOColor(Color.clear,0);
		DOTween.Init ();
		Sequence mySequence = DOTween.Sequence();	
		mySequence.Append(GetComponent<Image>().DOColor(Color.white, Speed));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	public void rotation(){
		Vector3 angles = new Vector3(0,360,0);
		DOTween.Init ();
		Sequence mySequence = DOTween.Sequence();	
		// Adds a 360° turn around local Y every 3 seconds; Speed is ignored.
		mySequence.Append(transform.DORotate(angles, 3,RotateMode.LocalAxisAdd));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
}
