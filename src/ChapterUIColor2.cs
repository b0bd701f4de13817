/*
 * Tints a UI sprite by how far the drag plane has been slid left, in 600-unit bands. Before that,
 * whenever the centred child of the UICenterOnChild changes, it checks that child's character
 * data. Colour updates run only after that check has marked the centre as unlocked.
 */
using UnityEngine;

public class ChapterUIColor2 : MonoBehaviour {
	[Tooltip("通过这个知道中间滑倒了哪个")]
	public UICenterOnChild centeronchild;
	public Color[] backColor;
	public Transform dragPlane;


	
	UISprite thisSprite;
	float DTDis;
	float DragPos;
	Color lastColor; 

	void Awake()
	{
		thisSprite = GetComponent<UISprite>();
		// A negative step makes the bands run leftward: band k lies between -600*(k-0.5) and
		// -600*(k+0.5). For example, x=-1300 falls between -900 and -1500 and selects
		// backColor[2].
		DTDis = -600;
	}
	
	void Start () {
		lastColor = backColor[0];
	}
	bool unlocked_ = false;
	GameObject lastCenter_;
	void Update () {
	//第一步 检查是否已经换了一个不同的角色，第二步检查不同的角色是否解锁
		if(centeronchild!=null && centeronchild.centeredObject != lastCenter_)
		{
			lastCenter_ = centeronchild.centeredObject;
			// With no centred object, the method returns and unlocked_ keeps its previous value.
			if(lastCenter_ ==null)return;
			// The centred object must carry a UIupgrade1 component.
			var up1 = lastCenter_.GetComponent<UIupgrade1>();
			var centerchar = up1.characterdata;
			if(centerchar == null)
			{
				Debug.LogError("characterdatat == null");
				return;
			}

			// Because this is the constant true, a centred character with data always makes the
			// sprite opaque and sets unlocked_.
			const bool characterisunlocked = true;
			if(thisSprite != null)
			{
				thisSprite.alpha = characterisunlocked? 1:0;
				unlocked_ = characterisunlocked;
				if(characterisunlocked == false)
				{
					return;
				}
			}
			else Debug.LogError("this.thisSprite == null");
		}
		// No colour is applied until some centred character has set unlocked_.
		if(!unlocked_)return;


		DragPos = dragPlane.localPosition.x;
		// The comparisons are strict, so exact band edges leave the colour unchanged.
		if(DragPos < -DTDis*0.5 && DragPos > DTDis*0.5)
		{
			thisSprite.color = (backColor[0]);
		}
		if(DragPos < DTDis*0.5 && DragPos > DTDis*1.5)
		{
			thisSprite.color = (backColor[1]);
		}
		if(DragPos < DTDis*1.5 && DragPos > DTDis*2.5)
		{
			thisSprite.color = (backColor[2]);
		}
		if(DragPos < DTDis*2.5 && DragPos > DTDis*3.5)
		{
			thisSprite.color = (backColor[3]);
		}
		if(DragPos < DTDis*3.5 && DragPos > DTDis*4.5)
		{
			thisSprite.color = (backColor[4]);
		}
		if(DragPos < DTDis*4.5 && DragPos > DTDis*5.5)
		{
			thisSprite.color = (backColor[5]);
		}
		if(DragPos < DTDis*5.5 && DragPos > DTDis*6.5)
		{
			thisSprite.color = (backColor[6]);
		}
	}
}
