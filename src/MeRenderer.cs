/*
 * Shows the currently selected character. Awake fills in any unassigned renderers, using this
 * object's SpriteRenderer and the "body/eye/eye" child. Start then loads the body and eye sprites
 * for PlayerSystem's current character id from Resources.
 */
using UnityEngine;

public class MeRenderer : MonoBehaviour {
	public SpriteRenderer body;
	public SpriteRenderer eye;
	void Awake()
	{
		if(body == null)
		{
			body = GetComponent<SpriteRenderer>();
		}
		if(eye == null)
		{
			// The path is relative to this transform, and a missing child leaves eye null.
			var e = transform.Find("body/eye/eye");
			if(e != null)eye = e.GetComponent<SpriteRenderer>();
		}
	}
	void Start()
	{
		var playerId = PlayerSystem.Instance.curCharacterID;
		// For example, id 3 loads "character/M3/body" and "character/M3/eye".
		var bodyPath = string.Format("character/M{0}/body",playerId);
		var eyePath = string.Format("character/M{0}/eye",playerId);

		var bodySprite = Resources.Load<Sprite>(bodyPath);
		var eyeSprite = Resources.Load<Sprite>(eyePath);
		// A missing sprite keeps the renderer's existing sprite and only logs an error.
		if(bodySprite != null)body.sprite = bodySprite;
		else Debug.LogError(gameObject.name+" bodysprite is null, bodypath:"+bodyPath);
		
		if(eyeSprite != null)eye.sprite = eyeSprite;
		else Debug.LogError(gameObject.name+" eyesprite is null, eyepath:"+eyePath);
	}
}
