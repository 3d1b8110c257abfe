/*
 * Keeps maxNum active rows under this object by cloning the first child, names each row by its
 * index and hands it to updateItemCallback. Reset only raises a flag that Update acts on in the
 * next frame, so several Resets in one frame build once, while RefreshList acts at once. Each
 * row's colliders get clickCallback, or else the ClickUIButton of the nearest GTScene up the
 * hierarchy.
 */
using UnityEngine;

//**************************		PUIWrapContent		***********************
//Items节点上的列表: 第一个子物体为模板, 每行以数据序号命名

public class PUIWrapContent : MonoBehaviour {

	public delegate void Callback(GameObject item,int index);

	public int maxNum;
	public float first;
	public Callback updateItemCallback;
	public UIEventListener.VoidDelegate clickCallback;
	public Callback moveEffectFinishCallback;
	public UIEventListener.VoidDelegate centerCallback;

	private bool mResetFlag;
	private bool mMoveEffect;

	void Update(){
		if(mResetFlag){
			mResetFlag=false;
			BuildList();
		}
	}

	public void Reset(bool moveEffect){
		mMoveEffect=moveEffect;
		mResetFlag=true;
	}

	//maxNum变了: 缺的行重建, 多的行隐藏
	public void RefreshList(){
		// Rows are never destroyed: lowering maxNum only deactivates the extra rows, and they are
		// reused if it grows again.
		if(transform.childCount<maxNum){
			BuildList();
			return;
		}
		for(int i=0;i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(i<maxNum);
			if(i<maxNum){
				UpdateItem(transform.GetChild(i).gameObject,i);
			}
		}
	}

	public void SpringList(int index,float strength){
		first=index;
		if(centerCallback!=null && index>=0 && index<transform.childCount){
			centerCallback(transform.GetChild(index).gameObject);
		}
	}

	public float GetCurrentFirst(){
		return first;
	}

	private void BuildList(){
		if(transform.childCount==0){
			// The flag stays set, so Update retries every frame until a template child appears;
			// with maxNum 0 the retries stop.
			mResetFlag=maxNum>0;//模板行还没放进来(HRSceneFriend在下一帧克隆), 下一帧再建
			return;
		}
		GameObject template=transform.GetChild(0).gameObject;
		while(transform.childCount<maxNum){
			GameObject item=Instantiate(template) as GameObject;
			item.transform.parent=transform;
			item.transform.localScale=Vector3.one;
			//Instantiate不复制委托: 模板上的按下回调(拖动结束)交给新行
			BoxCollider[] from=template.GetComponentsInChildren<BoxCollider>(true),to=item.GetComponentsInChildren<BoxCollider>(true);
			// Colliders are paired by their order in the hierarchy, which is the same in a fresh
			// clone and its template.
			for(int i=0;i<from.Length && i<to.Length;i++){
				UIEventListener.Get(to[i].gameObject).onPress=UIEventListener.Get(from[i].gameObject).onPress;
			}
		}
		for(int i=0;i<transform.childCount;i++){
			GameObject item=transform.GetChild(i).gameObject;
			item.SetActive(i<maxNum);
			if(i<maxNum){
				item.name=i.ToString();
				UpdateItem(item,i);
				if(mMoveEffect && moveEffectFinishCallback!=null){
					moveEffectFinishCallback(item,i);
				}
			}
		}
		// The stored first is truncated to a row index; SpringList calls centerCallback only when
		// that index is within the children.
		SpringList((int)first,0);
	}

	private void UpdateItem(GameObject item,int index){
		if(updateItemCallback!=null){
			updateItemCallback(item,index);
		}
		UIEventListener.VoidDelegate click=clickCallback;
		if(click==null){
			GTScene scene=FindScene();
			if(scene!=null){
				click=scene.ClickUIButton;
			}
		}
		foreach(BoxCollider collider in item.GetComponentsInChildren<BoxCollider>(true)){
			UIEventListener.Get(collider.gameObject).onClick=click;
		}
	}

	private GTScene FindScene(){
		for(Transform tran=transform;tran!=null;tran=tran.parent){
			GTScene scene=tran.GetComponent<GTScene>();
			if(scene!=null){
				return scene;
			}
		}
		return null;
	}
}
