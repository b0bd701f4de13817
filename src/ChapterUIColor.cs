/*
 * Maps the drag plane's vertical position to one of seven material colours, in bands 300 units
 * wide. It switches a cloud effect on in band 2 and off in band 3. Whenever the applied colour
 * changes, it replays a flash tween and plays the attached sound.
 */
using UnityEngine;

public class ChapterUIColor : MonoBehaviour {
	public Color[] backColor;
	public Transform dragPlane;
	Material thisMaterial;
	SpringPanel SP;
	float DTDis = 0;
	float DragPos;
	Color lastColor; 
	public GameObject LFlash;
	TweenAlpha Flash;

	AudioSource AS;

	public GameObject coludEff;

	void Awake()
	{
		thisMaterial = GetComponent<Renderer>().material;
		Flash = LFlash.GetComponent<TweenAlpha>();
		DTDis = 300;
		AS = GetComponent<AudioSource>();
	}

	void Start () {
		lastColor = backColor[0];
	}
	void Update () {
		// The 30-unit offset centres band 0 on y=30. For example, y=530 gives DragPos 500, which
		// lies between 450 and 750 and selects backColor[2].
		DragPos = dragPlane.localPosition.y-30;
		// The comparisons are strict, so a value exactly on a band edge matches no band and leaves
		// the previous colour in place.
		if(DragPos > -DTDis*0.5 && DragPos < DTDis*0.5)
		{
			thisMaterial.SetColor("_Color",backColor[0]);
		}
		if(DragPos > DTDis*0.5 && DragPos < DTDis*1.5)
		{
			thisMaterial.SetColor("_Color",backColor[1]);
		}
		if(DragPos > DTDis*1.5 && DragPos < DTDis*2.5)
		{
			thisMaterial.SetColor("_Color",backColor[2]);
			// The cloud effect is only switched here and in band 3, so the other bands leave it as
			// it was.
			coludEff.gameObject.SetActive(true);
		}
		if(DragPos > DTDis*2.5 && DragPos < DTDis*3.5)
		{
			thisMaterial.SetColor("_Color",backColor[3]);
			coludEff.gameObject.SetActive(false);
		}
		if(DragPos > DTDis*3.5 && DragPos < DTDis*4.5)
		{
			thisMaterial.SetColor("_Color",backColor[4]);
		}
		if(DragPos > DTDis*4.5 && DragPos < DTDis*5.5)
		{
			thisMaterial.SetColor("_Color",backColor[5]);
		}
		if(DragPos > DTDis*5.5 && DragPos < DTDis*6.5)
		{
			thisMaterial.SetColor("_Color",backColor[6]);
		}

		// lastColor starts at backColor[0], so a flash fires only once the material's colour first
		// differs from it.
		if(!lastColor.Equals(thisMaterial.GetColor("_Color")))
		{
			Flash.ResetToBeginning();
			Flash.Play();
			lastColor = thisMaterial.GetColor("_Color");

			AS.Play();
		}
	}
}
