/*
 * Keeps UI elements positioned on this object in the world. setUIObject gives each element's
 * UIUpdatePositionFromWorld a camera and adds it to one of two lists. Update copies this
 * transform's position into every active element each frame. Elements added with addAlpha also
 * have their child widgets handed to this object's ObjectAlphaTo.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUI : MonoBehaviour {

    private Transform trans;
    public List <UIUpdatePositionFromWorld> fworld = new List<UIUpdatePositionFromWorld>();
	public List<UIUpdatePositionFromWorld> fworld_noAlpha=new List<UIUpdatePositionFromWorld>();
    // Use this for initialization
    void Start () {
    }
    public void setUIObject(GameObject obj,GameObject camera ,bool addAlpha)
    {
        UIUpdatePositionFromWorld func = obj.GetComponent<UIUpdatePositionFromWorld>();
        if (func == null)
            func = obj.GetComponentInChildren<UIUpdatePositionFromWorld>();
        func.setGameCamera(camera.GetComponent<Camera>());
		if(addAlpha)
		{
        	fworld.Add(func);
			// The widget array is rebuilt from every alpha-tracked element, not just the new one,
			// so each call passes all of them to setUiWidgetList.
			List<UIWidget> temp=new List<UIWidget>();
			foreach(UIUpdatePositionFromWorld v in fworld)
			{
				UIWidget[] ui=v.gameObject.GetComponentsInChildren<UIWidget>();
				foreach(UIWidget wi in ui)
				{
					temp.Add(wi);	
				}
			}
		    ObjectAlphaTo alpa=gameObject.GetComponent<ObjectAlphaTo>();
			alpa.setUiWidgetList(temp.ToArray());
		}
		else
		{
			fworld_noAlpha.Add(func);
		}
    }
    public void ClearData()
    {
        // Only the alpha list is emptied; fworld_noAlpha keeps its entries.
        fworld.Clear();
    }
    // Update is called once per frame
    void Update()
    {
		
        for (int i = 0; i < fworld.Count; i++)
        {

			if(fworld[i].gameObject!=null&&fworld[i].gameObject.active)
			{
            	fworld[i].WorldPosition = transform.position;
			}
        }
		foreach(UIUpdatePositionFromWorld w in fworld_noAlpha)
		{
			if(w!=null&&w.gameObject!=null&&w.gameObject.active)
			{
            	w.WorldPosition = transform.position;
			}
		}
    }
}
