/*
 * Queues tween items and plays each through an NGUI tweener on this object. LateUpdate counts down
 * an item's runDelay and starts it with DoAction; the tweener's finish callback, TweenFinishCall,
 * removes the item and calls its Lua function. One TweenPosition, TweenAlpha, TweenScale or
 * TweenRotation is added per kind and reused, so items of one kind run one after another while
 * different kinds overlap. Items stay in tweenList from AddAction until they finish or ClearAction
 * empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
public class TweenEvent : MonoBehaviour
{
    //----------------------------------------------

    public enum ActonType
    {
        Action_None = 0,
        Action_Move = 1,
        Action_Alpha = 2,
        Action_Scale = 3,
        Action_Color = 4,
        Action_Rotation = 5,
        
    }


    /// <summary>
    /// This is an empty base for the per-kind from/to data; DoAction casts it to the class matching
    /// the item's type, so the two must agree.
    /// </summary>
    public class BaseAction
    {
        
    }

    //------------------------------------------------------
    public class MoveAction : BaseAction
    {
        public Vector3 from;
        public Vector3 to;
    }

    public class AlphaAction : BaseAction
    {
        public float from;
        public float to;
    }

    public class ScaleAction : BaseAction
    {
        public Vector3 from;
        public Vector3 to;
    }

    public class ColorAction : BaseAction
    {
        public Color from;
        public Color to;
    }

    public class RotationAction : BaseAction
    {
        public Vector3 from;
        public Vector3 to;
    }
    
    //--------------------------------------------------
    public class TweenItem
    {
        public BaseAction action;  //动作数据
        public float duration;     //动作时间
        public float delay;        //动作延迟
        public UITweener.Style style;  //TweenStyle 循环方式
        public UITweener.Method method;  //TweenEase 缓动方式
        public ActonType type;     //动作类型
        public bool isRuning;      //是否已运动
        public UITweener runTweener;    //正在运行
        public float runDelay;          //运行延迟
        public string callLuaFun = string.Empty;     //需要回调给Lua的函数
        /// <summary>
        /// This native Lua state is handed back with callLuaFun when the tween finishes.
        /// </summary>
        public System.IntPtr LuaState = System.IntPtr.Zero;
    }

    /// <summary>
    /// A single delegate is shared by all the tweener kinds and is created on first use.
    /// </summary>
    public EventDelegate eventDelegate;

    public List<TweenItem> tweenList = new List<TweenItem>();


	void Start () {
			
	}

    void LateUpdate()
    {
        for (int i = 0; i < tweenList.Count; i++)
        {
            var tweenItem = tweenList[i];
            if (tweenItem.isRuning == false)
            {
                // runDelay keeps falling below zero while the item waits for its kind to be free.
                tweenItem.runDelay -= Time.deltaTime;
                // Items of the same kind share one tweener component, so an item whose delay has
                // passed waits while another of its kind is running.
                if (tweenItem.runDelay <= 0.0f && tweenList.Exists(t => t.isRuning && t.type == tweenItem.type) == false)
                {
                    DoAction(tweenItem);
                }
                
            }//if.
        }//for.
    }

    //动画结束回调
    public void TweenFinishCall()
    {
        // Every tweener this object created calls this when it finishes, and UITweener.current
        // identifies which one did. The first running item bound to that tweener is removed before
        // its Lua function is called with its stored state and 0.
        int tweenNumCount = tweenList.Count;
        for (int i = 0; i < tweenNumCount; ++i)
        {
            var tweenItem = tweenList[i];
            
            if (tweenItem.isRuning && tweenItem.runTweener == UITweener.current)
            {
                tweenList.RemoveAt(i);
                if (string.IsNullOrEmpty(tweenItem.callLuaFun) == false)
                {
                    Game.LuaState.CallFunc(tweenItem.callLuaFun, tweenItem.LuaState, 0);
                }

                // Only one item is removed per finish, and the loop stops so that the indices
                // shifted by RemoveAt are not read.
                break;
            }//if.
        }//for.
    }

    /// <summary>
    /// Each item's action and Lua pointer are dropped before the list is emptied, so an item still
    /// referenced elsewhere no longer holds them. Running tweeners are not stopped; when one
    /// finishes later, TweenFinishCall finds no matching item and does nothing.
    /// </summary>
    public void ClearAction()
    {
        int count = tweenList.Count;
        for (int i = 0; i < count; ++i)
        {
            var tween = tweenList[i];
            tween.action = null;
            tween.LuaState = System.IntPtr.Zero;
        }

        tweenList.Clear();
    }
    //添加一个动作
    public void AddAction(TweenItem item)
    {
        // The item joins the end of the list and waits for LateUpdate; nothing starts it here.
        tweenList.Add(item);
    }
    //执行动作
    public void DoAction(TweenEvent.TweenItem item)
    {
        // The item is marked before any tweener starts, so LateUpdate treats its kind as busy from
        // now on.
        item.isRuning = true;

        switch (item.type)
        {
            case ActonType.Action_Move:  //移动action
                {
                    var tp = gameObject.GetComponent<TweenPosition>();
                    MoveAction moveAction = (MoveAction)item.action;
                    // A newly added tweener gets the finish delegate once. A reused one already
                    // has it, and is instead rewound with ResetToBeginning so that it restarts
                    // from its start. The fields are then set in both cases, and Play(true) runs
                    // the tween forward.
                    if (tp == null)
                    {
                        tp = gameObject.AddComponent<TweenPosition>();
                        if (eventDelegate == null)
                        {
                            eventDelegate = new EventDelegate(this, "TweenFinishCall");
                        }

                        tp.onFinished.Add(eventDelegate);
                    }
                    else
                    {
                        tp.from = moveAction.from;
                        tp.to = moveAction.to;
                        tp.ResetToBeginning();
                    }
       
                    tp.from = moveAction.from;
                    tp.to = moveAction.to;
                    tp.duration = item.duration;
                    tp.delay = item.delay;
                    tp.style = item.style;
                    tp.method = item.method;
                    item.runTweener = tp;
                    tp.Play(true);
                        
                }
                break;
            case ActonType.Action_Alpha:  //透明度action
                {
                    var ta = gameObject.GetComponent<TweenAlpha>();
                    AlphaAction alphaAction = (AlphaAction)item.action;
                    if (ta == null)
                    {
                        ta = gameObject.AddComponent<TweenAlpha>();
                        if (eventDelegate == null)
                        {
                            eventDelegate = new EventDelegate(this, "TweenFinishCall");
                        }

                        ta.onFinished.Add(eventDelegate);
                    }
                    else
                    {
                        ta.from = alphaAction.from;
                        ta.to = alphaAction.to;
                        ta.ResetToBeginning();
                    }

                    ta.from = alphaAction.from;
                    ta.to = alphaAction.to;
                    ta.style = item.style;
                    ta.duration = item.duration;
                    ta.delay = item.delay;
                    ta.method = item.method;
                    item.runTweener = ta;
                    ta.Play(true);

                }
                break;
            case ActonType.Action_Scale:  //缩放action
                {
                    var ts = gameObject.GetComponent<TweenScale>();
                    ScaleAction scaleAction = (ScaleAction)item.action;
                    if (ts == null)
                    {
                        ts = gameObject.AddComponent<TweenScale>();
                        if (eventDelegate == null)
                        {
                            eventDelegate = new EventDelegate(this, "TweenFinishCall");
                        }

                        ts.onFinished.Add(eventDelegate);
                    }
                    else
                    {
                        ts.from = scaleAction.from;
                        ts.to = scaleAction.to;
                        ts.ResetToBeginning();
                    }

                    ts.from = scaleAction.from;
                    ts.to = scaleAction.to;
                    ts.style = item.style;
                    ts.duration = item.duration;
                    ts.delay = item.delay;
                    ts.method = item.method;
                    item.runTweener = ts;
                    ts.Play(true);

                }
                break;
            case ActonType.Action_Color: //颜色action 暂时不支持
                {
                    
                }
                break;
            case ActonType.Action_Rotation: //旋转action
                {
                    var tr = gameObject.GetComponent<TweenRotation>();
                    RotationAction rotationAction = (RotationAction)item.action;
                    if (tr == null)
                    {
                        tr = gameObject.AddComponent<TweenRotation>();
                        if (eventDelegate == null)
                        {
                            eventDelegate = new EventDelegate(this, "TweenFinishCall");
                        }

                        tr.onFinished.Add(eventDelegate);
                    }
                    else
                    {
                        tr.from = rotationAction.from;
                        tr.to = rotationAction.to;
                        tr.ResetToBeginning();
                    }

                    tr.from = rotationAction.from;
                    tr.to = rotationAction.to;
                    tr.style = item.style;
                    tr.duration = item.duration;
                    tr.delay = item.delay;
                    tr.method = item.method;
                    item.runTweener = tr;
                    tr.Play(true);

                }
                break;
            default:
                break;
        }
    }
}
