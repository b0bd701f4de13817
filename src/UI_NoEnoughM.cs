/*
 * Singleton pop-up loaded from the NoEnoughM resource and attached under the scene's UIRoot.
 * CreateInstance builds it only once, then reactivates and places it on every call. Both buttons
 * destroy it, and OnDestroy then clears Instance, so the next call builds a fresh one.
 */
using UnityEngine;

public class UI_NoEnoughM : MonoBehaviour{
	public  static  UI_NoEnoughM  Instance {get;private set;}
	
	public System.Action onCancel;
	
	
	public static void CreateInstance(){
		if(Instance==null){
			var prefab=Resources.Load<GameObject>("NoEnoughM");
		    if(prefab!=null){
				var uiroot=FindObjectOfType<UIRoot>();
				if(uiroot!=null){
					var tmpgo=NGUITools.AddChild(uiroot.gameObject,prefab);
					 Instance=tmpgo.GetComponent<UI_NoEnoughM>();
				}
			}
		}
		
		if(Instance!=null){
			Instance.gameObject.SetActive(true);
            var gameObject=Instance.gameObject;
			// Inside a level it sits at y 125 at full size; elsewhere it sits at y 112 at 0.6
			// scale.
			if(LevelManager.Instance!=null){
				gameObject.transform.localPosition=new Vector3(0,125,0);
                gameObject.transform.localScale=new Vector3(1,1,1);
			}else{
				gameObject.transform.localPosition=new Vector3(0,112,0);
                gameObject.transform.localScale=new Vector3(0.6f,0.6f,1);
			}
			
		}
	}
	
	void OnDestroy(){
		if(Instance==this ){
			Instance=null;
		}
	}
	
	public void No(){
		if(onCancel!=null)
			onCancel();
		
		DestroyThis();
	}
	
	
	public void Store(){
		DestroyThis();
		UIStore.Instance.Show();
	}
	

    private void DestroyThis()
    {
        Destroy(gameObject);
    }
}
